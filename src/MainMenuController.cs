/*
 * Drives the main menu and the level-select screen. Start reads the unlocked-level count and the
 * graphics setting, sets the quality buttons, plays the intro unless selectionshow is set, and
 * enables the unlocked level buttons. Button handlers play a click sound and start coroutines that
 * stagger item animations, toggle the fade panel, swap panels, and finally load a scene by build
 * index. Ad calls go through the AdsManager singleton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenuController : MonoBehaviour
{
 
    /// <summary>
    /// Counts how many level buttons, starting from the first, become interactable; defaults to 1.
    /// </summary>
    public int LevelsUnlocked;
    public AudioClip Button_Sound;
    public GameObject[] MMItems;
    public GameObject MMPanel;
    public GameObject[] LSItems;
    public GameObject LSPanel;
    public GameObject FadePanel;
    public GameObject[] allLevels;
    public GameObject loading;
    public GameObject NG_Splash;
    public GameObject SettingsPanel;
    public Button lowQ,highQ;
    public int graphicsQuality;
    public GameObject RateUsPanel;
    /// <summary>
    /// Static fields keep their values across scene loads for the session; More clears ShowRateUs
    /// only when this object is named "RateUs".
    /// </summary>
    public static bool ShowRateUs = true;
    public static bool selectionshow;
    public Button ExitBtn;
   void OnEnable()
    { 
    
    }
    void Start()
    {
        

        Screen.SetResolution(1024, 576, true);

        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);

        // HighQ and LowQ save the same value back and make the current choice's button
        // non-interactable; any other saved value leaves both buttons as set in the editor.
        if (graphicsQuality == 1)
        {
            HighQ();
        }
        else if (graphicsQuality == 0)
        {

            LowQ();
        }

        // When the static selectionshow is true, the intro animation and the opening fade are
        // skipped.
        if (!selectionshow)
        {
            MainCall();
            FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }


       

        // E.g. LevelsUnlocked 3 enables allLevels[0] to [2]; the other buttons keep their editor
        // state.
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            allLevels[i].GetComponent<Button>().interactable = true;
        }

    }

    public void CallRateUsPanel()
    {
        RateUsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }
    public void MainCall()
    {
        for (int i = 0; i < MMItems.Length;i++)
        {

            // Invoke calls PlayAnim by name after each item's own delay, staggering the
            // animations.
            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);

        }
    }

    public void PlayButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("MMToLS");

        AdsManager.instance.ShowChartboost();
        AdsManager.instance.ShowAdmobBanner();
    }

    public void More()
    {

        // name is this menu object's name, not the button that was pressed.
        if(name == "RateUs")
        {
            ShowRateUs = false;
        }
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void Likes()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://studio.example/privacy.html");
    }

    public void Rate()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void VegasMafia()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
    }

    /// <summary>
    /// Timeline: items animate, the fade toggles, 1 s, the fade toggles back and loading shows, 4
    /// s, fade, 1 s, the panels swap, the level-select items animate in, and a final fade toggle
    /// reveals them, about 6 s in all.
    /// </summary>
    public IEnumerator MMToLS()
    {
        for (int i = 0; i < MMItems.Length; i++)
        {

            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);

        }


        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
       loading.SetActive(true);

        StartCoroutine("consolicallLoadLevel1");
        yield return new WaitForSeconds(4);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        loading.SetActive(false);
        LSPanel.SetActive(true);
        MMPanel.SetActive(false);

        for (int i = 0; i < LSItems.Length; i++)
        {

            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);

        }

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        

    }

    public void BackToMM()
    {
        GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        StartCoroutine("LSToMM");

    }

    /// <summary>
    /// Same pattern in reverse, with a single 1 s wait while the screen is covered.
    /// </summary>
    public IEnumerator LSToMM()
    {
        for (int i = 0; i < LSItems.Length; i++)
        {

            LSItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", LSItems[i].GetComponent<PlayUIAnim>().delay);

        }

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        LSPanel.SetActive(false);
        MMPanel.SetActive(true);
     

        for (int i = 0; i < MMItems.Length; i++)
        {

            MMItems[i].GetComponent<PlayUIAnim>().Invoke("PlayAnim", MMItems[i].GetComponent<PlayUIAnim>().delay);

        }

        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void LoadLevel(int levelno)
    {
        StartCoroutine("LoadingLevel", levelno);
        AdsManager.instance.ShowUnityAd();
        AdsManager.instance.HideAdmobBanner();
    }

    /// <summary>
    /// The fade toggles twice 1 s apart, the hints coroutine starts on the loading object's direct
    /// child "hints", and after 3 more seconds the scene with build index levelno loads.
    /// </summary>
    public IEnumerator LoadingLevel(int levelno)
    {
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        loading.SetActive(true);
        loading.transform.FindChild("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");

        StartCoroutine("consolicallLoadLevel2");
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(levelno);
    }

    public IEnumerator consolicallLoadLevel2()
    {

        yield return new WaitForSeconds(0.5f);
    }

    public IEnumerator consolicallLoadLevel1()
    {
      
        yield return new WaitForSeconds(0);
    }

    public void Settings()
    {
        SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Saves the choice right away, so the next GameManager.Start reads it.
    /// </summary>
    public void LowQ()
    {
        PlayerPrefs.SetInt("Graphics", 0);
        lowQ.interactable = false;
        highQ.interactable = true;

    }

    public void HighQ()
    {
        PlayerPrefs.SetInt("Graphics", 1);
        lowQ.interactable = true;
        highQ.interactable = false;
    }


    public void YouWantToExitHomeButton()
    {
        // The exit button stays non-interactable for 0.5 s, which blocks repeated presses until
        // EnableExitButton runs through Invoke.
        FindObjectOfType<exit>().Exit();
        ExitBtn.interactable = false;
        Invoke("EnableExitButton", 0.5f);
        

    }
    void EnableExitButton()
    {
        ExitBtn.interactable = true;
    }
   
    
}
