/*
 * Drives the main menu scene. It covers the intro sequence, level selection, the settings and
 * rating panels, graphics quality, outside links, the loading screen with its cycling hints, and
 * the escape-to-exit prompt. Menu state is read through the MainMenu controller and the static
 * flags selectionshow and ShowRateUs. Side effects are checked through the host log, the clips
 * each audio source records as played, saved preferences and which named objects can be found.
 * ShowMenu runs 15 s of the intro so that most tests start from a fully shown main menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    MainMenuController Menu => Get<MainMenuController>("MainMenu");

    /// <summary>
    /// Fifteen seconds is past the whole intro: the first test shows the disclaimer, the intro and
    /// the fade all finished by about 14.6 s.
    /// </summary>
    void ShowMenu()
    {
        Load(0, Scenes.Menu);
        Run(15);
    }

    [Fact]
    public void J1_IntroLeadsToTheMenuWithUnlockedLevelsAndQuality()
    {
        // Two unlocked levels leave the first two of the three level buttons interactable.
        // Graphics 0 makes low quality the current choice, so its button is disabled and the
        // high-quality one enabled.
        PlayerPrefs.SetInt("LevelsUnlocked", 2);
        PlayerPrefs.SetInt("Graphics", 0);
        Load(0, Scenes.Menu);
        // At 8.5 s the disclaimer is gone but the menu is not shown yet. It is shown by 14.1 s,
        // and the fade panel has cleared 0.5 s later.
        Run(8.5f);
        Assert.Null(Find("Disclaimer"));
        Assert.Null(Find("MainMenu"));
        Run(5.6f);
        Assert.NotNull(Find("MainMenu"));
        Assert.Null(Find("Intro"));
        Run(0.5f);
        Assert.Null(Find("FadePanel"));
        Assert.All(new[] { "PlayButton", "SettingsButton", "ExitButton", "Title" }, item => Assert.NotNull(Find(item)));
        Assert.Null(Find("ToolTip"));
        Assert.Equal(new[] { true, true, false }, Menu.allLevels.Select(l => l.GetComponent<Button>().interactable));
        Assert.False(Menu.lowQ.interactable);
        Assert.True(Menu.highQ.interactable);
    }

    [Fact]
    public void J1_ComingBackFromALevelOpensLevelSelectionAtOnce()
    {
        // The static flag set when leaving a level skips the disclaimer, intro and fade, showing
        // level selection on the first step.
        MainMenuController.selectionshow = true;
        Load(0, Scenes.Menu);
        Step();
        Assert.NotNull(Find("LSPanel"));
        Assert.Null(Find("FadePanel"));
        Assert.Null(Find("Disclaimer"));
        Assert.Null(Find("Intro"));
    }

    [Fact]
    public void J2_PlayGoesToLevelSelectAndBackGoesToTheMainMenu()
    {
        ShowMenu();
        // PlayButton plays the button sound, logs an ad call and starts a fade. The loading screen
        // replaces the buttons by 1.5 s, and level selection with its back button shows by 6.5 s.
        Menu.PlayButton();
        Assert.Contains(Menu.Button_Sound, Menu.GetComponent<AudioSource>().played);
        Assert.Contains("Ad: Chartboost (none shown)", UnityHost.Log);
        Assert.NotNull(Find("FadePanel"));
        Run(1.5f);
        Assert.NotNull(Find("Loading"));
        Assert.Null(Find("PlayButton"));
        Run(5);
        Assert.Null(Find("Loading"));
        Assert.Null(Find("MMPanel"));
        Assert.NotNull(Find("LSPanel"));
        Assert.NotNull(Find("BackButton"));

        // BackToMM returns to the main buttons within 1.5 s and leaves no fade panel behind.
        Menu.BackToMM();
        Run(1.5f);
        Assert.Null(Find("LSPanel"));
        Assert.NotNull(Find("PlayButton"));
        Assert.Null(Find("FadePanel"));
    }

    [Fact]
    public void J2_SettingsAndRateUsPanelsOpenAndClose()
    {
        ShowMenu();
        // Settings toggles its panel on each call.
        Menu.Settings();
        Assert.NotNull(Find("SettingsPanel"));
        Menu.Settings();
        Assert.Null(Find("SettingsPanel"));
        Menu.CallRateUsPanel();
        Assert.NotNull(Find("RateUsPanel"));
    }

    [Fact]
    public void J3_QualityButtonsSaveGraphicsAndTheLevelAppliesIt()
    {
        ShowMenu();
        // Each quality button saves Graphics (1 for high, 0 for low), disables itself and enables
        // the other.
        Menu.HighQ();
        Assert.Equal(1, PlayerPrefs.GetInt("Graphics"));
        Assert.True(Menu.lowQ.interactable);
        Assert.False(Menu.highQ.interactable);
        Menu.LowQ();
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics"));
        Assert.False(Menu.lowQ.interactable);
        Assert.True(Menu.highQ.interactable);

        Load(1, Scenes.Level);
        // Traffic and pedestrians are looked up before the first step, because with low quality
        // that step deactivates them.
        GameObject traffic = Find("iTSSpawnerLow No Peds"), pedestrians = Find("PedestrianSystem");
        Step();
        Assert.Equal(LightShadows.None, Get<Light>("Directional Light").shadows);
        Assert.False(traffic.activeSelf);
        Assert.False(pedestrians.activeSelf);
    }

    [Fact]
    public void J3_HighQualityTurnsShadowsOnWhereTheLevelHasNoShadowFlag()
    {
        PlayerPrefs.SetInt("Graphics", 1);
        Load(1, Scenes.Level);
        // Shadows are forced off before the first step, so the soft shadows checked below must
        // come from the high-quality setting; pedestrians stay active.
        Gm.shadow = false;
        Get<Light>("Directional Light").shadows = LightShadows.None;
        Step();
        Assert.Equal(LightShadows.Soft, Get<Light>("Directional Light").shadows);
        Assert.NotNull(Find("PedestrianSystem"));
    }

    [Fact]
    public void J4_LinksOpenTheirAddressesAndRateUsStopsThePrompt()
    {
        ShowMenu();
        // The four link calls play four button sounds but log only three URL openings.
        Menu.More();
        Menu.Likes();
        Menu.Rate();
        Menu.VegasMafia();
        Assert.Equal(4, Menu.GetComponent<AudioSource>().played.Count);
        Assert.Equal(3, UnityHost.Log.Count(l => l.StartsWith("OpenURL http")));
        Assert.True(MainMenuController.ShowRateUs);
        // ShowRateUs stays true until More is called on the RateUs panel's own controller.
        Menu.CallRateUsPanel();
        Get<MainMenuController>("RateUs").More();
        Assert.False(MainMenuController.ShowRateUs);
    }

    [Fact]
    public void J5_LoadLevelShowsLoadingWithHintsThenLoadsTheScene()
    {
        // Scene 1 must be registered as a level so LoadLevel has something to load.
        UnityHost.RegisterScene(1, Scenes.Level);
        ShowMenu();
        // The hint text is filled and the loading icon keeps turning between 1.5 s and 2.5 s. By
        // 4.1 s level 1 is loaded and the menu is gone.
        Menu.LoadLevel(1);
        Assert.Contains("Ad: Unity Ads (none shown)", UnityHost.Log);
        Run(1.5f);
        Assert.NotEmpty(Get<Text>("HintText").text);
        float angle = Find("LoadingIcon").transform.localEulerAngles.z;
        Run(1);
        Assert.NotEqual(angle, Find("LoadingIcon").transform.localEulerAngles.z);
        Run(1.6f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find("GameManager"));
        Assert.Null(Find("MainMenu"));
    }

    [Fact]
    public void J5_LinearHintsCycleAndWrapAround()
    {
        Load(0, Scenes.Menu);
        // The loading screen is enabled by hand so the hint coroutine can run without a scene
        // load.
        Find("Canvas").transform.Find("Loading").gameObject.SetActive(true);
        var hints = Get<hintLoading>("hints");
        var text = Get<Text>("HintText");
        hints.StartCoroutine("ShowHints");
        // Hints change about every three seconds: index 1 at 3.1 s and index 2 at 6.1 s. By 12.1 s
        // the sequence has wrapped back to index 0.
        Run(3.1f);
        Assert.Equal(hints.hints[1], text.text);
        Run(3);
        Assert.Equal(hints.hints[2], text.text);
        Run(6);
        Assert.Equal(hints.hints[0], text.text);
    }

    [Fact]
    public void J6_EscapeOpensTheExitPromptWhichStopsTimeUntilClosed()
    {
        UnityHost.RegisterScene(1, Scenes.Level);
        ShowMenu();
        var prompt = Object.FindObjectOfType<exit>();
        // Escape opens the exit panel and freezes time; exitclose restores a time scale of 1.
        UnityHost.PressKey(KeyCode.Escape);
        Step();
        Assert.NotNull(Find("ExitPanel"));
        Assert.Equal(0f, Time.timeScale);
        prompt.exitclose();
        Assert.Null(Find("ExitPanel"));
        Assert.Equal(1f, Time.timeScale);

        // Through the home button, the exit button stays disabled until about half a second after
        // the prompt closes.
        Menu.YouWantToExitHomeButton();
        Assert.NotNull(Find("ExitPanel"));
        Assert.False(Menu.ExitBtn.interactable);
        prompt.exitclose();
        Run(0.6f);
        Assert.True(Menu.ExitBtn.interactable);

        // In a level, escape freezes the player controller. After going back to the menu, the same
        // prompt must still be the only one.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Run(0.1f);
        UnityHost.PressKey(KeyCode.Escape);
        Step();
        Assert.Equal(0f, Find("Player").GetComponent<Invector.CharacterController.vTopDownController>().timeScale);
        prompt.exitclose();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Run(0.1f);
        Assert.Same(prompt, Assert.Single(Object.FindObjectsOfType<exit>()));

        // Quit is expected to raise the host's quit request.
        prompt.Quit();
        Assert.True(UnityHost.QuitRequested);
    }
}
