using UnityEngine;
using System.Collections;

public class CutScene : MonoBehaviour {

	public GameObject cutsceneCam;
	public GameObject cutscn;
	public GameObject thrdcam;
	public GameObject thirdPerson;
	public UIController uicontroller;
	public GameObject Control;
	public GameObject minicam;
	public GameObject smry;
	public GameObject poi;
	public	MoveMe			stopp;
	public	MoveMe			stopp2;
	public GameObject poi2;
	public GameObject spark;



	void OnTriggerEnter (Collider col) {

		if (col.tag == "Player"){
			// Another Player entry starts a second run alongside any run already in progress.
			StartCoroutine("Cutscene",5);}
	}




	/// <summary>
	/// Fades and hides the minimap and controls, then after 3 seconds swaps the player and
	/// third-person camera for the cutscene camera and objects. After 13 more seconds it shows poi
	/// and spark and stops both MoveMe movers, and 5 seconds later it shows and animates poi2.
	/// </summary>
	public IEnumerator Cutscene(int delay)
	{


		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		minicam.SetActive(false);
		Control.SetActive(false);

		yield return new WaitForSeconds(3f);

		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		thirdPerson.SetActive(false);
		smry.SetActive(false);
		cutscn.SetActive(true);
		thrdcam.SetActive(false);
		cutsceneCam.SetActive(true);

		// Together with the next wait this adds up to 13 seconds.
		yield return new WaitForSeconds(10.5f);

		yield return new WaitForSeconds(2.5f);
		poi.SetActive(true);
		spark.SetActive(true);
		stopp.enabled = false;
		stopp2.enabled = false;


		yield return new WaitForSeconds(5);

		poi2.SetActive(true);
		poi2.GetComponent<EasyTween>().OpenCloseObjectAnimation();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
