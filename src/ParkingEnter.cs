/*
 * Loads the parking middle scene as soon as any collider enters this trigger, whatever its tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class ParkingEnter : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        SceneManager.LoadScene("MiddleScene_Parking");
    }
    public virtual void Main()
    {



    }


}
