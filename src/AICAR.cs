/*
 * Drives an AI car along a list of waypoint transforms with wheel colliders. It brakes for tagged
 * obstacles found by two forward rays and blinks turn-signal lenses inside tagged trigger zones.
 * OnEnable records the path index and pose, then runs AIMove every 0.2 s to steer toward
 * path[currentPathObj], set or cut motor torque and swap the brake-light material. Update runs the
 * sensors every frame; they can replace torque with brake torque and set isBraking, which Move and
 * BrakingEffect read. Hitting another AI car sends it back to the recorded pose once the player's
 * car is far enough away.
 */
using UnityEngine;
using System.Collections.Generic;


public class AICAR : MonoBehaviour {

    /// <summary>
    /// Compared against 14 and 0 in Update; only those values let the left-hand blink start.
    /// </summary>
    public int LeftTurnCar;

    public Transform MainCar;
    //for AI path planning
    public Transform pathGroup;
    /// <summary>
    /// Index into path of the waypoint being steered toward; GetSteer wraps it to 0 after the last
    /// one.
    /// </summary>
    public int currentPathObj;
    /// <summary>
    /// Path index taken in OnEnable; OnDisable and the collision reset restore currentPathObj from
    /// it.
    /// </summary>
    public int BackUpcurrentPathObj;

    /// <summary>
    /// Pose taken in OnEnable; the collision reset teleports back to it and measures the player's
    /// distance from this point.
    /// </summary>
    public Vector3 BackUpPosition;
    public Quaternion BackUpRotation;

    /// <summary>
    /// Waypoints are visited in list order; GetSteer indexes it directly, so it must hold at least
    /// one entry before AIMove first runs.
    /// </summary>
    public List<Transform> path;

    /// <summary>
    /// Largest front-wheel steer angle in degrees, reached only when the waypoint lies straight to
    /// the side.
    /// </summary>
    public float maxSteer = 15f;

    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public WheelCollider WheelRL;
    public WheelCollider WheelRR;

    /// <summary>
    /// When true, the wheel meshes turn by the negative of spinAngle.
    /// </summary>
    public bool WheelArrow;


    public Transform wheelFLTrans;
    public Transform wheelFRTrans;
    public Transform wheelRLTrans;
    public Transform wheelRRTrans;


    /// <summary>
    /// Compared with currentSpeed in Move; above it motor torque is set to 0.
    /// </summary>
    public float topSpeed = 150f;
    /// <summary>
    /// Motor torque given to all four wheels while under topSpeed and not braking.
    /// </summary>
    private float maxTorque = 65f;
    
    /// <summary>
    /// Copied onto the Rigidbody in OnEnable, in the body's local space.
    /// </summary>
    public Vector3 centerOfMass;

    /// <summary>
    /// Accumulated wheel rotation in degrees, shared by all four wheel meshes.
    /// </summary>
    public float spinAngle;
    /// <summary>
    /// Rounded speed from Move; Sensors reads it to choose the ray length, so it can be up to 0.2 s
    /// old.
    /// </summary>
    public float currentSpeed;


    //Sensors module
    private float sensorLength = 12f;
    public float frontSensorStartPoint = 2f;
    /// <summary>
    /// Rightward offset of the first ray's origin from the car's pivot.
    /// </summary>
    public float frontSensorSideDistance = 0.7f;
    /// <summary>
    /// Added along transform.right to the first origin; with 0.7 and -0.7 the second ray starts on
    /// the pivot.
    /// </summary>
    public float frontSensorSideDistance2 = -0.7f;
    public float frontSensorsAngle = 30f;
    /// <summary>
    /// Radius around the flattened waypoint within which GetSteer moves on to the next one.
    /// </summary>
    private float distFromPath = 10f;

    public Renderer brakingMesh;

    /// <summary>
    /// Brake torque applied by Sensors; reset to 0 whenever neither ray finds a tagged obstacle.
    /// </summary>
    private float decelerationSpeed;
    private float decelerationSpeed2;
    public Material idleBrakeLight;
    public Material activeBrakeLight;
    /// <summary>
    /// Set by Sensors every frame; Move also clears it when the rear-right brake torque is 0.
    /// </summary>
    public bool isBraking = false;

    private Vector3 pos;
    private Vector3 pos2;  

    public int Rayturn = 1;
    public SpriteRenderer LensRL;
    public SpriteRenderer LensRR;
    public SpriteRenderer LensFL;
    public SpriteRenderer LensFR;

    /// <summary>
    /// Shared by both raycasts; the second cast overwrites it.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// 1 while inside an ArrowLigStart-type trigger, 0 after leaving it; blinking can start only
    /// while it is 1.
    /// </summary>
    public int arrowlightOnOff;
    /// <summary>
    /// One-shot flag: Update clears it when it starts a blink so the repeating invokes are not
    /// stacked every frame; trigger enter and exit set it back to 1.
    /// </summary>
    public int arrowlight1;
    /// <summary>
    /// Code from the light-column triggers; 41 or 31 picks the left lenses, 44 or 33 the right
    /// ones.
    /// </summary>
    public int AICarLightColName;



    /// <summary>
    /// Last brake-light state applied, so the material is assigned only when isBraking changes.
    /// </summary>
    public int BrakVar = 0;
    public int ColEnterExit;

    public Rigidbody RGBDY;

    public int i;
    public int j;
    public int ct;

    public float Cardistance;
    public float Cardistance2;
    public float Cardistance3;

    public float Cardistance4;

    private float TimeT = 0;


    /// <summary>
    /// Runs on every enable, so the recorded pose is wherever the car is at that moment, not only
    /// its first spawn.
    /// </summary>
    public void OnEnable()
    {

        BackUpcurrentPathObj = currentPathObj;

        BackUpPosition = transform.position;
        BackUpRotation = transform.rotation;

        RGBDY.centerOfMass = centerOfMass;

        InvokeRepeating("AIMove", 0.1f, 0.2f);

    }
    /// <summary>
    /// Only the path index is restored here; the pose stays where the car stopped. Cancelling
    /// AIMove keeps the next OnEnable from stacking a second schedule.
    /// </summary>
    public void OnDisable()
    {

        currentPathObj = BackUpcurrentPathObj;


        CancelInvoke("AIMove");
        CancelInvoke("allowlightL1");
        CancelInvoke("allowlightL2");
        CancelInvoke("allowlightR1");
        CancelInvoke("allowlightR2");
    }
    /// <summary>
    /// Order matters: GetSteer may advance the waypoint, Move then reads the braking state left by
    /// Sensors, and BrakingEffect shows the isBraking value Move has just settled.
    /// </summary>
    void AIMove()
    {

        GetSteer();
        Move();
        BrakingEffect();


    }

    void Update()
    {
        // Sensors runs every frame, faster than AIMove, so braking takes hold between AIMove
        // ticks.
        Sensors();
        // rpm times 360 degrees over 60 seconds is rpm * 6 degrees per second; at 100 rpm and a
        // 0.02 s frame this adds 12 degrees.
        spinAngle += WheelRL.rpm * 6 * Time.deltaTime;

        if (!WheelArrow)
        {
            wheelRLTrans.localRotation = Quaternion.Euler(spinAngle, 0, 0);
            wheelRRTrans.localRotation = Quaternion.Euler(spinAngle, 0, 0);
            // The spin is applied inside the steered frame, so a front wheel rolls about its
            // turned axle.
            wheelFLTrans.localRotation = Quaternion.AngleAxis(WheelFL.steerAngle, Vector3.up) * Quaternion.Euler(spinAngle, 0, 0);
            wheelFRTrans.localRotation = Quaternion.AngleAxis(WheelFR.steerAngle, Vector3.up) * Quaternion.Euler(spinAngle, 0, 0);
        }
        else
        {
            wheelRLTrans.localRotation = Quaternion.Euler(-spinAngle, 0, 0);
            wheelRRTrans.localRotation = Quaternion.Euler(-spinAngle, 0, 0);
            wheelFLTrans.localRotation = Quaternion.AngleAxis(WheelFL.steerAngle, Vector3.up) * Quaternion.Euler(-spinAngle, 0, 0);
            wheelFRTrans.localRotation = Quaternion.AngleAxis(WheelFR.steerAngle, Vector3.up) * Quaternion.Euler(-spinAngle, 0, 0);
        }




        // The left blink needs LeftTurnCar 14 or 0, a pending arrowlight1, being inside a start
        // trigger and a left light code.
        if (LeftTurnCar == 14 || LeftTurnCar == 0)
        {
            if (arrowlight1 == 1 && arrowlightOnOff == 1 )
            {
                if (AICarLightColName == 41 || AICarLightColName == 31)
                {
                    arrowlight1 = 0;
                    // L1 hides the left lenses at 0 s and L2 shows them at 0.4 s, each every 0.8
                    // s, giving a 0.4 s on, 0.4 s off blink.
                    InvokeRepeating("allowlightL1", 0f, 0.8f);
                    InvokeRepeating("allowlightL2", 0.4f, 0.8f);
                }
            }
        }


        // The right blink is not gated by LeftTurnCar.
        if (arrowlight1 == 1 && arrowlightOnOff == 1 )
        {
            if (AICarLightColName == 44 || AICarLightColName == 33)
            {
                arrowlight1 = 0;
                InvokeRepeating("allowlightR1", 0f, 0.8f);
                InvokeRepeating("allowlightR2", 0.4f, 0.8f);
            }
        }


    }

    void allowlightL1()
    {
        LensFL.enabled = false;
        LensRL.enabled = false;
    }
    void allowlightL2()
    {
        LensFL.enabled = true;
        LensRL.enabled = true;
    }
    void allowlightR1()
    {
        LensFR.enabled = false;
        LensRR.enabled = false;
    }
    void allowlightR2()
    {
        LensFR.enabled = true;
        LensRR.enabled = true;
    }

    /// <summary>
    /// 25000 squared units is about 158 units; the reset needs the player at least that far from
    /// both the recorded point and the car's current spot. Only angular velocity is left as it was.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.CompareTag("AI"))
        {

            Cardistance2 = (MainCar.position - BackUpPosition).sqrMagnitude;
            Cardistance4 = (MainCar.position - transform.position).sqrMagnitude;

            if (Cardistance2 >= 25000 && Cardistance4 >= 25000)
            {
                currentPathObj = BackUpcurrentPathObj;
                transform.position = BackUpPosition;
                transform.rotation = BackUpRotation;
                RGBDY.velocity = Vector3.zero;


            }
            else
            {
                // When the player is near, the reset check is retried every 5 s until both
                // distances are large enough; a new collision restarts the one retry chain.
                CancelInvoke("InvokeCollision");
                Invoke("InvokeCollision", 5f);
            }
        }



    }
    /// <summary>
    /// Repeats the same distance test; the chain ends only on a reset or when a new collision
    /// cancels and replaces it.
    /// </summary>
    void InvokeCollision()
    {

        Cardistance2 = (MainCar.position - BackUpPosition).sqrMagnitude;
        Cardistance4 = (MainCar.position - transform.position).sqrMagnitude;

        if (Cardistance2 >= 25000 && Cardistance4 >= 25000)
        {
            currentPathObj = BackUpcurrentPathObj;
            transform.position = BackUpPosition;
            transform.rotation = BackUpRotation;
            RGBDY.velocity = Vector3.zero;


        }
        else
        {
            Invoke("InvokeCollision", 5f);
        }

    }

    /// <summary>
    /// The checks are separate ifs, so every tag is tested; ArrowLigStart arms the blink without a
    /// light code, which then comes from an AICarLightCol trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ArrowLigStart"))
        {
            arrowlight1 = 1;
            arrowlightOnOff = 1;
        }
        if (other.CompareTag("ArrowLigStart2"))
        {
            arrowlight1 = 1;
            arrowlightOnOff = 1;
            AICarLightColName = 41;
        }
        if (other.CompareTag("ArrowLigStart3"))
        {
            // ArrowLigStart3 arms the right blink only for cars whose pathGroup object has this
            // exact name.
            if(pathGroup.name == "SideCarPathS2")
            {
                arrowlight1 = 1;
                arrowlightOnOff = 1;
                AICarLightColName = 44;
            }
        }
        if (other.CompareTag("AICarLightCol41"))
        {
            AICarLightColName = 41;
        }
        if (other.CompareTag("AICarLightCol44"))
        {
            AICarLightColName = 44;
        }
        if (other.CompareTag("AICarLightCol31"))
        {
            AICarLightColName = 31;
        }
        if (other.CompareTag("AICarLightCol33"))
        {
            AICarLightColName = 33;
        }
    }
    /// <summary>
    /// Leaving any of the three start triggers stops every blink schedule, turns all four lenses
    /// off and re-arms arrowlight1 for the next zone; only ArrowLigStart keeps the light code.
    /// </summary>
    void OnTriggerExit(Collider other)
    {


        if (other.CompareTag("ArrowLigStart"))
        {
            arrowlightOnOff = 0;
            arrowlight1 = 1;
            CancelInvoke("allowlightL1");
            CancelInvoke("allowlightL2");
            CancelInvoke("allowlightR1");
            CancelInvoke("allowlightR2");
            LensFL.enabled = false;
            LensFR.enabled = false;
            LensRL.enabled = false;
            LensRR.enabled = false;
        }
        if (other.CompareTag("ArrowLigStart2"))
        {
            arrowlightOnOff = 0;
            AICarLightColName = 0;
            arrowlight1 = 1;
            CancelInvoke("allowlightL1");
            CancelInvoke("allowlightL2");
            CancelInvoke("allowlightR1");
            CancelInvoke("allowlightR2");
            LensFL.enabled = false;
            LensFR.enabled = false;
            LensRL.enabled = false;
            LensRR.enabled = false;
        }
        if (other.CompareTag("ArrowLigStart3"))
        {
            arrowlightOnOff = 0;
            AICarLightColName = 0;
            arrowlight1 = 1;
            CancelInvoke("allowlightL1");
            CancelInvoke("allowlightL2");
            CancelInvoke("allowlightR1");
            CancelInvoke("allowlightR2");
            LensFL.enabled = false;
            LensFR.enabled = false;
            LensRL.enabled = false;
            LensRR.enabled = false;
        }

    }
    void GetSteer()
    {


        // The waypoint is flattened to the car's height, so height differences affect neither the
        // steer angle nor the arrival distance.
        Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(path[currentPathObj].position.x, transform.position.y, path[currentPathObj].position.z));
        // x over the magnitude is the sine of the bearing; a waypoint 10 right and 10 ahead gives
        // 15 * 0.707, about 10.6 degrees.
        float newSteer = (maxSteer * (relativeVector.x / relativeVector.magnitude));

        WheelFL.steerAngle = newSteer;
        WheelFR.steerAngle = newSteer;

        // spinAngle drops by 3600 degrees once it reaches that, to keep the float small; the jump
        // is invisible because 3600 is a whole number of turns.
        if (spinAngle >= 360f * 10f)
        {
            spinAngle -= 360f * 10f;
        }
        // Arrival check: within distFromPath the next waypoint is taken, and the index wraps to 0
        // after the last so the route loops.
        if (relativeVector.magnitude <= distFromPath)
        {
            currentPathObj++;

            if (currentPathObj >= path.Count)
            {
                currentPathObj = 0;
            }
        }
    }
    void Move()
    {

        // 22/7 approximates pi, so this is circumference times rpm times 60 per hour over 1000,
        // km/h for a radius in metres; radius 0.35 at 500 rpm gives 66.
        currentSpeed = 2 * 22f / 7f * WheelRL.radius * WheelRL.rpm * 60 * 0.001f;
        currentSpeed = Mathf.Round(currentSpeed);

        if (WheelRR.brakeTorque == 0)
        {
            isBraking = false;
        }

        // Above topSpeed or while braking, the torque is cut.
        if (currentSpeed > topSpeed || isBraking)
        {
            if (isBraking == true || currentSpeed > topSpeed)
            {
                WheelFR.motorTorque = 0;
                WheelFL.motorTorque = 0;
                WheelRR.motorTorque = 0;
                WheelRL.motorTorque = 0;
            }
        }
        else
        {
            // Brake torque is released only here, so the brakes let go on the first AIMove tick
            // after Sensors has cleared isBraking.
            WheelRR.motorTorque = maxTorque;
            WheelRL.motorTorque = maxTorque;
            WheelFR.motorTorque = maxTorque;
            WheelFL.motorTorque = maxTorque;
            WheelRR.brakeTorque = 0;
            WheelRL.brakeTorque = 0;
            WheelFR.brakeTorque = 0;
            WheelFL.brakeTorque = 0;
        }
    }

    void BrakingEffect()
    {
        if (isBraking && BrakVar == 0)
        {
            brakingMesh.material = activeBrakeLight;
            BrakVar = 1;
        }
        else if (!isBraking && BrakVar == 1)
        {
            brakingMesh.material = idleBrakeLight;
            BrakVar = 0;

        }
    }

    /// <summary>
    /// Each frame either a tagged hit on a ray brakes all four wheels, or no tagged hit clears
    /// braking and sets the ray length from the speed.
    /// </summary>
    void Sensors()
    {
        pos = transform.position;
        pos += transform.right * frontSensorSideDistance;
        pos2 = pos;
        pos2 += transform.right * frontSensorSideDistance2;

        // Two rays run parallel ahead of the car: one offset right by frontSensorSideDistance, the
        // second shifted back by frontSensorSideDistance2 from that point. The second is cast
        // when the first meets no tagged obstacle.
        if (Physics.Raycast(pos, transform.forward, out hit, sensorLength) && (hit.transform.CompareTag("AIStopWall") || hit.transform.CompareTag("AI") || hit.transform.CompareTag("MainCar") || hit.transform.CompareTag("FreeJuhang")))
        {
            if (hit.transform.CompareTag("AIStopWall") || hit.transform.CompareTag("AI") || hit.transform.CompareTag("MainCar") || hit.transform.CompareTag("FreeJuhang"))
            {
                // SmoothStep with t = 1 returns the upper bound, so the brake torque jumps
                // straight to 5000.
                if (decelerationSpeed < 5000)
                    decelerationSpeed = Mathf.SmoothStep(1, 5000, 1f);

                WheelRR.motorTorque = 0f;
                WheelRL.motorTorque = 0f;
                WheelFR.motorTorque = 0f;
                WheelFL.motorTorque = 0f;
                WheelRL.brakeTorque = decelerationSpeed;
                WheelRR.brakeTorque = decelerationSpeed;
                WheelFL.brakeTorque = decelerationSpeed;
                WheelFR.brakeTorque = decelerationSpeed;

                isBraking = true;

                // Once stopped behind an obstacle the ray shrinks to 6; only the clear branch
                // lengthens it again.
                if (currentSpeed == 0)
                {
                    sensorLength = 6;
                }

            }

        }
        else if (Physics.Raycast(pos2, transform.forward, out hit, sensorLength) && (hit.transform.CompareTag("AIStopWall") || hit.transform.CompareTag("AI") || hit.transform.CompareTag("MainCar") || hit.transform.CompareTag("FreeJuhang")))
        {
            if (hit.transform.CompareTag("AIStopWall") || hit.transform.CompareTag("AI") || hit.transform.CompareTag("MainCar") || hit.transform.CompareTag("FreeJuhang"))
            {
                if (decelerationSpeed < 5000)
                    decelerationSpeed = Mathf.SmoothStep(1, 5000, 1f);

                WheelRR.motorTorque = 0f;
                WheelRL.motorTorque = 0f;
                WheelFR.motorTorque = 0f;
                WheelFL.motorTorque = 0f;
                WheelRL.brakeTorque = decelerationSpeed;
                WheelRR.brakeTorque = decelerationSpeed;
                WheelFL.brakeTorque = decelerationSpeed;
                WheelFR.brakeTorque = decelerationSpeed;

                isBraking = true;

                if (currentSpeed == 0)
                {
                    sensorLength = 6;
                }

            }
        }


        else
        {
            isBraking = false;
            decelerationSpeed = 0;
            // 15 at 40 and up, 10 from 30, 7 from 20; below 20 the previous length is kept, for
            // example 6 after a stop.
            if (currentSpeed >= 40)
            {
                sensorLength = 15;
            }
            else if (currentSpeed >= 30)
            {
                sensorLength = 10;
            }
            else if (currentSpeed >= 20)
            {
                sensorLength = 7;
            }
            
        }

    }
}
