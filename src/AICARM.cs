/*
 * Turns an AI car object on or off by its squared distance from the player's car. The check runs
 * on a timer that reschedules itself. Start records the car's pose and the path index and then
 * makes the first AIMove call. Each call picks a longer delay for farther cars.
 */
using UnityEngine;
using UnityEngine.UI;

public class AICARM : MonoBehaviour
{
    public Transform MainCar;
    public int i;
    public int j;
    public float Cardistance;
    public float Cardistance2;

    public GameObject AICarObject;
    //for AI path planning
    public int currentPathObj;
    public int BackUpcurrentPathObj;

    public Vector3 BackUpPosition;
    public Quaternion BackUpRotation;
    void Start()
    {

        BackUpcurrentPathObj = currentPathObj;

        BackUpPosition = AICarObject.transform.position;
        BackUpRotation = AICarObject.transform.rotation;

        AIMove();

    }

    void AIMove()
	{

        Cardistance = (MainCar.position - AICarObject.transform.position).sqrMagnitude;
        // 10000 to 12000 squared is about 100 to 110 units; the car is enabled only in that ring.
        // Beyond it, it is moved back to the recorded pose and hidden. Closer than 100 units, its
        // state is left unchanged.
        if (Cardistance <= 12000 && Cardistance >= 10000)
        {

            if(!AICarObject.activeInHierarchy)
             AICarObject.SetActive(true);

        }
        else if (Cardistance >= 12000)
            {
            if (AICarObject.activeInHierarchy)
            {
                currentPathObj = BackUpcurrentPathObj;
                AICarObject.transform.position = BackUpPosition;
                AICarObject.transform.rotation = BackUpRotation;

                AICarObject.SetActive(false);
            }
        }


        // Farther cars are checked less often.
        if (Cardistance < 13000)
        {
            // Every branch reschedules, so the polling never stops; for example, past 500000
            // squared (about 707 units) the wait is 4.14 s or more.
            Invoke("AIMove", 0.51f);
        }
        else if (Cardistance >= 13000 && Cardistance < 150000)
        {
            Invoke("AIMove", 0.52f);
        }
        else if (Cardistance >= 150000 && Cardistance < 500000)
        {
            Invoke("AIMove", 2.13f);
        }
        else if (Cardistance >= 500000 && Cardistance < 1200000)
        {
            Invoke("AIMove", 4.14f);
        }
        else if (Cardistance >= 1200000 && Cardistance < 2000000)
        {
            Invoke("AIMove", 6.16f);
        }
        else if (Cardistance >= 2000000)
        {
            Invoke("AIMove", 8.19f);
        }
    }
}
