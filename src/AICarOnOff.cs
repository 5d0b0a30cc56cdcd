/*
 * Moves an AI car's body along path2 without physics while the body is inactive: each frame it
 * slides forward at a fixed speed and turns to face the current waypoint. This object's own
 * position, copied from the body every 0.5 s, decides when a waypoint is reached. An AICarChk
 * trigger turns the body on when entered and off when left, copying the AICAR path index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICarOnOff : MonoBehaviour
{

    //for AI path planning
    public int currentPathObj;
    private List<Transform> path2;
    private static float speed = 4.0f;
    private static float distFromPath = 10f;

    public GameObject AICarBody;
    public Transform pathGroup2;

    public AICAR imt7;

    void Start()
    {
        
        GetPath();
        InvokeRepeating("AIMove",1f,0.5f);
    }

    void AIMove()
	{
        // The copy lags the body by up to 0.5 s, so GetSteer measures from where the body was at
        // the last sync.
        transform.position = AICarBody.transform.position;
    }


    void Update()
    {
        // Runs only while the body is inactive; when it is active, AICAR drives it.
        if (!AICarBody.activeInHierarchy)
        {

            Move();
            GetSteer();

        }
    }
    
    void Move()
    {

       

        AICarBody.transform.position += AICarBody.transform.forward * speed * Time.deltaTime;
        // Turning after the step points the body at the waypoint for the next frame's move.
        AICarBody.transform.LookAt(path2[currentPathObj].transform.position);
    }

    void GetSteer()
    {


        Vector3 relativeVector2 = transform.InverseTransformPoint(new Vector3(path2[currentPathObj].position.x, transform.position.y, path2[currentPathObj].position.z));

        if (relativeVector2.magnitude <= distFromPath)
        {
            currentPathObj++;

            if (currentPathObj >= path2.Count)
            {
                currentPathObj = 0;
            }
        }
    }


    private void GetPath()
    {
        // GetComponentsInChildren includes pathGroup2 itself, hence the check below, and returns
        // active children in hierarchy order, which becomes the route order.
        Transform[] potentialWayPoints = pathGroup2.GetComponentsInChildren<Transform>();
        path2 = new List<Transform>();

        for (int i = 0; i < potentialWayPoints.Length; i++)
        {

            if (potentialWayPoints[i] != pathGroup2)
            {

                path2.Add(potentialWayPoints[i]);
            }
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "AICarChk")
        {

            AICarBody.SetActive(true);

        }

    }
    void OnTriggerExit(Collider other)
    {

        if (other.tag == "AICarChk")
        {
            // Carries the driven car's progress over so the inactive movement resumes from that
            // waypoint.
            currentPathObj = imt7.currentPathObj;
            AICarBody.SetActive(false);
        }

    }
}
