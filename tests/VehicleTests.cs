/*
 * Scene tests for getting into and out of cars and for crash side effects. Entering and leaving go
 * through CarDoorButton.enterexit, followed by Run(0.8f) so the transition completes. The checks
 * then cover the player's parent and visibility, which camera follows what, the car's physics
 * flags and which UI panel is active. The crash test only lets physics run for one second and
 * inspects the lamp, bus and crate afterwards.
 */
using System.Collections.Generic;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class VehicleTests : GameTest
{
    [Fact]
    public void J20_ThePlayerEntersAndLeavesItsOwnCar()
    {
        Level();
        GameObject player = Find("Player"), car = Find("Car"), door = Find("CarDoor");
        // The player is placed beside the car so that after 0.1 s the enter button has picked up
        // its door as currentCar.
        player.transform.position = new Vector3(-10, 0, -8);
        Run(0.1f);
        Assert.Same(door, Get<CarDoorButton>("EnterCarDoor").currentCar);
        Get<CarDoorButton>("EnterCarDoor").enterexit(true);
        Run(0.8f);
        Assert.False(player.activeSelf);
        // While driving, the player is hidden and parented to the door object.
        Assert.Same(door.transform, player.transform.parent);
        Assert.Same(car.transform, Get<VehicleCameraController>("CarCamera").target);
        Assert.Same(car.transform, Gm.minimapCam.transform.parent);
        Assert.Same(car.transform, Gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget);
        // The car's physics and controller are active while driven, and the obstacle is turned
        // off. Leaving reverses the body and controller.
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<VehicleController>().enabled);
        Assert.False(car.GetComponent<NavMeshObstacle>().enabled);
        Assert.Null(Find("InGameUI"));
        Assert.NotNull(Find("VehicleControls"));
        Assert.False(Gm.player_Cam.GetComponent<Camera>().enabled);

        Get<CarDoorButton>("ExitCarDoor").enterexit(false);
        Run(0.8f);
        Assert.True(player.activeSelf);
        Assert.Null(player.transform.parent);
        // Leaving removes the car camera and hands the minimap back to the player camera and
        // player.
        Assert.Null(Find("CarCamera"));
        Assert.Same(Gm.player_Cam.transform, Gm.minimapCam.transform.parent);
        Assert.Same(player.transform, Gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(car.GetComponent<VehicleController>().enabled);
        Assert.NotNull(Find("InGameUI"));
        Assert.Null(Find("VehicleControls"));
        Assert.True(Gm.player_Cam.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void J20_ATrafficCarIsTakenOverStoppedAndLeft()
    {
        Level(() =>
        {
            // The taxi copies a traffic car: it sits under a "Traffic" parent, is kinematic, has
            // the traffic AI components and keeps its VehicleController disabled.
            GameObject taxi = Make("Taxi", new Vector3(10, 0, -10), parent: Make("Traffic"));
            taxi.AddComponent<Rigidbody>().isKinematic = true;
            taxi.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
            foreach (System.Type t in new[] { typeof(TSSimpleCar), typeof(TSTrafficAI), typeof(TSNavigation), typeof(TSAntiRollBar) }) taxi.AddComponent(t);
            taxi.AddComponent<VehicleController>().enabled = false;
            GameObject door = Make("doorCollider", new Vector3(-2, 0, 0), parent: taxi);
            door.layer = Physics.IgnoreRaycastLayer;
            var enter = Trigger<entercar_new>(door, 2);
            GameObject wheel = Make("Wheel", parent: taxi);
            wheel.AddComponent<TSSimpleCar_Wheel>();
            enter.CarWheels = new[] { wheel };
            // A stop trigger at z 20 is wired to the exit button, and a garage zone at z 40 reacts
            // to the "PlayerCar" tag by enabling the pause panel.
            var stop = Trigger<CarStop>(Make("Stop", new Vector3(10, 0, 20)), 2);
            stop.carDoorButton = Get<UIController>("UIController").ExitCarDoor_UI;
            var zone = Trigger<TriggerActionScript_Old>(Make("Garage", new Vector3(10, 0, 40)), 2);
            zone.activatorTags = new List<string> { "PlayerCar" };
            zone.enableObjects = new[] { Get<UIController>("UIController").PausePanel };
        });
        GameObject player = Find("Player"), taxi = Find("Taxi"), door = Find("doorCollider");
        player.transform.position = new Vector3(8, 0, -10);
        Run(0.1f);
        Assert.Same(door, Get<CarDoorButton>("EnterCarDoor").currentCar);
        Get<CarDoorButton>("EnterCarDoor").enterexit(true);
        Run(0.8f);
        // Taking over detaches the taxi from Traffic, retags it PlayerCar, strips the traffic AI
        // and wheel scripts, and turns its driving physics on.
        Assert.Null(taxi.transform.parent);
        Assert.Equal("PlayerCar", taxi.tag);
        Assert.Null(taxi.GetComponent<TSTrafficAI>());
        Assert.Null(Find("Wheel").GetComponent<TSSimpleCar_Wheel>());
        Assert.True(taxi.GetComponent<VehicleController>().enabled);
        Assert.False(taxi.GetComponent<Rigidbody>().isKinematic);
        Assert.False(player.activeSelf);
        Assert.Same(taxi.transform, Get<VehicleCameraController>("CarCamera").target);
        Assert.NotNull(Find("VehicleControls"));

        // Driving into the stop shows the exit button. Driving into the garage hides it again,
        // keeps the door as the current car and locks player movement.
        taxi.transform.position = new Vector3(10, 0, 20);
        Run(0.1f);
        Assert.NotNull(Find("ExitCarDoor"));
        taxi.transform.position = new Vector3(10, 0, 40);
        Run(0.1f);
        Assert.Null(Find("ExitCarDoor"));
        Assert.Same(door, Gm.uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton>().currentCar);
        Assert.True(Gm.player.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement);

        Gm.uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton>().enterexit(false);
        Run(0.8f);
        Assert.True(player.activeSelf);
        // After leaving, the door is tagged TrafficCar, the body gets drag 5 and the controller is
        // turned off again.
        Assert.Equal("TrafficCar", door.tag);
        Assert.Equal(5f, taxi.GetComponent<Rigidbody>().drag);
        Assert.False(taxi.GetComponent<VehicleController>().enabled);
        Assert.Null(Find("CarCamera"));
        Assert.NotNull(Find("InGameUI"));
    }

    [Fact]
    public void J21_CrashesKnockLampsLooseRemoveTheBusAndThrowItems()
    {
        Load(1, () =>
        {
            GameObject truck = Make("Truck");
            // The truck moves at 10 along +z toward the static lamp on layer 5 at z 3.
            truck.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
            truck.AddComponent<BoxCollider>();
            truck.AddComponent<EnvironmentDestroy_Car>();
            GameObject lamp = Make("street_lamps_01", new Vector3(0, 0, 3));
            (lamp.layer, lamp.isStatic) = (5, true);
            lamp.AddComponent<BoxCollider>();
            // Two buses at z 0 and z -4 move at 10 along +z toward the bus stop trigger at z 3.
            foreach (float z in new[] { 0f, -4f })
            {
                GameObject bus = Make("Bus", new Vector3(10, 0, z));
                bus.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
                bus.AddComponent<BoxCollider>();
            }
            var stop = Make("BusStop", new Vector3(10, 0, 3)).AddComponent<BoxCollider>();
            stop.isTrigger = true;
            stop.gameObject.AddComponent<DestroyObjectCollision>();
            GameObject crate = Make("Crate", new Vector3(-10, 0, 0));
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<throw_Item>();
        });
        Run(1);
        GameObject lamp = Find("street_lamps_01");
        // After the hit, the lamp has exactly one Rigidbody, has moved to layer 0 and is no longer
        // static.
        Assert.Single(lamp.GetComponents<Rigidbody>());
        Assert.Equal(0, lamp.layer);
        Assert.False(lamp.isStatic);
        // Exactly one Rigidbody named "Bus" is left after one second.
        Assert.Single(Object.FindObjectsOfType<Rigidbody>(), r => r.name == "Bus");
        // The crate ends about 10 units along +z, checked to two decimals.
        Assert.Equal(10f, Find("Crate").transform.position.z, 2);
    }
}
