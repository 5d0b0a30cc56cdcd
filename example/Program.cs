// The engine's part of a road scene, not a scene file: builds in code the objects that the scene
// would hold, wires the scripts' fields as the inspector would, and runs the stand-in's frame loop
// for about 40 s of game time at 60 frames a second, printing one line a second.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float Frame = 1 / 60f;

    public static void Main()
    {
        GameObject player = new GameObject("Player");
        player.tag = "MainCar";
        player.transform.position = new Vector3(-15, 0, 30);
        player.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        AICAR car = AICar(Vector3.zero, player.transform, new Vector3(0, 0, 60), new Vector3(40, 0, 60), new Vector3(40, 0, 0), Vector3.zero);
        BoxCollider wall = Box("AIStopWall", new Vector3(0, 1, 35), new Vector3(8, 2, 1), false);
        Box("ArrowLigStart2", new Vector3(40, 1, 30), new Vector3(12, 3, 40), true);
        Box("Untagged", new Vector3(-250, 1, 30), new Vector3(6, 3, 6), true).gameObject.AddComponent<ParkingEnter>();
        GameObject spawn = Inactive("AICarSpawn", Vector3.zero);
        AICARM switcher = spawn.AddComponent<AICARM>();
        switcher.MainCar = player.transform;
        switcher.AICarObject = car.gameObject;
        car.gameObject.SetActive(true);
        spawn.SetActive(true);

        for (int frame = 1; frame <= 40 * 60; frame++)
        {
            // The player waits near the start, then drives away down a straight road; the wall is
            // taken away after 8 s.
            if (frame > 20 * 60)
            {
                player.transform.position += new Vector3(-12 * Frame, 0, 0);
            }
            wall.gameObject.SetActive(frame < 8 * 60);
            if (car.gameObject.activeInHierarchy)
            {
                Drive(car);
            }
            Engine.Step(Frame);
            if (frame % 60 == 0)
            {
                Console.WriteLine("t={0,2}s waypoint {1} steer {2,5:0.0} motor {3,2} brake {4,4} braking {5,-5} light {6,-6} lenses {7} {8}",
                    frame / 60, car.currentPathObj, car.WheelFL.steerAngle, car.WheelRL.motorTorque, car.WheelRL.brakeTorque, car.isBraking,
                    car.brakingMesh.material.name, Lenses(car), car.gameObject.activeInHierarchy ? "active" : "inactive");
            }
            if (SceneManager.loadedScene != null)
            {
                Console.WriteLine("t={0:0.0}s scene load asked: {1}", Time.time, SceneManager.loadedScene);
                return;
            }
        }
    }

    // Moves the car as its wheels would on a flat road: rpm rises while motor torque is on and
    // falls while brake torque is on; the car goes forward at the speed the rpm gives and turns by
    // its front steer angle over a 2.6 m wheelbase.
    static void Drive(AICAR car)
    {
        WheelCollider wheel = car.WheelRL;
        float rpm = wheel.brakeTorque > 0 ? Math.Max(0, wheel.rpm - 600 * Frame) : wheel.motorTorque > 0 ? Math.Min(265, wheel.rpm + 150 * Frame) : wheel.rpm;
        foreach (WheelCollider w in new[] { car.WheelFL, car.WheelFR, car.WheelRL, car.WheelRR })
        {
            w.rpm = rpm;
        }
        float speed = rpm * wheel.radius * 2 * (float)Math.PI / 60;
        float turn = (float)(speed * Math.Tan(car.WheelFL.steerAngle * Math.PI / 180) / 2.6 * 180 / Math.PI);
        car.transform.rotation = car.transform.rotation * Quaternion.Euler(0, turn * Frame, 0);
        car.transform.position += car.transform.forward * speed * Frame;
    }

    static string Lenses(AICAR car)
    {
        return (car.LensFL.enabled ? "FL" : "--") + (car.LensFR.enabled ? "FR" : "--") + (car.LensRL.enabled ? "RL" : "--") + (car.LensRR.enabled ? "RR" : "--");
    }

    // Inactive, so that its fields can be wired before it wakes.
    public static GameObject Inactive(string name, Vector3 position)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        o.transform.position = position;
        return o;
    }

    public static BoxCollider Box(string tag, Vector3 position, Vector3 size, bool isTrigger)
    {
        GameObject o = new GameObject(tag);
        o.tag = tag;
        o.transform.position = position;
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    static Transform Child(GameObject car, string name)
    {
        Transform part = new GameObject(name).transform;
        part.parent = car.transform;
        return part;
    }

    static T Part<T>(GameObject car, string name) where T : Component, new()
    {
        return Child(car, name).gameObject.AddComponent<T>();
    }

    // An AI car, tag AI, on a loop of waypoints under a path group; inactive until the caller
    // activates it.
    public static AICAR AICar(Vector3 position, Transform player, params Vector3[] waypoints)
    {
        GameObject o = Inactive("AICar", position);
        o.tag = "AI";
        o.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        AICAR car = o.AddComponent<AICAR>();
        car.RGBDY = o.AddComponent<Rigidbody>();
        car.MainCar = player;
        car.pathGroup = new GameObject("SideCarPath").transform;
        car.path = new List<Transform>();
        foreach (Vector3 point in waypoints)
        {
            Transform waypoint = new GameObject("Waypoint").transform;
            waypoint.parent = car.pathGroup;
            waypoint.position = point;
            car.path.Add(waypoint);
        }
        car.WheelFL = Part<WheelCollider>(o, "WheelFL");
        car.WheelFR = Part<WheelCollider>(o, "WheelFR");
        car.WheelRL = Part<WheelCollider>(o, "WheelRL");
        car.WheelRR = Part<WheelCollider>(o, "WheelRR");
        car.WheelFL.radius = car.WheelFR.radius = car.WheelRL.radius = car.WheelRR.radius = 0.35f;
        car.wheelFLTrans = Child(o, "WheelFLMesh");
        car.wheelFRTrans = Child(o, "WheelFRMesh");
        car.wheelRLTrans = Child(o, "WheelRLMesh");
        car.wheelRRTrans = Child(o, "WheelRRMesh");
        car.brakingMesh = Part<Renderer>(o, "BrakeLight");
        car.idleBrakeLight = new Material { name = "idle" };
        car.activeBrakeLight = new Material { name = "active" };
        car.brakingMesh.material = car.idleBrakeLight;
        car.LensFL = Part<SpriteRenderer>(o, "LensFL");
        car.LensFR = Part<SpriteRenderer>(o, "LensFR");
        car.LensRL = Part<SpriteRenderer>(o, "LensRL");
        car.LensRR = Part<SpriteRenderer>(o, "LensRR");
        car.LensFL.enabled = car.LensFR.enabled = car.LensRL.enabled = car.LensRR.enabled = false;
        return car;
    }
}
