/*
 * Builds small mission setups inside a loaded scene and checks the scripts that run them. These
 * include containers with locks and success or fail functions, props and pickups that react to a
 * player in range, a breakable prop, story zones that page their text, cutscenes, and timed or
 * triggered animated props. Each test creates its objects in the setup callback given to Level or
 * Load, so they exist before the scene's first step. It then moves the player or a weapon by
 * setting a position, advances time with Run, and checks named objects, component flags, animator
 * states and the clips audio sources record. Hidden objects start inactive, so finding one later
 * shows the code under test activated it.
 */
using System.Collections.Generic;
using Invector.CharacterController;
using LHToolkit;
using LHToolkit.Misc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Starts inactive so that a later non-null Find proves something activated it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Make(name, parent: parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The container stands at the given point with an audio source and a trigger. Its interact
    /// button is a hidden object named after it plus Button, and soundLocked is a clip named locked
    /// for the locked-activation check.
    /// </summary>
    static LHContainer Container(string name, Vector3 at)
    {
        GameObject box = Make(name, at);
        box.AddComponent<AudioSource>();
        var container = Trigger<LHContainer>(box, 2);
        (container.gameManager, container.interactButton) = (Get<GameManager>("GameManager"), Hidden(name + "Button"));
        container.soundLocked = new AudioClip("locked");
        return container;
    }

    [Fact]
    public void J22_AnUnlockedContainerActivatesItsFunctionsAndCompletesTheLevel()
    {
        LHContainer crate = null;
        Level(() =>
        {
            crate = Container("Crate", new Vector3(5, 0, -5));
            crate.locked = false;
            crate.gameObject.AddComponent<Animation>();
            // Both activation functions are called by name on the crate's own transform: one plays
            // its animation, the other enables the success objects.
            crate.activateFunctions = new[]
            {
                new LHContainer.ActivateFunctions { Reciever = crate.transform, FunctionName = "AnimateContainer" },
                new LHContainer.ActivateFunctions { Reciever = crate.transform, FunctionName = "EnableIfSuccess" },
            };
            crate.toEnableAfterSuccess = new[] { Hidden("Reward") };
        });
        // Standing on the crate shows its interact button.
        Find("Player").transform.position = new Vector3(5, 0, -5);
        Run(0.1f);
        Assert.NotNull(Find("CrateButton"));
        // Activation is expected to play the clip Take 001 and show Reward immediately. One step
        // later the crate's BoxCollider has been removed.
        crate.Activate();
        Assert.Equal("Take 001", crate.GetComponent<Animation>().clipPlaying);
        Assert.NotNull(Find("Reward"));
        Step();
        Assert.Null(crate.GetComponent<BoxCollider>());
        // LevelComplete on the container brings up the completion panel within 1.1 s.
        crate.LevelComplete();
        Run(1.1f);
        Assert.NotNull(Find("LevelCompletePanel"));
    }

    [Fact]
    public void J22_ALockedContainerNeedsTheToolAndCanFail()
    {
        LHContainer door = null, wall = null;
        Level(() =>
        {
            // The player gets an inventory for the tool check. The door's lock object sits far
            // away at (50, 0, 50) and needs a Lockpick, and the wall has a fail function named
            // LevelFail.
            Find("Player").AddComponent<LHInventory>();
            door = Container("Door", new Vector3(5, 0, -5));
            door.lockObj = Make("Lock", new Vector3(50, 0, 50)).transform;
            door.lockObj.gameObject.AddComponent<LHLock>().requiredTool = "Lockpick";
            wall = Container("Wall", new Vector3(-5, 0, -5));
            wall.failFunctions = new[] { new LHContainer.FailFunctions { reciever = wall.transform, functionName = "LevelFail" } };
        });
        Step();
        GameObject player = Find("Player");
        // With an empty inventory the door plays exactly one clip, the locked sound. The wall,
        // built the same way, also plays exactly one clip.
        door.Activate();
        Assert.Equal("locked", Assert.Single(door.GetComponent<AudioSource>().played).name);
        wall.Activate();
        Assert.Single(wall.GetComponent<AudioSource>().played);

        player.transform.position = new Vector3(2, 0, 3);
        // The Lockpick in slot 1 satisfies the lock. A clone of the lock object spawns 5 units
        // above the player at (2, 5, 3), bound to the door and the player. The static
        // requiredToolIndex records slot 1, and both the player and the door script are switched
        // off.
        player.GetComponent<LHInventory>().inventory = new[] { new LHInventory.Slot { tool = "Rope", count = 1 }, new LHInventory.Slot { tool = "Lockpick", count = 1 } };
        door.Activate();
        LHLock puzzle = Find("Lock(Clone)").GetComponent<LHLock>();
        Assert.Equal(new Vector3(2, 5, 3), puzzle.transform.position);
        Assert.Same(door.transform, puzzle.lockParent);
        Assert.Same(player, puzzle.activator);
        Assert.Equal(1, LHLock.requiredToolIndex);
        Assert.False(player.activeSelf);
        Assert.False(door.enabled);

        // With death set, the wall's fail path shows the failure panel between 2.9 s and 3.1 s.
        Gm.death = true;
        wall.FailActivate();
        Run(2.9f);
        Assert.Null(Find("LevelFailedPanel"));
        Run(0.2f);
        Assert.NotNull(Find("LevelFailedPanel"));
    }

    [Fact]
    public void J23_PickupsAndPropsAnswerThePlayerInRange()
    {
        Level(() =>
        {
            GameObject spot = Make("Spot", new Vector3(20, 0, 0));
            var pickup = Trigger<Pickup>(spot, 2);
            (pickup.Interactbutton, pickup.Activeobject, pickup.Deactiveobject) = (Hidden("PickButton"), new[] { Hidden("Carried") }, new[] { Make("OnGround") });
            Make("Lamp", parent: spot).AddComponent<Light>().enabled = false;
            Find("Lamp").AddComponent<BoxCollider>().isTrigger = true;
            Find("Lamp").AddComponent<streetLight>();
            var phone = spot.AddComponent<PhoneTalk>();
            var phone12 = spot.AddComponent<PhoneTalk12>();
            (phone.player, phone12.player) = (Find("Player"), Find("Player"));
            (phone.interact, phone12.interact) = (Make("Call").AddComponent<Button>(), Make("Call12").AddComponent<Button>());
            // The call buttons and the lamp start disabled, so entering range must enable them.
            phone.interact.enabled = phone12.interact.enabled = false;
            spot.AddComponent<StopMove>().top = Find("Player").GetComponent<vTopDownController>();
        });
        GameObject player = Find("Player");
        player.transform.position = new Vector3(20, 0, 0);
        Run(0.1f);
        Assert.NotNull(Find("PickButton"));
        Assert.True(Get<Light>("Lamp").enabled);
        Assert.True(Get<Button>("Call").enabled && Get<Button>("Call12").enabled);
        // Being in range also locks the player's movement.
        Assert.True(player.GetComponent<vTopDownController>().LockMovement);
        // Active shows the carried object without removing the ground one; Deactive then removes
        // the ground object.
        Get<Pickup>("Spot").Active();
        Assert.NotNull(Find("Carried"));
        Assert.NotNull(Find("OnGround"));
        Get<Pickup>("Spot").Deactive();
        Assert.Null(Find("OnGround"));
        // The two phone scripts set the animator float PickCArton to different values, 1 and 0.1,
        // so each press can be told apart.
        Get<PhoneTalk>("Spot").Press();
        Assert.Equal(1f, player.GetComponent<Animator>().GetFloat("PickCArton"));
        Get<PhoneTalk12>("Spot").Press();
        Assert.Equal(0.1f, player.GetComponent<Animator>().GetFloat("PickCArton"));

        // Leaving range hides the pick button and switches the lamp off again.
        player.transform.position = Vector3.zero;
        Run(0.1f);
        Assert.Null(Find("PickButton"));
        Assert.False(Get<Light>("Lamp").enabled);
    }

    [Fact]
    public void J23_APropBreaksOnTheFifthBatonHitOnly()
    {
        PropHealth prop = null;
        Load(1, () =>
        {
            // The baton tip is a kinematic trigger body two levels below an object named
            // baton_weapon. A stray trigger body is also placed on the crate and must not break
            // it.
            GameObject tip = Make("Tip", parent: Make("Grip", parent: Make("baton_weapon")));
            tip.AddComponent<Rigidbody>().isKinematic = true;
            tip.AddComponent<BoxCollider>().isTrigger = true;
            GameObject crate = Make("Crate", new Vector3(10, 0, 0));
            crate.AddComponent<AudioSource>();
            prop = Trigger<PropHealth>(crate, 1);
            (prop.propHealth, prop.enabledObjects, prop.disabledObjects) = (3, new[] { Hidden("Splinters") }, new[] { Make("Whole") });
            // The radar sprite child is expected to be removed when the prop breaks.
            Make("radarSprite", parent: crate).AddComponent<SpriteRenderer>();
            GameObject stray = Make("Stray", new Vector3(10, 0, 0));
            stray.AddComponent<Rigidbody>().isKinematic = true;
            stray.AddComponent<BoxCollider>().isTrigger = true;
        });
        // Each pass moves the baton onto the crate and back, giving six entries. The splinters
        // must appear from the fifth entry on. Afterwards propHealth reads 1, four clips have
        // played, and the whole model and the radar sprite are gone.
        for (int hit = 1; hit <= 6; hit++)
        {
            Find("baton_weapon").transform.position = new Vector3(10, 0, 0);
            Run(0.04f);
            Assert.Equal(hit >= 5, Find("Splinters") != null);
            Find("baton_weapon").transform.position = Vector3.zero;
            Run(0.04f);
        }
        Assert.Equal(1f, prop.propHealth);
        Assert.Equal(4, prop.GetComponent<AudioSource>().played.Count);
        Assert.Null(Find("Whole"));
        Assert.Null(Find("radarSprite"));
    }

    /// <summary>
    /// Builds a story zone at (20, 0, 0) with three pages of text and a PointUI holding a text and
    /// a Next button. Entry objects pair with the actions list by index: Sign to Enable, Barrier to
    /// Disable, the tweened panel to Disable.
    /// </summary>
    static (GameObject ui, TriggerActionScript zone) StoryZone()
    {
        GameObject point = Make("PointUI");
        Make("PointText", parent: point).AddComponent<Text>();
        Make("Next", parent: point).AddComponent<Button>();
        var zone = Trigger<TriggerActionScript>(Make("Story", new Vector3(20, 0, 0)), 2);
        (zone.PointUI, zone.PointText, zone.gameManager) = (point, new[] { "one", "two", "three" }, Get<GameManager>("GameManager"));
        zone.activatorTags = new List<string> { "Player" };
        GameObject panel = Hidden("StoryPanel");
        panel.AddComponent<EasyTween>();
        zone.triggerEnterActionObjects = new[] { Hidden("Sign"), Make("Barrier"), panel };
        zone.trtriggerEnterActionList = new[] { TriggerActionScript.Action.Enable, TriggerActionScript.Action.Disable, TriggerActionScript.Action.Disable };
        // The exit list reuses Sign, so exit turns off what entry turned on; disableOnTriggerExit
        // also switches the zone itself off.
        zone.triggerExitActionObjects = new[] { zone.triggerEnterActionObjects[0] };
        zone.trtriggerExitActionList = new[] { TriggerActionScript.Action.Disable };
        zone.disableOnTriggerExit = true;
        return (point, zone);
    }

    [Fact]
    public void J24_AStoryZoneActsOnEntryAndExitAndPagesItsText()
    {
        // Entering runs the entry actions and freezes the player controller's time scale to 0.
        Level(() => StoryZone());
        GameObject player = Find("Player");
        player.transform.position = new Vector3(20, 0, 0);
        Run(0.1f);
        Assert.NotNull(Find("Sign"));
        Assert.Null(Find("Barrier"));
        Assert.NotNull(Find("StoryPanel"));
        Assert.Equal(0f, player.GetComponent<vTopDownController>().timeScale);
        var zone = Get<TriggerActionScript>("Story");
        // UI sounds are counted before paging, so the check below can require one sound per page
        // turn.
        int sounds = Get<AudioSource>("UIController").played.Count;
        zone.UpdatePointText();
        Assert.Equal("two", Get<Text>("PointText").text);
        // On the last of the three pages the Next button is removed.
        zone.UpdatePointText();
        Assert.Equal("three", Get<Text>("PointText").text);
        Assert.Null(Find("Next"));
        Assert.Equal(sounds + 2, Get<AudioSource>("UIController").played.Count);

        // Leaving turns Sign off and, through disableOnTriggerExit, the Story zone as well.
        player.transform.position = Vector3.zero;
        Run(0.1f);
        Assert.Null(Find("Sign"));
        Assert.Null(Find("Story"));
    }

    [Fact]
    public void J24_AnOldStoryZoneTypesItsPagesWithSkipAndNext()
    {
        Level(() =>
        {
            // The older zone types its text with AutoType. Its PointUI holds Next, OK and Skip
            // children, whose states show whether typing is in progress.
            GameObject point = Hidden("PointUI");
            point.AddComponent<EasyTween>();
            GameObject text = Make("PointText", parent: point);
            text.AddComponent<Text>();
            text.AddComponent<AutoType>().story = "Hello there";
            Make("Next", parent: point).AddComponent<Button>();
            Make("OK", parent: point).AddComponent<Image>();
            Make("Skip", parent: point).AddComponent<Image>();
            var zone = Trigger<TriggerActionScript_Old>(Make("Story", new Vector3(20, 0, 0)), 2);
            (zone.PointUI, zone.PointText, zone.enableObjects, zone.disableObjects) = (point, new[] { "Hello there", "Second page" }, new[] { point }, new[] { Make("Hud") });
            zone.activatorTags = new List<string> { "Player" };
        });
        GameObject player = Find("Player");
        // The player's time scale starts at 0, to show that entering this zone sets it to 1 and
        // locks movement instead.
        player.GetComponent<vTopDownController>().timeScale = 0;
        player.transform.position = new Vector3(20, 0, 0);
        Run(0.2f);
        Assert.NotNull(Find("PointUI"));
        Assert.Null(Find("Hud"));
        Assert.Equal(1f, player.GetComponent<vTopDownController>().timeScale);
        Assert.True(player.GetComponent<vTopDownController>().LockMovement);
        // At 0.2 s typing is partway: the text starts with Hel but is not complete, Next is not
        // interactable and Skip shows. By 0.7 s the line is complete, Next and OK are on, and Skip
        // is off.
        Assert.StartsWith("Hel", Get<Text>("PointText").text);
        Assert.NotEqual("Hello there", Get<Text>("PointText").text);
        Assert.False(Get<Button>("Next").interactable);
        Assert.True(Get<Image>("Skip").enabled);
        Run(0.5f);
        Assert.Equal("Hello there", Get<Text>("PointText").text);
        Assert.True(Get<Button>("Next").interactable);
        Assert.True(Get<Image>("OK").enabled);
        Assert.False(Get<Image>("Skip").enabled);

        var zone = Get<TriggerActionScript_Old>("Story");
        // On the second of two pages Next is removed. skipbutton then finishes the typing, so the
        // whole second page shows 0.25 s later.
        zone.UpdatePointText();
        Assert.Null(Find("Next"));
        zone.skipbutton();
        Run(0.25f);
        Assert.Equal("Second page", Get<Text>("PointText").text);

        // Leaving hides PointUI and brings the Hud back.
        player.transform.position = Vector3.zero;
        Run(0.1f);
        Assert.Null(Find("PointUI"));
        Assert.NotNull(Find("Hud"));
    }

    [Fact]
    public void J25_CutscenesSwapCamerasAndGiveThePlayerBack()
    {
        Level(() =>
        {
            var ui = Get<UIController>("UIController");
            var scene = Trigger<CutScene>(Make("Alley", new Vector3(20, 0, 0)), 2);
            (scene.uicontroller, scene.cutsceneCam, scene.cutscn, scene.thrdcam, scene.thirdPerson) = (ui, Hidden("CutCam"), Hidden("CutProps"), Make("ThirdCam"), Make("Actor"));
            (scene.Control, scene.minicam, scene.smry, scene.poi, scene.spark) = (Make("Ctl"), Make("MiniCam"), Make("Summary"), Hidden("Poi"), Hidden("Spark"));
            (scene.stopp, scene.stopp2) = (Make("Mover").AddComponent<MoveMe>(), Make("Mover2").AddComponent<MoveMe>());
            scene.poi2 = Hidden("Poi2");
            scene.poi2.AddComponent<EasyTween>();
            var heli = Trigger<CutScenehelicopter>(Make("Roof", new Vector3(40, 0, 0)), 2);
            (heli.uicontroller, heli.cutsceneCam, heli.cutscn, heli.thrdcam, heli.Control) = (ui, Hidden("HeliCam"), Hidden("HeliProps"), Make("ThirdCam2"), Make("Ctl2"));
            GameObject chopper = Make("Helicopter");
            chopper.AddComponent<Animator>();
            chopper.AddComponent<AudioSource>().enabled = false;
            // The helicopter script starts disabled with its audio off. The cutscene is expected
            // to enable it, which then plays Fly and starts the audio.
            heli.helip = chopper.AddComponent<AnimatorObj1one>();
            (heli.helip.start, heli.helip.helipcopter, heli.helip.enabled) = ("Fly", chopper.GetComponent<AudioSource>(), false);
            var manager = Make("Director").AddComponent<CutsceneManager>();
            (manager.gm, manager.uicontroller, manager.cutsceneCam) = (Get<GameManager>("GameManager"), ui, Hidden("DirectorCam"));
            // The director camera and both waypoints share height 10, so the shots differ only in
            // their x and z positions.
            manager.cutsceneCam.transform.position = new Vector3(0, 10, 0);
            manager.currentWaypoints = new[] { Make("Shot1", new Vector3(0, 10, 3)), Make("Shot2", new Vector3(3, 10, 3)) };
            manager.enableObjects = new[] { Hidden("Extras") };
        });
        GameObject player = Find("Player");
        player.transform.position = new Vector3(20, 0, 0);
        // Entering the first zone hides the controls and minimap camera at once. By 3.1 s the cut
        // camera replaces the third-person camera and actor. By 16.1 s the point of interest and
        // spark show and the first mover stops, and by 21.1 s the second point shows.
        Run(0.1f);
        Assert.Null(Find("Ctl"));
        Assert.Null(Find("MiniCam"));
        Run(3);
        Assert.NotNull(Find("CutCam"));
        Assert.Null(Find("ThirdCam"));
        Assert.Null(Find("Actor"));
        Run(13);
        Assert.NotNull(Find("Poi"));
        Assert.NotNull(Find("Spark"));
        Assert.False(Get<MoveMe>("Mover").enabled);
        Run(5);
        Assert.NotNull(Find("Poi2"));

        // The helicopter zone shows its camera and enables the animator script by 2.6 s, starts
        // Fly and the audio by 5.2 s, and completes the level by 8.2 s.
        player.transform.position = new Vector3(40, 0, 0);
        Run(2.6f);
        Assert.NotNull(Find("HeliCam"));
        Assert.True(Get<AnimatorObj1one>("Helicopter").enabled);
        Run(2.6f);
        Assert.True(Get<AudioSource>("Helicopter").isPlaying);
        Assert.True(Get<Animator>("Helicopter").GetCurrentAnimatorStateInfo(0).IsName("Fly"));
        Run(3);
        Assert.NotNull(Find("LevelCompletePanel"));

        // PlayScene(0) swaps the player camera for the director camera within 0.6 s and shows the
        // extras by 2.6 s. By 6.6 s everything is handed back: player camera, in-game UI and
        // player time scale 1.
        Get<CutsceneManager>("Director").PlayScene(0);
        Run(0.6f);
        Assert.NotNull(Find("DirectorCam"));
        Assert.False(Gm.player_Cam.GetComponent<Camera>().enabled);
        Run(2);
        Assert.NotNull(Find("Extras"));
        Run(4);
        Assert.Null(Find("DirectorCam"));
        Assert.True(Gm.player_Cam.GetComponent<Camera>().enabled);
        Assert.NotNull(Find("InGameUI"));
        Assert.Equal(1f, player.GetComponent<vTopDownController>().timeScale);
    }

    [Fact]
    public void J26_TimedPropsPlayAndTheLevelCompletesDirectly()
    {
        Level(() =>
        {
            Make("Gate").AddComponent<Animator>();
            Find("Gate").AddComponent<AnimatorObj>().start = "Open";
            Make("Walker").AddComponent<Animator>();
            Find("Walker").AddComponent<Animatornew>().start = "Walk";
            Make("Driver").AddComponent<Drivecar>().smry = Hidden("Summary");
            Make("Ender").AddComponent<Disable>().game = Get<GameManager>("GameManager");
        });
        // Walk plays by 3.1 s. The summary shows by 9.1 s, but completion only by 10.1 s. The gate
        // reaches Open by 11.1 s, a second after completion.
        Run(3.1f);
        Assert.True(Get<Animator>("Walker").GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Run(6);
        Assert.NotNull(Find("Summary"));
        Assert.Null(Find("LevelCompletePanel"));
        Run(1);
        Assert.NotNull(Find("LevelCompletePanel"));
        Assert.False(Get<Animator>("Gate").GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Run(1);
        Assert.True(Get<Animator>("Gate").GetCurrentAnimatorStateInfo(0).IsName("Open"));
    }

    [Fact]
    public void J26_TriggeredAndSwitchedPropsAct()
    {
        Load(1, () =>
        {
            // A ParadeCar driver starts disabled and is switched on by an Activeenable. A Walker
            // waves when a Waypoint-tagged body reaches it, and a Crossing stops the car when an
            // NPC-tagged body enters.
            GameObject car = Make("ParadeCar");
            car.AddComponent<Animator>();
            var drive = car.AddComponent<Animarorcar>();
            (drive.anim, drive.enabled) = ("Drive", false);
            Make("Starter").AddComponent<Activeenable>().enab = drive;
            GameObject walker = Make("Walker", new Vector3(10, 0, 0));
            walker.AddComponent<Animator>();
            var walk = walker.AddComponent<Animarorcar>();
            walk.anim = "Walk";
            var arrive = Trigger<AnimTrue>(walker, 1);
            (arrive.anim, arrive.walk) = ("Wave", walk);
            GameObject point = Make("Corner", new Vector3(30, 0, 0), "Waypoint");
            point.AddComponent<Rigidbody>().isKinematic = true;
            point.AddComponent<BoxCollider>();
            Trigger<StopWalk>(Make("Crossing", new Vector3(20, 0, 0)), 1).Stop = drive;
            GameObject pedestrian = Make("Pedestrian", new Vector3(40, 0, 0), "NPC");
            pedestrian.AddComponent<Rigidbody>().isKinematic = true;
            pedestrian.AddComponent<BoxCollider>();
            var slider = Make("Slider").AddComponent<MoveMe>();
            (slider.translate, slider.translation, slider.direction) = (true, new Vector3(0, 0, 2), -1);
            var fan = Make("Fan").AddComponent<MoveMe>();
            (fan.rotate, fan.rotation) = (true, new Vector3(0, 90, 0));
            GameObject alarm = Make("Alarm");
            // The alarm's audio source is expected to end up disabled by audioEnable.
            alarm.AddComponent<audioEnable>().alaram = alarm.AddComponent<AudioSource>();
            var on = Make("Switch").AddComponent<ONEnable>();
            on.activate = Make("Lights").AddComponent<ObjON>();
            on.activate.enabled = false;
            (on.activate.Smry, on.activate.POI, on.activate.Smry1, on.activate.Smry2) = (Hidden("LitSign"), Hidden("LitPoi"), Make("DarkSign"), Make("DarkPoi"));
            Panel("Badge").AddComponent<PlayUIAnim>();
        });
        // A local function is in scope for the whole method, so the setup lambda above can call
        // it. It makes an object whose EasyTween starts opened.
        static GameObject Panel(string name) { GameObject p = Make(name); p.AddComponent<EasyTween>().opened = true; return p; }
        Run(1);
        Assert.True(Get<Animator>("ParadeCar").GetCurrentAnimatorStateInfo(0).IsName("Drive"));
        Assert.Equal(new Vector3(0, 0, -2), Find("Slider").transform.position);
        Assert.Equal(90, Find("Fan").transform.eulerAngles.y, 2);
        Assert.False(Get<AudioSource>("Alarm").enabled);
        // Moving the waypoint onto the walker and the pedestrian onto the crossing fires both
        // triggers in one short run. The walker switches to Wave and stops its Walk driver, and
        // the car's driver is disabled.
        Find("Corner").transform.position = new Vector3(10, 0, 0);
        Find("Pedestrian").transform.position = new Vector3(20, 0, 0);
        Run(0.04f);
        Assert.True(Get<Animator>("Walker").GetCurrentAnimatorStateInfo(0).IsName("Wave"));
        Assert.False(Get<Animarorcar>("Walker").enabled);
        Assert.False(Get<Animarorcar>("ParadeCar").enabled);
        Assert.True(Get<Animator>("ParadeCar").GetCurrentAnimatorStateInfo(0).IsName(""));
        // OnEnter enables ObjON, which shows the lit sign and point of interest and hides the dark
        // ones.
        Get<ONEnable>("Switch").OnEnter();
        Assert.True(Get<ObjON>("Lights").enabled);
        Assert.True(Find("LitSign") && Find("LitPoi") && !Find("DarkSign") && !Find("DarkPoi"));
        // PlayAnim on the opened panel hides it.
        Get<PlayUIAnim>("Badge").PlayAnim();
        Assert.Null(Find("Badge"));

        // With time stopped the slider stays put. Adding CarOn is expected to restore time scale
        // 1, so the slider moves again within a second.
        Time.timeScale = 0;
        Vector3 stopped = Find("Slider").transform.position;
        Make("Booster").AddComponent<CarOn>();
        Run(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(stopped, Find("Slider").transform.position);
    }
}
