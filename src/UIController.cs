/*
 * Runs the level's UI flow: the intro, pause and resume, the level complete and failed panels,
 * scene loading, and the switch between steering and button car controls. Start sets game time to
 * 0, and the intro coroutine waits in real time so that it still advances. Game time stays frozen
 * until something such as ResumeGame sets Time.timeScale back to 1. Panels are shown and hidden by
 * calling the EasyTween toggle on them, so every call that shows a panel needs a second call to
 * hide it. Pausing, completing a level and failing a level each request an interstitial from
 * AdsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIController : MonoBehaviour {

	/// <summary>
	/// The field is static, so the chosen drive input is shared across instances and scene loads;
	/// Start sets it back to true in each level.
	/// </summary>
	public static bool isSteering = true;

	public GameObject controls;

	public GameObject InGameUI;
	public GameObject vehicleControls;

	public GameObject steerUI_Car;
	public GameObject buttonUI_Car;

	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public GameObject PausePanel;
	public GameObject levelTitle;
	public GameObject Tutorial_Intro_Panel;
	public GameObject LevelEnd_Panel;

	public GameObject FadePanel;

	public GameObject cash_text_UI;
	public GameObject people_text_UI;

	public GameObject EnterCarDoor_UI;
	public GameObject ExitCarDoor_UI;

	public AudioClip buttonPress;

	public GameObject loading;
	public GameObject unityad;

	void Start () {
		
		Time.timeScale = 0;
		isSteering = true;
		StartCoroutine ("StartingShashka");
	}



	/// <summary>
	/// Each OpenCloseObjectAnimation call flips a panel, so the second call on levelTitle hides the
	/// title it opened five seconds before. The waits are in real time, as the level opens with game
	/// time stopped.
	/// </summary>
	public IEnumerator StartingShashka(){
		 
		levelTitle.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		yield return new WaitForSecondsRealtime (5);

		levelTitle.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		yield return new WaitForSecondsRealtime (5);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		Tutorial_Intro_Panel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}




	public void PauseGame(){
		controls.SetActive (false);
		Time.timeScale = 0;

		// When a CarCamera object exists, its AudioListener is switched off while paused, and
		// ResumeGame switches it back on.
		if (GameObject.Find ("CarCamera") != null) {
			GameObject.Find ("CarCamera").GetComponent<AudioListener> ().enabled = false;
		}

		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// PauseGame(0) on the player controller here is matched by PauseGame(1) in ResumeGame.
		GameObject.Find ("GameManager").GetComponent<GameManager> ().player.GetComponent<Invector.CharacterController.vTopDownController> ().PauseGame (0);
		PausePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		AdsManager.instance.ShowIronsourceInterstitial ();
	}

	public void ResumeGame(){
		controls.SetActive (true);
		Time.timeScale = 1;


		if (GameObject.Find ("CarCamera") != null) {
			GameObject.Find ("CarCamera").GetComponent<AudioListener> ().enabled = true;
		}

		GameObject.Find ("GameManager").GetComponent<GameManager> ().player.GetComponent<Invector.CharacterController.vTopDownController> ().PauseGame (1);
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		PausePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}

	public void LevelComplete(){
		InGameUI.SetActive (false);
		LevelCompletePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		// The next level is unlocked only if it is not yet unlocked and the current scene index is
		// below 10. Example: completing scene 3 with LevelsUnlocked at 3 stores 4; with
		// LevelsUnlocked at 5 nothing changes; scene 10 never writes.
		if (PlayerPrefs.GetInt ("LevelsUnlocked") <= Application.loadedLevel && Application.loadedLevel < 10) {
			PlayerPrefs.SetInt ("LevelsUnlocked", Application.loadedLevel + 1);
		}


		// for IronSource 
		AdsManager.instance.ShowIronsourceInterstitial ();
	}

	public void LevelFailed(){
		InGameUI.SetActive (false);
		LevelFailedPanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		AdsManager.instance.ShowIronsourceInterstitial ();
	}

	public void LoadNextLevel(){

		
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// Scene index 10 takes the finish path, which waits 8 real seconds instead of 10 and
		// leaves selectionshow unchanged.
		if (Application.loadedLevel == 10) {
			StartCoroutine ("GameFinishLoading");
		} else {
			StartCoroutine ("Loading");
		}
	}

	public IEnumerator Loading(){

		// The fade runs on unscaled time for one second, so it plays even while Time.timeScale is
		// 0. After one real second the second toggle reverses it, and then the loading screen
		// appears.
		FadePanel.GetComponent<EasyTween> ().SetUnscaledTimeAnimation (true);
		FadePanel.GetComponent<EasyTween> ().SetAnimatioDuration (1);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		yield return new WaitForSecondsRealtime (1);

		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		loading.SetActive (true);
		// Set to true before returning to scene 0; GoToMainMenu sets it to false.
		MainMenuController.selectionshow = true;
		loading.transform.FindChild("hints").GetComponent<hintLoading> ().StartCoroutine ("ShowHints");

		yield return new WaitForSecondsRealtime (10);

		// Both loading paths load scene 0, not the next build index.
		SceneManager.LoadScene(0);
	}

	public IEnumerator GameFinishLoading(){

		FadePanel.GetComponent<EasyTween> ().SetUnscaledTimeAnimation (true);
		FadePanel.GetComponent<EasyTween> ().SetAnimatioDuration (1);
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		yield return new WaitForSecondsRealtime (1);

		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

		loading.SetActive (true);
		loading.transform.FindChild("hints").GetComponent<hintLoading> ().StartCoroutine ("ShowHints");

		yield return new WaitForSecondsRealtime (8);

		SceneManager.LoadScene(0);
	}

	public void Restart(){
		
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		// Reloads the current scene by its build index.
		SceneManager.LoadScene (Application.loadedLevel);
	}

	public void GoToMainMenu(){
		
		GetComponent<AudioSource> ().PlayOneShot (buttonPress);
		MainMenuController.selectionshow = false;
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Flips isSteering and shows the matching control set: the steering UI when it is true and the
	/// button UI when it is false.
	/// </summary>
	public void ChangeDriveInput(){
		if(isSteering){
			isSteering = false;
			steerUI_Car.SetActive (false);
			buttonUI_Car.SetActive (true);
		}
		else {
			isSteering = true;
			steerUI_Car.SetActive (true);
			buttonUI_Car.SetActive (false);
		}
	}




}
