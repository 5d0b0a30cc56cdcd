using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class ControlTests : SceneTest
{
    [Fact]
    public void SoundSettingIsReadAtAwakeAndSavedOnToggle()
    {
        PlayerPrefs.SetInt("AudioActive", 1);
        GameObject menu = Inactive("Setting", Vector3.zero);
        MainSetting setting = menu.AddComponent<MainSetting>();
        setting.audio = menu.AddComponent<Toggle>();
        menu.SetActive(true);
        Assert.False(setting.audio.isOn);
        Assert.Equal(0, AudioListener.volume);

        setting.audio.isOn = true;
        setting.DisableAudioButton(setting.audio);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioActive"));
    }
}
