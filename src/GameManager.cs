/*
 * Holds the scene references and level counters that other components read and update. Start frees
 * unused assets, fixes the resolution, may start a looping thunder flash, and applies the saved
 * graphics setting to shadows, traffic and pedestrians. AddCash and EnemyKilled update the
 * counters and UI text, then call CheckObjectives, which starts LevelComplete once every enemy is
 * down and allKilledComplete is set. LevelComplete and LevelFailed freeze play after a delay: on
 * foot through the character motor's timeScale, otherwise through the global Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

    public GameObject minimapCam;
    public GameObject player;
    public GameObject player_Cam;
    public GameObject currentCar;
    public GameObject car_Cam;
    public GameObject[] carControllers;
    public UIController uicontroller;

    /// <summary>
    /// Counted up by EnemyKilled and compared with levelEnemies by exact equality.
    /// </summary>
    public int enemiesDefeated;
	public int levelEnemies;
	public float cashRequired;
	public float cashEarned;
    /// <summary>
    /// Unless this is true, CheckObjectives never completes the level.
    /// </summary>
    public bool allKilledComplete;

    public GameObject directional_Light;
    public GameObject Traffic;
    public GameObject Pedistrian;

    public int graphicsQuality;



    public bool lightening;
    public bool end;
    public bool death;
    public bool shadow;

    void Start()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Fixed 1024x576 fullscreen, a 16:9 size, whatever the device resolution.
        Screen.SetResolution(1024, 576, true);

        if (lightening == true)
        {
            StartCoroutine("Thunder");
       
        }

        directional_Light = GameObject.Find("Directional Light");
        // Each lookup uses an exact scene name; a missing object leaves the field null, and the
        // checks below skip it.
        Traffic = GameObject.Find("iTSSpawnerLow No Peds");
        Pedistrian = GameObject.Find("PedestrianSystem");
     

        // Defaults to 1 when nothing is saved; the main menu writes 0 or 1 under the same key.
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);

        // With shadow true, only quality 0 changes anything; with shadow false, only quality 1
        // does. Example: shadow true and Graphics 1 leaves the scene as authored.
        if (shadow == true)
        {
            if (graphicsQuality == 0)
            {
                if (directional_Light != null)
                {
                    directional_Light.GetComponent<Light>().shadows = LightShadows.None;
                }

                if (Traffic != null)
                {
                    Traffic.SetActive(false);
                }

                if (Pedistrian != null)
                {
                    Pedistrian.SetActive(false);
                }
            }
        }
        else
        {
            if (graphicsQuality == 1)
            {
                if (directional_Light != null)
                {
                    directional_Light.GetComponent<Light>().shadows = LightShadows.Soft;
                }

                if (Traffic != null)
                {
                    Traffic.SetActive(true);
                }

                if (Pedistrian != null)
                {
                    Pedistrian.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// After 5 real seconds the ambient light goes white, grey, white, grey at 0.1 s steps, then
    /// the coroutine starts itself again, so a flash repeats about every 5.3 s. Realtime waits keep
    /// it running while timeScale is 0.
    /// </summary>
    IEnumerator Thunder()
    {
        yield return new WaitForSecondsRealtime(5);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;
        StartCoroutine("Thunder");
    }

    public void AddCash(float amount)
	{

		cashEarned += amount;
        // The label shows the running total, e.g. 150 becomes "150$".
        uicontroller.cash_text_UI.GetComponent<UnityEngine.UI.Text>().text = cashEarned + "$";

		// Fires only on exact equality, e.g. required 300 after pickups of 100 and 200.
		// CheckObjectives itself looks only at the enemy count.
		if (cashRequired == cashEarned) {

			CheckObjectives ();
		
		}

    
	}

	public void EnemyKilled()
	{


        enemiesDefeated++;
        // Shows progress such as "3 / 10".
        uicontroller.people_text_UI.GetComponent<UnityEngine.UI.Text>().text = enemiesDefeated + " / " + levelEnemies;
        CheckObjectives ();
     
	}

	public void CheckObjectives()
	{

		if (allKilledComplete == true) {

			if (enemiesDefeated == levelEnemies) {


				StartCoroutine ("LevelComplete", 1);

			} 

		}
	
    }

	public IEnumerator LevelComplete(int delay)
	{
 
        // WaitForSeconds uses scaled time, so this delay does not finish while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(delay);

        // On foot only the character motor is frozen; in a car, where the player object is
        // inactive, the whole game is paused with timeScale 0.
        if (player && player.activeInHierarchy)
        {
            Debug.Log("player");
            player.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
            uicontroller.LevelComplete();
        }
        else
        {
            Time.timeScale = 0;
            uicontroller.LevelComplete();
        }
  
        


    }

	public IEnumerator LevelFailed(float delay)
	{
		yield return new WaitForSeconds(delay);

		// The two branches are checked in turn; when both flags are set, the death branch clears
		// end first, so LevelFailed is shown only once.
		if (death) {
            end = false;
            if (player && player.activeInHierarchy)
            {
                player.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
            }
            else
            {
                Time.timeScale = 0;
                uicontroller.vehicleControls.SetActive(false);
            }
            uicontroller.LevelFailed();
		}

        if (end) {
            end = false ;
            // This branch finds the player by tag rather than through the player field.
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
            }
            else
            {
                Time.timeScale = 0;
                uicontroller.vehicleControls.SetActive(false);
            }
            uicontroller.LevelFailed();
        }
    }

	public void LevelComplete_Direct(int delay)
	{

		StartCoroutine ("LevelComplete", delay);

	}

    public void PauseGameDelay(float t)
    {

        StartCoroutine("PauseGame_Delay", t);
    }


    /// <summary>
    /// Waits t scaled seconds, then calls PauseGame(0) on the controller attached to the player.
    /// </summary>
    public IEnumerator PauseGame_Delay(float t)
    {
        yield return new WaitForSeconds(t);
        player.GetComponent<Invector.CharacterController.vTopDownController>().PauseGame(0);
    }
}
