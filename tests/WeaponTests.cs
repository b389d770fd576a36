/*
 * Tests for the weapon and AI behaviours, each built on bare objects that carry only the component
 * under test. They cover turret aim and rocket firing, rocket homing and hits, patrol driving with
 * waits, and the target marker. Time is advanced through the host, and the results are read from
 * transforms, tagged objects and log counts.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
    [Fact]
    public void TurretTurnsToThePlayerAndFiresOneRocketAfterThreeSeconds()
    {
        Make("Player", 10, 0, 0, tag: "Player");
        TankTurretRotator tank = Make("Tank").AddComponent<TankTurretRotator>();
        tank.myTurret = Make("Turret", 0, 1, 0, tank.gameObject);
        tank.tempPointer = Make("Pointer", 0, 1, 0, tank.gameObject);
        tank.rocketInsPoint = Make("Muzzle", 0, 1, 1, tank.gameObject).transform;
        tank.rocketPrefab = Host.Prefab(Make("Rocket", tag: "Rocket"));
        // At 2.9 seconds the turret must already face the player at (10,0,0), and no rocket may
        // exist yet.
        Host.Run(2.9f);
        Assert.True(Faces(tank.myTurret.transform, new Vector3(10, 0, 0)));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Rocket"));
        // By 5.9 seconds in total, exactly one rocket is expected, spawned at the muzzle position
        // (0,1,1).
        Host.Run(3);
        GameObject[] rockets = GameObject.FindGameObjectsWithTag("Rocket");
        Assert.Single(rockets);
        Assert.Equal(new Vector3(0, 1, 1), rockets[0].transform.position);
    }

    [Fact]
    public void RocketHomesInOnThePlayerAndIsDestroyedWhenItHitsHim()
    {
        Make("Player", 0, 0, 0, tag: "Player").AddComponent<Collider>();
        Make("Wall", 0, 0, 5).AddComponent<Collider>();
        GameObject rocket = Make("Rocket", 0, 0, 15);
        rocket.AddComponent<Collider>();
        rocket.AddComponent<RocketPropeller>();
        rocket.AddComponent<RocketHitDetection>();
        // After 0.2 seconds the rocket is expected at z = 9, so it moves 6 units in 0.2 seconds,
        // or 30 units per second toward the player.
        Host.Run(0.2f);
        Assert.Equal(9, rocket.transform.position.z, 3);
        Assert.True(Faces(rocket.transform, Vector3.zero));
        // After 0.16 more seconds it has passed the wall at z = 5. The wall hit is logged once and
        // the rocket survives it.
        Host.Run(0.16f);
        Assert.True(rocket && Logged("Wall") == 1);
        // After another 0.2 seconds it reaches the player at the origin, and it must then be
        // destroyed.
        Host.Run(0.2f);
        Assert.False(rocket);
    }

    [Fact]
    public void VehicleDrivesBetweenItsPointsWithWaits()
    {
        Make("Player", tag: "Player");
        GameObject jeep = Make("Jeep");
        jeep.AddComponent<NavMeshAgent>();
        VehiclesAi ai = jeep.AddComponent<VehiclesAi>();
        ai.AllDestinations = new[] { Make("A", 0, 0, 20).transform, Make("B", 20, 0, 20).transform };
        ai.patrolspeed = 10;
        ai.patrolPointLeastDelay = 1;
        ai.patrolPointMostDelay = 2;
        // The parked vehicle is a static enemy, so after all the frames it must still be at
        // (5,0,0).
        GameObject parked = Make("Parked", 5);
        parked.AddComponent<NavMeshAgent>();
        parked.AddComponent<VehiclesAi>().isStaticEnemy = true;
        bool[] reached = new bool[2];
        int framesStill = 0;
        for (int frame = 0; frame < 1000; frame++)
        {
            Vector3 before = jeep.transform.position;
            Host.Step();
            // A frame counts as still when the jeep moves less than 1e-4 units. At least 100 such
            // frames show that it waits at its points.
            if (Vector3.Distance(before, jeep.transform.position) < 1e-4f) framesStill++;
            for (int i = 0; i < 2; i++)
                reached[i] |= Vector3.Distance(jeep.transform.position, ai.AllDestinations[i].position) <= 3.01f;
        }
        Assert.Equal(new[] { true, true }, reached);
        Assert.True(framesStill >= 100);
        Assert.Equal(new Vector3(5, 0, 0), parked.transform.position);
    }

    [Fact]
    public void TargetMarkerSpinsAndGrowsWithDistance()
    {
        Make("Player", tag: "Player");
        GameObject marker = Make("Marker", 0, 0, 20);
        marker.AddComponent<TargetIndicatorScript>().Speed = 90;
        Host.Run(0.5f);
        // Spinning at 90 degrees per second for 0.5 seconds gives 45 degrees about z, and the
        // marker 20 units away is expected at scale 0.9.
        Assert.Equal(45, marker.transform.eulerAngles.z, 1);
        Assert.Equal(0.9f, marker.transform.localScale.x, 3);
    }
}
