/*
 * Every 0.2 s, shows the truck body while the main car is within 110 units and hides it beyond
 * that.
 */
using UnityEngine;

public class StopTruckOnOff : MonoBehaviour
{
    public Transform MainCar;
    public GameObject AICarBody;
    public float Cardistance; 
    public int i, j;
    
    void Start()
    {
          InvokeRepeating("AIMove", 0.1f, 0.2f);
    }

    void AIMove()
    {
        Cardistance = Vector3.Distance(this.transform.position, MainCar.transform.position);

        // i and j record the last state, so SetActive runs only on a change; at exactly 110 units
        // the show branch is checked first.
        if (Cardistance <= 110f && i == 0)
        {
            i = 1; j = 0;
            AICarBody.SetActive(true);
        }
        else if (Cardistance >= 110f && j == 0)
        {
            i = 0; j = 1;
            AICarBody.SetActive(false);
        }        
    }
}
