/*
 * When any collider enters this trigger, stores 7 under SceneCheck and then loads the Juhang
 * middle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ParkingExit : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        PlayerPrefs.SetInt("SceneCheck", 7);
        SceneManager.LoadScene("MiddleScene_Juhang");
    }
    public virtual void Main()
    {



    }


}
