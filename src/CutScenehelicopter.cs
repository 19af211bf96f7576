using UnityEngine;
using System.Collections;

public class CutScenehelicopter : MonoBehaviour {

	public GameObject cutsceneCam;
	public GameObject cutscn;
	public GameObject thrdcam;
	public UIController uicontroller;
	public GameObject Control;
	public AnimatorObj1one helip;

	
	void OnTriggerEnter (Collider col) {
	
		if (col.tag == "Player"){
			StartCoroutine("Cutscene",5);}
	}




	/// <summary>
	/// Fades and hides the controls, then after 2.5 seconds swaps the third-person camera for the
	/// cutscene camera and enables the helicopter. After 5.5 more seconds it calls LevelComplete.
	/// </summary>
	public IEnumerator Cutscene(int delay)
	{

		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		Control.SetActive(false);

		yield return new WaitForSeconds(2.5f);

		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		cutscn.SetActive(true);
		thrdcam.SetActive(false);
		cutsceneCam.SetActive(true);

		// If helip starts disabled, enabling it runs its Start, which waits 2.5 seconds before the
		// audio and animation begin.
		helip.enabled = true;

		yield return new WaitForSeconds(5.5f);

		uicontroller.LevelComplete();
		
		


	}

	// Update is called once per frame
	void Update () {
	
	}
}
