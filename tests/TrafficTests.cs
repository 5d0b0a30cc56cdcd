/*
 * Checks the traffic scripts: AI cars that steer, drive, brake and blink along waypoint paths, and
 * switchers that show, hide, enable or reset cars by the player's distance or by trigger zones.
 * Each test builds a car or switcher with Program's helpers. It then moves the player transform or
 * the car by hand, advances frames with Run and asserts on the scripts' fields. The player
 * transform belongs to each test instance and stays at the origin until a test moves it.
 */
using UnityEngine;
using Xunit;
using static Program;

public class TrafficTests : SceneTest
{
    readonly Transform player = new GameObject("Player").transform;

    [Fact]
    public void AICarSteersToItsWaypointsAndDrivesTheLoop()
    {
        AICAR car = AICar(Vector3.zero, player, new Vector3(10, 0, 10), new Vector3(0, 0, 40));
        car.gameObject.SetActive(true);
        Run(0.2f);
        // 15 degrees times the sine of the 45 degrees to the right where the waypoint stands.
        Assert.InRange(car.WheelFL.steerAngle, 10.5f, 10.7f);
        // The front-left wheel transform is expected to carry the same yaw as the wheel collider's
        // steer angle.
        Assert.InRange(car.wheelFLTrans.localRotation.eulerAngles.y, 10.5f, 10.7f);
        // 65 is the drive torque expected while the wheel turns slowly and nothing blocks the car.
        Assert.Equal(65, car.WheelRL.motorTorque);

        // At 100 rpm a wheel turns 600 degrees a second, so 0.5 s gives the expected spin near
        // 300.
        car.WheelRL.rpm = 100;
        Run(0.5f);
        Assert.InRange(car.spinAngle, 290, 310);
        // At 2000 rpm the drive torque is expected to drop to 0. Back at 0 rpm it returns to 65,
        // and a spin angle of 3600 is expected back at 0.
        car.WheelRL.rpm = 2000;
        Run(0.3f);
        Assert.Equal(0, car.WheelRL.motorTorque);
        car.WheelRL.rpm = 0;
        car.spinAngle = 3600;
        Run(0.3f);
        Assert.Equal(65, car.WheelRL.motorTorque);
        Assert.Equal(0, car.spinAngle);

        // At (10, 0, 5), 5 units short of waypoint 0, the index moves to 1. Near waypoint 1 at (0,
        // 0, 40) it wraps to 0, since the path has two points. The third move is expected to leave
        // it at 0.
        car.transform.position = new Vector3(10, 0, 5);
        Run(0.3f);
        Assert.Equal(1, car.currentPathObj);
        car.transform.position = new Vector3(0, 0, 35);
        Run(0.3f);
        Assert.Equal(0, car.currentPathObj);
        car.transform.position = new Vector3(10, 0, 5);
        Run(0.3f);
        car.enabled = false;
        Assert.Equal(0, car.currentPathObj);
    }

    [Fact]
    public void AICarBrakesForATaggedObstacleAhead()
    {
        // The AIStopWall box, 5 units along the car's forward +z, is expected to brake the car:
        // 5000 brake torque, no drive torque and the active brake-light material.
        AICAR car = AICar(Vector3.zero, player, new Vector3(0, 0, 100));
        BoxCollider wall = Box("AIStopWall", new Vector3(0, 0, 5), new Vector3(6, 2, 1), false);
        car.gameObject.SetActive(true);
        Run(0.5f);
        Assert.True(car.isBraking);
        Assert.Equal(5000, car.WheelRR.brakeTorque);
        Assert.Equal(0, car.WheelRR.motorTorque);
        Assert.Same(car.activeBrakeLight, car.brakingMesh.material);

        // Hiding the wall releases the brakes within 30 frames. Showing it again untagged leaves
        // the car driving, so only the tag makes it an obstacle.
        wall.gameObject.SetActive(false);
        Run(0.5f);
        Assert.False(car.isBraking);
        Assert.Equal(0, car.WheelRR.brakeTorque);
        Assert.Equal(65, car.WheelRR.motorTorque);
        Assert.Same(car.idleBrakeLight, car.brakingMesh.material);

        wall.gameObject.tag = "Untagged";
        wall.gameObject.SetActive(true);
        Run(0.5f);
        Assert.False(car.isBraking);
        Assert.Equal(65, car.WheelRR.motorTorque);

        // An untagged box on the right ray must not hide a car ahead on the centre ray.
        wall.gameObject.SetActive(false);
        // The untagged box at z 3 is nearer than the AI car at z 5, which sits 0.3 left of the
        // centre line.
        Box("Untagged", new Vector3(1, 0, 3), new Vector3(1, 2, 1), false);
        BoxCollider ahead = Box("AI", new Vector3(-0.3f, 0, 5), new Vector3(1, 2, 1), false);
        Run(0.5f);
        Assert.True(car.isBraking);
        ahead.gameObject.SetActive(false);
        Run(0.5f);
        Assert.False(car.isBraking);
    }

    /// <summary>
    /// Lens flags in the order front-left, rear-left, front-right, rear-right, joined as one string
    /// such as TrueTrueFalseFalse.
    /// </summary>
    static string Lenses(AICAR car)
    {
        return "" + car.LensFL.enabled + car.LensRL.enabled + car.LensFR.enabled + car.LensRR.enabled;
    }

    [Fact]
    public void AICarBlinksItsLensesInTurnZones()
    {
        AICAR car = AICar(Vector3.zero, player, new Vector3(0, 0, 100));
        car.gameObject.SetActive(true);
        // Inside the ArrowLigStart2 zone the left lenses blink: off at 0.2 s, on at 0.6 s and off
        // at 1.0 s after entering.
        Box("ArrowLigStart2", new Vector3(0, 0, 50), new Vector3(6, 2, 6), true);
        Box("ArrowLigStart3", new Vector3(0, 0, -50), new Vector3(6, 2, 6), true);
        car.transform.position = new Vector3(0, 0, 50);
        Run(0.2f);
        Assert.Equal("FalseFalseFalseFalse", Lenses(car));
        Run(0.4f);
        Assert.Equal("TrueTrueFalseFalse", Lenses(car));
        Run(0.4f);
        Assert.Equal("FalseFalseFalseFalse", Lenses(car));
        Run(0.4f);
        // Back at the origin, clear of both 6-unit zones, all lenses stay off.
        car.transform.position = Vector3.zero;
        Run(1f);
        Assert.Equal("FalseFalseFalseFalse", Lenses(car));

        // The ArrowLigStart3 zone lights nothing for this path group. Once the group is renamed
        // SideCarPathS2, the right lenses are on 0.6 s after the car re-enters.
        car.transform.position = new Vector3(0, 0, -50);
        Run(0.6f);
        Assert.Equal("FalseFalseFalseFalse", Lenses(car));
        car.transform.position = Vector3.zero;
        car.pathGroup.name = "SideCarPathS2";
        Run(0.1f);
        car.transform.position = new Vector3(0, 0, -50);
        Run(0.6f);
        Assert.Equal("FalseFalseTrueTrue", Lenses(car));
    }

    [Fact]
    public void AICarReturnsToItsSpawnAfterHittingAnotherOnceThePlayerIsFar()
    {
        AICAR car = AICar(Vector3.zero, player, new Vector3(0, 0, 100));
        car.gameObject.SetActive(true);
        // Once the car is moved to x 300, this AI box stands 3 units ahead of it. With the player
        // at the origin the car stays put for 5.2 s. Only after the player moves to x -300 is the
        // car back at its spawn at the origin.
        Box("AI", new Vector3(300, 0, 3), new Vector3(2, 1.5f, 4), false);
        Run(0.1f);
        car.transform.position = new Vector3(300, 0, 0);
        Run(5.2f);
        Assert.Equal(300, car.transform.position.x);
        player.position = new Vector3(-300, 0, 0);
        Run(5f);
        Assert.Equal(Vector3.zero, car.transform.position);

        // After that return, a new move and turn is expected to be undone within six frames,
        // position and rotation both.
        car.transform.position = new Vector3(300, 0, 0);
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run(0.1f);
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal(Quaternion.identity, car.transform.rotation);
    }

    [Fact]
    public void AICarmSwitchesTheCarByThePlayersDistance()
    {
        GameObject car = new GameObject("AICar");
        GameObject spawn = Inactive("AICarSpawn", Vector3.zero);
        AICARM switcher = spawn.AddComponent<AICARM>();
        switcher.MainCar = player;
        switcher.AICarObject = car;
        // A squared distance of exactly 13000 switches the car off and is checked again.
        player.position = new Vector3(110, 0, 30);
        spawn.SetActive(true);
        Run(0.1f);
        Assert.False(car.activeInHierarchy);
        // The spawn sits at the origin, and 105 on x gives 105² = 11025, under 13000, so the car
        // is shown again within 0.6 s.
        player.position = new Vector3(105, 0, 0);
        Run(0.6f);
        Assert.True(car.activeInHierarchy);

        // With the player 300 away, the car is hidden and put back from z 20 at the spawn's
        // origin.
        car.transform.position = new Vector3(0, 0, 20);
        player.position = new Vector3(300, 0, 0);
        Run(0.6f);
        Assert.False(car.activeInHierarchy);
        Assert.Equal(Vector3.zero, car.transform.position);
    }

    [Fact]
    public void HiddenCarMovesOnItsPathAndShowsAtCheckpoints()
    {
        // The waypoints are at z 12, 40 and 80. While the body is hidden, it is expected near z 8
        // after 2 s, roughly 4 units a second.
        AICAR car = AICar(Vector3.zero, player, new Vector3(0, 0, 12), new Vector3(0, 0, 40), new Vector3(0, 0, 80));
        GameObject marker = Inactive("AICarMarker", Vector3.zero);
        marker.AddComponent<BoxCollider>();
        AICarOnOff onOff = marker.AddComponent<AICarOnOff>();
        onOff.AICarBody = car.gameObject;
        onOff.imt7 = car;
        onOff.pathGroup2 = car.pathGroup;
        // The checkpoint spans z 16 to 40. At about 4 units a second the body reaches z 16 near 4
        // s, within the 4.5 s total, and is shown.
        Box("AICarChk", new Vector3(0, 0, 28), new Vector3(4, 2, 24), true);
        marker.SetActive(true);
        Run(2f);
        Assert.InRange(car.transform.position.z, 7.5f, 8.5f);
        Assert.Equal(1, onOff.currentPathObj);
        Assert.False(car.gameObject.activeInHierarchy);

        Run(2.5f);
        Assert.True(car.gameObject.activeInHierarchy);
        // Driven by AICAR inside the zone, the body passes waypoint 1, then leaves the zone.
        car.transform.position = new Vector3(0, 0, 33);
        Run(0.5f);
        car.transform.position = new Vector3(0, 0, 52);
        Run(0.6f);
        Assert.False(car.gameObject.activeInHierarchy);
        Assert.Equal(2, onOff.currentPathObj);
    }

    [Fact]
    public void ScripOnOffSwitchesTheAIScriptTwoSecondsAfterACheckpoint()
    {
        AICAR car = AICar(Vector3.zero, player, new Vector3(0, 0, 100));
        car.enabled = false;
        car.gameObject.AddComponent<ScripOnOff>().CARscript = car;
        car.gameObject.SetActive(true);
        // The checkpoint spans z 48 to 52. Entering it enables the AI script between 1.5 s and 2.1
        // s later, and leaving it disables the script after the same delay.
        Box("AICarChk", new Vector3(0, 0, 50), new Vector3(4, 2, 4), true);
        car.transform.position = new Vector3(0, 0, 50);
        Run(1.5f);
        Assert.False(car.enabled);
        Run(0.6f);
        Assert.True(car.enabled);
        car.transform.position = Vector3.zero;
        Run(1.5f);
        Assert.True(car.enabled);
        Run(0.6f);
        Assert.False(car.enabled);
    }

    [Fact]
    public void StopTruckIsShownOnlyNearThePlayerOncePerCrossing()
    {
        // The body starts hidden and is shown with the player 100 units away. Once hidden by hand
        // it stays hidden while the player stays near. It is shown again only after the player
        // goes out to 120 and comes back.
        GameObject body = new GameObject("StopTruckBody");
        body.SetActive(false);
        GameObject truck = Inactive("StopTruck", Vector3.zero);
        StopTruckOnOff onOff = truck.AddComponent<StopTruckOnOff>();
        onOff.MainCar = player;
        onOff.AICarBody = body;
        player.position = new Vector3(0, 0, 100);
        truck.SetActive(true);
        Run(0.2f);
        Assert.True(body.activeInHierarchy);
        body.SetActive(false);
        Run(0.5f);
        Assert.False(body.activeInHierarchy);
        player.position = new Vector3(0, 0, 120);
        Run(0.3f);
        player.position = new Vector3(0, 0, 100);
        Run(0.3f);
        Assert.True(body.activeInHierarchy);
        // Moving out to 120 again hides the shown body.
        player.position = new Vector3(0, 0, 120);
        Run(0.3f);
        Assert.False(body.activeInHierarchy);
    }
}
