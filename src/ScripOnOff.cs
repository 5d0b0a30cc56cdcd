/*
 * Enables the referenced AICAR component two seconds after a collider tagged AICarChk enters this
 * trigger, and disables it two seconds after one leaves; other tags are ignored.
 */
using UnityEngine;

public class ScripOnOff : MonoBehaviour
{
    public AICAR CARscript;

    void Start()
    {

    }

    void WheelColOn()
    {
        CARscript.enabled = true;
    }

    void WheelColOff()
    {
        CARscript.enabled = false;
    }
    void OnTriggerEnter(Collider other)
    {
       

        if (other.tag == "AICarChk")
        {
            Invoke("WheelColOn" , 2f);
        }

    }
    void OnTriggerExit(Collider other)
    {
       

        if (other.tag == "AICarChk")
        {
            Invoke("WheelColOff", 2f);
        }
    }
}
