/*
 * Runs the menu scene's opening: a first entry plays a timed intro of fades and a disclaimer
 * before showing the main menu, while a return with MainMenuController.selectionshow set goes
 * straight to the level selection panel. Both paths reset timeScale to 1 and play the fade panel
 * animation once at Start.
 */
using UnityEngine;
using System.Collections;

public class loading : MonoBehaviour
{
	public GameObject Mainmenu;

	public GameObject fadePanel;

	public GameObject disclaimer;

	public GameObject LevelSelectionBack;

	public int LevelsUnlocked;

	private void Start()
	{
		Time.timeScale = 1f;
		if (!MainMenuController.selectionshow)
		{
			StartCoroutine(PlayIntro());
		}
		else
		{
			// PlayerPrefs gives 1 when no value is stored.
			LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
			disclaimer.SetActive(false);
			fadePanel.SetActive(false);
			gameObject.SetActive(false);
			Mainmenu.SetActive(true);
			Mainmenu.GetComponent<MainMenuController>().LSPanel.SetActive(true);
			LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
		}
		fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
	}

	private IEnumerator AdsCall()
	{
		yield return new WaitForSeconds(0.15f);
	}

	private IEnumerator PlayIntro()
	{
		// 7 s on the disclaimer, a fade, 1 s, another fade as the disclaimer hides, 4 s, a fade, 2
		// s, then the menu appears and this object is switched off.
		yield return new WaitForSeconds(7f);
		fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
		yield return new WaitForSeconds(1f);
		fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
		disclaimer.SetActive(false);
		yield return new WaitForSeconds(4f);
		fadePanel.GetComponent<PlayUIAnim>().PlayAnim();
		yield return new WaitForSeconds(2f);
		Mainmenu.SetActive(true);
		// AdsCall only waits 0.15 s, and deactivating this object on the next line stops the
		// coroutines running on it.
		StartCoroutine("AdsCall");
		gameObject.SetActive(false);
	}
}
