/*
 * Builds each scene by creating GameObjects through Make, adding components and filling their
 * public fields directly. The helpers stack on each other: Panel adds an EasyTween to Make, Item
 * adds a PlayUIAnim to Panel, and Button and Box each add one component. Menu and Level run inside
 * the engine's scene load, and no Start runs until the first Step after it, so every
 * cross-reference set here is in place when Start reads it. The command loop finds objects through
 * GameObject.Find by the names given here, so renaming one changes which commands reach it.
 */
using System.Collections.Generic;
using EVP;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The two scenes of the start, built with the real scripts and the objects they look up by name
/// and tag: the menu (build index 0) and one level (1). Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One clip instance is shared by every button-sound field in both scenes. It is a plain static
    /// object, not a GameObject, so scene loads do not destroy it.
    /// </summary>
    static readonly AudioClip buttonSound = new AudioClip("button");

    /// <summary>
    /// Sets the active flag last, after parenting. An object made active under an inactive parent
    /// stays out of the hierarchy until that parent is shown, as the hints under Loading are.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // Parenting puts the child at its parent's origin. A caller that wants an offset sets
            // localPosition afterwards, as the gun does with (0, 1.2, 0.3).
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>A panel that EasyTween shows and hides, hidden at first; one placed shown is open.</summary>
    static GameObject Panel(string name, GameObject parent, bool active = false)
    {
        GameObject go = Make(name, parent, active);
        // The open flag follows the placed state, so the first OpenCloseObjectAnimation flips the
        // right way. PausePanel, placed shown, hides on its first call, and a hidden panel shows
        // on its first call.
        go.AddComponent<EasyTween>().opened = active;
        return go;
    }

    /// <summary>A menu item that plays in after its delay.</summary>
    static GameObject Item(string name, GameObject parent, float delay)
    {
        GameObject go = Panel(name, parent);
        go.AddComponent<PlayUIAnim>().delay = delay;
        return go;
    }

    static Button Button(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Button>();

    /// <summary>
    /// Size and center apply only when T is a BoxCollider; any other collider gets just the trigger
    /// flag. Every caller here passes BoxCollider.
    /// </summary>
    static T Box<T>(GameObject go, Vector3 size, Vector3 center, bool trigger = false) where T : Collider
    {
        var c = go.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider box)
        {
            box.size = size;
            box.center = center;
        }
        return c;
    }

    /// <summary>
    /// Builds the hidden loading screen used by both scenes. Its hint text starts on hints[0], and
    /// the icon spins at speed 150.
    /// </summary>
    static GameObject Loading(GameObject parent)
    {
        GameObject loading = Make("Loading", parent, false);
        GameObject hints = Make("hints", loading);
        var hint = hints.AddComponent<hintLoading>();
        hint.hints = new[] { "Stay out of the guards' sight.", "Crouch to slip past a guard's back.", "Cars can be taken at their door." };
        hint.hint_text = Make("HintText", hints);
        hint.hint_text.AddComponent<Text>().text = hint.hints[0];
        hint.isLinear = true;
        Make("LoadingIcon", loading).AddComponent<RotateLoading>().speed = 150;
        return loading;
    }

    public static void Menu()
    {
        GameObject canvas = Make("Canvas");
        // The fade panel is the only panel placed shown and open in the menu, and its PlayUIAnim
        // gets no delay set here.
        GameObject fade = Panel("FadePanel", canvas, true);
        fade.AddComponent<PlayUIAnim>();
        GameObject disclaimer = Make("Disclaimer", canvas);
        disclaimer.AddComponent<Text>().text = "Disclaimer";

        // The main menu starts hidden; the Intro script below receives it as Mainmenu together
        // with the fade and disclaimer objects.
        GameObject menu = Make("MainMenu", canvas, false);
        menu.AddComponent<AudioSource>();
        var mm = menu.AddComponent<MainMenuController>();
        mm.Button_Sound = buttonSound;
        mm.FadePanel = fade;
        mm.MMPanel = Make("MMPanel", menu);
        // Delays of 0, 0.2 and 0.4 s stagger the three items. The third item also receives the
        // Button that becomes ExitBtn.
        mm.MMItems = new[] { Item("PlayButton", mm.MMPanel, 0f), Item("SettingsButton", mm.MMPanel, 0.2f), Item("ExitButton", mm.MMPanel, 0.4f) };
        mm.ExitBtn = mm.MMItems[2].AddComponent<Button>();
        menu.AddComponent<ActivateOnEnable>().EasyTweenStart = Panel("Title", mm.MMPanel).GetComponent<EasyTween>();
        Make("ToolTip", mm.MMPanel).AddComponent<ToolTip>();
        mm.LSPanel = Make("LSPanel", menu, false);
        mm.LSItems = new[] { Item("LevelsTitle", mm.LSPanel, 0f), Item("BackButton", mm.LSPanel, 0.2f) };
        // Three buttons, Level1 to Level3, are all built non-interactable inside the hidden
        // LSPanel, so a tap command can reach them only once LSPanel is shown.
        mm.allLevels = new GameObject[3];
        for (int i = 0; i < mm.allLevels.Length; i++)
        {
            Button level = Button("Level" + (i + 1), mm.LSPanel);
            level.interactable = false;
            mm.allLevels[i] = level.gameObject;
        }
        mm.SettingsPanel = Panel("SettingsPanel", canvas);
        mm.lowQ = Button("LowQ", mm.SettingsPanel);
        mm.highQ = Button("HighQ", mm.SettingsPanel);
        mm.RateUsPanel = Panel("RateUsPanel", canvas);
        GameObject rateUs = Make("RateUs", mm.RateUsPanel);
        rateUs.AddComponent<AudioSource>();
        // This second MainMenuController is switched off, so the engine never calls its Start or
        // Update; only its fields are filled.
        var rate = rateUs.AddComponent<MainMenuController>();
        rate.Button_Sound = buttonSound;
        rate.enabled = false;
        mm.loading = Loading(canvas);

        var intro = Make("Intro", canvas).AddComponent<loading>();
        intro.Mainmenu = menu;
        intro.fadePanel = fade;
        intro.disclaimer = disclaimer;
        intro.LevelSelectionBack = mm.LSPanel;

        // The exit object sits at the root, outside the canvas, and its ExitPanel child starts
        // hidden and closed.
        GameObject exitObject = Make("Exit");
        exitObject.AddComponent<exit>().ExitPanel = Panel("ExitPanel", exitObject);
    }

    /// <summary>A guard as the level holds one, counted by the GameManager when it dies.</summary>
    public static GameObject Guard(string name, Vector3 position, GameManager gm)
    {
        // The Enemy tag is the one listed in the gun's enemyTags and the special zone's targetTags
        // in Level.
        GameObject guard = Make(name, tag: "Enemy");
        guard.transform.position = position;
        guard.AddComponent<Rigidbody>().isKinematic = true;
        guard.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        guard.AddComponent<Animator>();
        // GetHit kills once health reaches zero or less, so with hits of 50 the first leaves 50
        // and the second kills.
        guard.AddComponent<HealthManager>().health = 100;
        guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<AICharacterControl>();
        guard.AddComponent<ThirdPersonCharacter>();
        var enemy = guard.AddComponent<EnemyAI>();
        enemy.gameManager = gm;
        // The blood object is an inactive template that GetHit clones at the guard's position plus
        // a small offset. Being inactive, it runs no scripts itself.
        enemy.bloodParticle = Make(name + "Blood", active: false);
        return guard;
    }

    public static void Level()
    {
        Make("Directional Light").AddComponent<Light>();
        // These two named objects carry no components.
        Make("iTSSpawnerLow No Peds");
        Make("PedestrianSystem");

        // The HUD
        GameObject ui = Make("UIController");
        ui.AddComponent<AudioSource>();
        var uic = ui.AddComponent<UIController>();
        uic.buttonPress = buttonSound;
        GameObject canvas = Make("Canvas");
        // InGameUI holds the controls and both counters. It appears in the car door's lists as
        // hidden on entering and shown on exit.
        uic.InGameUI = Make("InGameUI", canvas);
        uic.controls = Make("Controls", uic.InGameUI);
        uic.cash_text_UI = Make("CashText", uic.InGameUI);
        uic.cash_text_UI.AddComponent<Text>().text = "0$";
        uic.people_text_UI = Make("PeopleText", uic.InGameUI);
        uic.people_text_UI.AddComponent<Text>().text = "0 / 1";
        // The vehicle controls start hidden, and ButtonsUI inside them is hidden again, so showing
        // vehicleControls brings up only SteeringUI.
        uic.vehicleControls = Make("VehicleControls", canvas, false);
        uic.steerUI_Car = Make("SteeringUI", uic.vehicleControls);
        uic.buttonUI_Car = Make("ButtonsUI", uic.vehicleControls, false);
        uic.LevelCompletePanel = Panel("LevelCompletePanel", canvas);
        uic.LevelFailedPanel = Panel("LevelFailedPanel", canvas);
        // The pause panel is placed shown and open, unlike every other panel in this scene.
        uic.PausePanel = Panel("PausePanel", canvas, true);
        uic.levelTitle = Panel("LevelTitle", canvas);
        uic.levelTitle.AddComponent<Text>().text = "Level 1";
        uic.Tutorial_Intro_Panel = Panel("TutorialPanel", canvas);
        uic.LevelEnd_Panel = Panel("LevelEndPanel", canvas);
        uic.FadePanel = Panel("FadePanel", canvas);
        // Both car door buttons start hidden.
        uic.EnterCarDoor_UI = Make("EnterCarDoor", canvas, false);
        uic.EnterCarDoor_UI.AddComponent<CarDoorButton>();
        uic.ExitCarDoor_UI = Make("ExitCarDoor", canvas, false);
        uic.ExitCarDoor_UI.AddComponent<CarDoorButton>();
        uic.loading = Loading(canvas);

        // The player, its cameras, gun and zones
        GameObject player = Make("Player", tag: "Player");
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        // Playing the state at build time makes GetCurrentAnimatorStateInfo report "Free Movement"
        // from the first frame.
        player.AddComponent<Animator>().Play("Free Movement");
        player.AddComponent<vTopDownController>();
        var ps = player.AddComponent<PlayerScript>();
        ps.Attack_Button = Button("AttackButton", uic.controls).gameObject;
        ps.SpecialAttack_Button = Button("SpecialAttackButton", uic.controls).gameObject;
        // The special attack button starts non-interactable. The same Button is also handed to the
        // special zone as Special_button below.
        ps.SpecialAttack_Button.GetComponent<Button>().interactable = false;
        ps.CrouchButton = Button("CrouchButton", uic.controls).gameObject;
        // The fire button and the gun mesh start hidden, while the Gun object itself stays active.
        ps.FireButton = Button("FireButton", uic.controls, false).gameObject;
        ps.GunMesh = Make("GunMesh", player, false);
        GameObject gun = Make("Gun", player);
        gun.transform.localPosition = new Vector3(0, 1.2f, 0.3f);
        gun.AddComponent<AudioSource>();
        ps.player_weapon = gun.AddComponent<PlayerWeaponScript>();
        ps.player_weapon.enemyTags = new List<string> { "Enemy", "NPC", "ATM", "Pedestrian" };
        ps.player_weapon.damage = 50;
        ps.player_weapon.fireSound = new AudioClip("shot");
        ps.player_weapon.muzzleFlash = Make("MuzzleFlash", gun, false);
        ps.player_weapon.fireRaycastOrigin = gun.transform;
        GameObject sight = Make("EnemyInSight", player);
        // The trigger zones use the Ignore Raycast layer, which Unity's default raycasts skip.
        sight.layer = Physics.IgnoreRaycastLayer;
        // The sight box is 16 by 2 by 16, centred 8 ahead of the player. From the player at the
        // origin it covers x -8..8 and z 0..16, which holds the guard placed at (-3, 0, 8).
        Box<BoxCollider>(sight, new Vector3(16, 2, 16), new Vector3(0, 1, 8), true);
        sight.AddComponent<enemyInSight>().playerscript = ps;
        GameObject zone = Make("SpecialAttackZone", player);
        zone.layer = Physics.IgnoreRaycastLayer;
        // The special zone spans z 0..2 and x -1..1 in front of the player, so a target has to
        // stand close for it to count.
        Box<BoxCollider>(zone, new Vector3(2, 2, 2), new Vector3(0, 1, 1), true);
        ps.saz = zone.AddComponent<SpecialAttackZoneScript>();
        ps.saz.targetTags = new List<string> { "Enemy", "NPC" };
        ps.saz.Special_button = ps.SpecialAttack_Button.GetComponent<Button>();
        GameObject playerCam = Make("PlayerCamera");
        // The camera is a root object rather than a child of the player. The minimap camera is its
        // child and follows the player through miniCameraScript.
        playerCam.transform.position = new Vector3(0, 10, -8);
        playerCam.AddComponent<Camera>();
        playerCam.AddComponent<AudioListener>();
        GameObject minimap = Make("MinimapCamera", playerCam);
        minimap.AddComponent<Camera>();
        minimap.AddComponent<miniCameraScript>().MiniMapTarget = player.transform;

        GameObject gmObject = Make("GameManager");
        var gm = gmObject.AddComponent<GameManager>();
        gm.player = player;
        gm.player_Cam = playerCam;
        gm.minimapCam = minimap;
        gm.uicontroller = uic;
        // The count of 1 matches the single guard built below. That guard is made after the
        // GameManager so it can carry the reference it reports deaths to.
        gm.levelEnemies = 1;
        gm.allKilledComplete = true;
        gm.shadow = true;
        gm.lightening = true;

        // One guard on a two-waypoint patrol, with its front vision
        GameObject guard = Guard("Guard", new Vector3(-3, 0, 8), gm);
        // On death GetHit disables this patrol along with AICharacterControl, the NavMeshAgent and
        // the collider.
        var patrol = guard.AddComponent<RunCirclesNavMesh>();
        patrol.nma = guard.GetComponent<NavMeshAgent>();
        patrol.aicc = guard.GetComponent<AICharacterControl>();
        patrol.speed = 1f;
        // The waypoints sit 6 apart on z 8, and the guard starts on the first one.
        patrol.waypoint = new[] { Make("Waypoint1", tag: "Waypoint"), Make("Waypoint2", tag: "Waypoint") };
        patrol.waypoint[0].transform.position = new Vector3(-3, 0, 8);
        patrol.waypoint[1].transform.position = new Vector3(3, 0, 8);
        GameObject vision = Make("EnemyVisionFront", guard);
        vision.layer = Physics.IgnoreRaycastLayer;
        // The guard's vision box is centred at world (-3, 1, 12) and spans x -5..-1 and z 9..15 as
        // placed. The player at the origin starts outside it.
        Box<BoxCollider>(vision, new Vector3(4, 2, 6), new Vector3(0, 1, 4), true);
        var detect = vision.AddComponent<PlayerDetected>();
        detect.parentEnemyObject = guard;
        detect.visionType = PlayerDetected.VisionType.FrontVision;
        // The caught message hangs under the HUD canvas, hidden, not under the guard.
        detect.caughtText = Make("CaughtText", canvas, false);
        detect.caughtText.AddComponent<Text>().text = "You were caught !";

        // A cash pickup behind the player
        GameObject cash = Make("Cash");
        cash.transform.position = new Vector3(0, 0, -5);
        // The centre is raised by 0.5, so the unit box spans y 0..1 at (0, 0, -5), behind the
        // player.
        Box<BoxCollider>(cash, Vector3.one, new Vector3(0, 0.5f, 0), true);
        // Unlike the other clips, this one has a length of 1 s; AudioSource.PlayClipAtPoint
        // destroys its object after the clip's length.
        cash.AddComponent<AudioSource>().clip = new AudioClip("coin", 1f);
        cash.AddComponent<MoneyScript>().amount = 100;

        // The player's car, with EnterCar on its door trigger
        GameObject carCam = Make("CarCamera", active: false);
        carCam.AddComponent<Camera>();
        carCam.AddComponent<AudioListener>();
        carCam.AddComponent<VehicleCameraController>();
        gm.car_Cam = carCam;
        GameObject car = Make("Car", tag: "PlayerCar");
        car.transform.position = new Vector3(-8, 0, -8);
        car.AddComponent<Rigidbody>().isKinematic = true;
        // This solid box is not a trigger and spans 2 by 1.5 by 4 around the car at (-8, 0, -8).
        Box<BoxCollider>(car, new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0));
        car.AddComponent<NavMeshObstacle>();
        // The VehicleController starts disabled, so it gets no Start or Update while the car is
        // parked.
        car.AddComponent<VehicleController>().enabled = false;
        GameObject door = Make("CarDoor", car);
        door.layer = Physics.IgnoreRaycastLayer;
        // The door trigger sits beside the car's left side. Its world extent is x -11..-9, y 0..2
        // and z -9..-7, so "move Player -10 0 -8" puts the player inside it.
        Box<BoxCollider>(door, new Vector3(2, 2, 2), new Vector3(-2, 1, 0), true);
        var enter = door.AddComponent<EnterCar>();
        enter.carControllers = new[] { carCam };
        // The enter and exit lists mirror each other. ExitCarDoor_UI and vehicleControls are shown
        // on entering and hidden on exit, while InGameUI is hidden on entering and shown on exit.
        enter.enabledObjects_Enter = new[] { uic.ExitCarDoor_UI, uic.vehicleControls };
        enter.disabledObjects_Enter = new[] { uic.InGameUI, uic.EnterCarDoor_UI };
        enter.enabledObjects_Exit = new[] { uic.InGameUI };
        enter.disabledObjects_Exit = new[] { uic.ExitCarDoor_UI, uic.vehicleControls };
    }
}
