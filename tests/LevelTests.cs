/*
 * Exercises a level scene through its UI controller and game manager. Each test loads or prepares
 * a level, drives it by calling controller methods or advancing simulated time with Run, and then
 * checks which named objects are active, the global time scale, the player controller's own time
 * scale and the saved LevelsUnlocked preference. Some state is static and outlives a scene load,
 * such as the steering flag and the menu's selectionshow flag, so a test sets it before loading
 * when the result depends on it. Timing checks use windows: a state must not have changed at one
 * point and must have changed by a slightly later one.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so the lookup by name runs again on every access instead of being cached
    /// once.
    /// </summary>
    UIController Ui => Get<UIController>("UIController");

    [Fact]
    public void J7_LevelStartsPausedWithTitleThenTutorialAndThunder()
    {
        // The static steering flag is cleared first, so the later assertion proves that loading
        // the level sets it back to true.
        UIController.isSteering = false;
        Load(1, Scenes.Level);
        Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UIController.isSteering);
        Assert.NotNull(Find("LevelTitle"));
        // At 5.05 s the title is gone but the ambient light is still white; 0.1 s later the
        // thunder has turned it grey.
        Run(5.05f);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        Assert.Null(Find("LevelTitle"));
        Run(0.1f);
        Assert.Equal(Color.grey, RenderSettings.ambientLight);
        Assert.Null(Find("TutorialPanel"));
        // The tutorial panel appears only after about five more seconds, and time stays frozen
        // while it shows.
        Run(5);
        Assert.NotNull(Find("TutorialPanel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J8_PauseStopsTimeAndThePlayerAndResumeStartsThem()
    {
        Level();
        var player = Get<vTopDownController>("Player");
        GameObject carCam = Gm.car_Cam;
        // The car camera is forced active so the test can see its audio listener turned off by
        // pause and back on by resume.
        carCam.SetActive(true);
        Ui.PauseGame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, player.timeScale);
        Assert.Null(Find("Controls"));
        Assert.NotNull(Find("PausePanel"));
        Assert.False(carCam.GetComponent<AudioListener>().enabled);
        Ui.ResumeGame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, player.timeScale);
        Assert.NotNull(Find("Controls"));
        Assert.Null(Find("PausePanel"));
        Assert.True(carCam.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void J9_CashPickupAddsToTheCashText()
    {
        Level();
        // The coin clip is read before the pickup, so it can still be compared after the Cash
        // object has been removed.
        AudioClip coin = Get<AudioSource>("Cash").clip;
        // Moving the player onto the pickup at (0, 0, -5) fires it within 0.1 s. The text then
        // reads 100$, the pickup is gone and some audio source is playing the coin clip.
        Find("Player").transform.position = new Vector3(0, 0, -5);
        Run(0.1f);
        Assert.Equal("100$", Get<Text>("CashText").text);
        Assert.Null(Find("Cash"));
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip == coin);
    }

    [Fact]
    public void J10_ShootingTheLastGuardCompletesTheLevelAndUnlocksTheNext()
    {
        Level();
        var player = Get<PlayerScript>("Player");
        // Firing starts the weapon and WeaponFire is then called twice. The people counter must
        // read 1 / 1 at once, while the completion panel waits about a second.
        player.Firing();
        Run(0.1f);
        player.WeaponFire();
        player.WeaponFire();
        Assert.Equal("1 / 1", Get<Text>("PeopleText").text);
        Assert.Null(Find("LevelCompletePanel"));
        Run(1.1f);
        Assert.NotNull(Find("LevelCompletePanel"));
        Assert.Null(Find("InGameUI"));
        // Finishing scene 1 raises LevelsUnlocked to 2, hides the in-game UI and freezes the
        // player controller.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(0f, player.vtdc.timeScale);
    }

    [Fact]
    public void J10_UnlockingOnlyGoesUpAndStopsAtSceneTenAndInACarTheGamePauses()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        Level();
        // With 5 already stored, completing scene 1 must leave the value at 5 instead of lowering
        // it.
        Ui.LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
        PlayerPrefs.SetInt("LevelsUnlocked", 1);
        // Scene 10 is the last level, so completing it leaves LevelsUnlocked at 1.
        Load(10, Scenes.Level);
        Step();
        Ui.ResumeGame();
        // The player object is inactive here, the case in which direct completion is expected to
        // set global time to zero as well.
        Gm.player.SetActive(false);
        Gm.LevelComplete_Direct(0);
        Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.NotNull(Find("LevelCompletePanel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J11_KillingAProtectedPedestrianFailsTheLevelOnce()
    {
        NPCScript npc = null;
        // The NPC is created inside the level setup callback, so the captured local is assigned
        // there before the body uses it.
        Level(() => npc = Npc("Victim", new Vector3(5, 0, 0)));
        Gm.death = true;
        npc.levelFailIfKilled = true;
        // A 50-damage hit must not fail the level. Two lethal hits must fail it exactly once, with
        // the panel appearing between 0.9 s and 1.1 s and staying afterwards.
        npc.GetHit(50, false);
        Run(1.1f);
        Assert.Null(Find("LevelFailedPanel"));
        npc.GetHit(1000, false);
        npc.GetHit(1000, false);
        Run(0.9f);
        Assert.Null(Find("LevelFailedPanel"));
        Run(0.2f);
        Assert.NotNull(Find("LevelFailedPanel"));
        Run(1);
        Assert.NotNull(Find("LevelFailedPanel"));
        Assert.Null(Find("InGameUI"));
        Assert.Equal(0f, Get<vTopDownController>("Player").timeScale);
    }

    [Fact]
    public void J11_TheEndFlagFailsOnceAndAnEmptyPlayerSlotStopsTime()
    {
        Level();
        // With end set and the manager's player slot empty, the failure coroutine must still show
        // the panel, reset end to false and freeze the player controller.
        Gm.end = true;
        Gm.player = null;
        Gm.StartCoroutine("LevelFailed", 0f);
        Step();
        Assert.NotNull(Find("LevelFailedPanel"));
        Assert.False(Gm.end);
        Assert.Equal(0f, Get<vTopDownController>("Player").timeScale);
        // A second run, with end already false, leaves the panel showing.
        Gm.StartCoroutine("LevelFailed", 0f);
        Step();
        Assert.NotNull(Find("LevelFailedPanel"));

        // With death set, a further run is expected to stop global time and hide the vehicle
        // controls.
        Gm.death = true;
        Gm.StartCoroutine("LevelFailed", 0f);
        Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("VehicleControls"));
    }

    [Fact]
    public void J12_NextLevelLoadsTheMenuAtLevelSelection()
    {
        // Scene 0 is registered as the menu so the level has a scene to return to.
        UnityHost.RegisterScene(0, Scenes.Menu);
        Load(1, Scenes.Level);
        Step();
        // The loading screen shows within 1.1 s and the static selectionshow flag is set. The menu
        // therefore opens straight at the level-selection panel once it has loaded.
        Ui.LoadNextLevel();
        Run(1.1f);
        Assert.NotNull(Find("Loading"));
        Assert.True(MainMenuController.selectionshow);
        Run(10);
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Find("LSPanel"));
    }

    [Fact]
    public void J12_TheLastLevelFinishesTheGameAndRestartAndMenuReload()
    {
        UnityHost.RegisterScene(0, Scenes.Menu);
        Load(10, Scenes.Level);
        Step();
        // From the last level the game stays in scene 10 past 8.5 s, then returns to the menu by
        // 9.1 s with selectionshow left false.
        Ui.LoadNextLevel();
        Run(8.5f);
        Assert.Equal(10, Application.loadedLevel);
        Run(0.6f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(MainMenuController.selectionshow);

        Level();
        GameObject before = Find("GameManager");
        Ui.Restart();
        Step();
        Assert.Equal(1, Application.loadedLevel);
        // Unity's overloaded == is used instead of Assert.Null, because a destroyed object equals
        // null only through that operator.
        Assert.True(before == null);
        Assert.NotNull(Find("GameManager"));
        // selectionshow is set to true first, so the check below proves that GoToMainMenu clears
        // it, here from a paused game.
        MainMenuController.selectionshow = true;
        Ui.PauseGame();
        Ui.GoToMainMenu();
        Step();
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(MainMenuController.selectionshow);
        Run(15);
        Assert.NotNull(Find("MMPanel"));
    }

    [Fact]
    public void J13_DriveInputSwitchesBetweenWheelAndButtons()
    {
        Level();
        // The vehicle controls are switched on by hand. Each ChangeDriveInput call then toggles
        // between the wheel and the buttons, starting from steering.
        Find("Canvas").transform.Find("VehicleControls").gameObject.SetActive(true);
        Ui.ChangeDriveInput();
        Assert.False(UIController.isSteering);
        Assert.Null(Find("SteeringUI"));
        Assert.NotNull(Find("ButtonsUI"));
        Ui.ChangeDriveInput();
        Assert.True(UIController.isSteering);
        Assert.NotNull(Find("SteeringUI"));
        Assert.Null(Find("ButtonsUI"));
    }
}
