/*
 * Runs a camera fly-through. PlayScene starts PlayCutscene, which fades and switches from the
 * player camera to the cutscene camera. Two seconds later it sets isCutsceneStart and turns on
 * enableObjects. Update then glides the cutscene camera to each of currentWaypoints in turn. After
 * the last waypoint it calls PauseGame(0) on the player's controller and runs StopCutscene to
 * switch back.
 */
using UnityEngine;
using System.Collections;

public class CutsceneManager : MonoBehaviour {

	public GameObject cutsceneCam;
	public GameManager gm;
	public UIController uicontroller;

	public GameObject[] currentWaypoints;
	public int currentIndex;
	public bool isCutsceneStart;

	Vector3 lerpTemp;


	public GameObject[] enableObjects;

	// Use this for initialization
	void Start () {
	
	}

	public void PlayScene(int no)
	{
		StartCoroutine("PlayCutscene" , no);
	}

	public IEnumerator PlayCutscene(int no)
	{
		// Sets the fade to half a second to match the wait that follows, so the cameras swap only
		// after the fade animation has run.
		uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(.5f);
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		yield return new WaitForSeconds (.5f);
		
		cutsceneCam.SetActive(true);
		gm.player_Cam.GetComponent<Camera>().enabled = false;


		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		yield return new WaitForSeconds (2f);

		isCutsceneStart = true;

		foreach (GameObject obj in enableObjects) {
			obj.SetActive(true);
		}
	}

	public IEnumerator StopCutscene()
	{
		// Reverses PlayCutscene: fades, gives the player camera back, shows the game UI and hands
		// control back to the player.
		uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(.5f);
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		yield return new WaitForSeconds (.5f);

		cutsceneCam.SetActive(false);
		gm.player_Cam.GetComponent<Camera>().enabled = true;

		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		uicontroller.InGameUI.SetActive(true);
		gm.player.GetComponent<Invector.CharacterController.vTopDownController>().PauseGame(1);
	}

	// Update is called once per frame
	void Update () {

		if(isCutsceneStart)
		{
			// Lerp by deltaTime moves the camera a fraction of the remaining gap each frame, about
			// 1/60 of it at 60 fps, so it slows as it nears the waypoint.
			lerpTemp = Vector3.Lerp(cutsceneCam.transform.position , currentWaypoints[currentIndex].transform.position , Time.deltaTime * 1);

			// Only x and z follow the waypoint; the camera keeps its height.
			cutsceneCam.transform.position = new Vector3(lerpTemp.x , cutsceneCam.transform.position.y , lerpTemp.z);

			// The check uses full 3D distance while the camera height stays fixed, so a waypoint
			// counts as reached only if it lies within 1 unit of the camera's height.
			if(Vector3.Distance(cutsceneCam.transform.position , currentWaypoints[currentIndex].transform.position) < 1)
			{
				currentIndex++;
			}

			if(currentIndex == currentWaypoints.Length)
			{
				gm.player.GetComponent<Invector.CharacterController.vTopDownController>().PauseGame(0);
				isCutsceneStart = false;
				StartCoroutine("StopCutscene");
			}
		}
	}
}
