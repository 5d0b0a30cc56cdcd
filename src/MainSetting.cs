/*
 * Keeps the audio toggle, the global listener volume and the stored AudioActive flag in step,
 * where a stored 0 means sound on and 1 means muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSetting : MonoBehaviour
{
    public Toggle audio;

    void Awake()
    {
        // A missing key reads as 0, so audio starts on.
        audio.isOn = (PlayerPrefs.GetInt("AudioActive") == 0);

        AudioListener.volume = (PlayerPrefs.GetInt("AudioActive") != 0 ? 0 : 1);
    }

	public void DisableAudioButton(Toggle toggle)
	{
        if (toggle.isOn)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("AudioActive", 0);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("AudioActive", 1);
        }
	}
}
