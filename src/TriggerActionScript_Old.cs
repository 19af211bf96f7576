/*
 * Shows and hides arrays of objects when an object with an activator tag enters or leaves this
 * trigger. It also pages a typed-out message in PointUI through an AutoType component. On enter,
 * objects that have an EasyTween play their animation and the player's movement is locked; other
 * objects are simply activated or deactivated. On exit, enableObjects are set inactive and
 * disableObjects are set active. Start finds the UIController and GameManager by object name, so
 * both named objects must exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TriggerActionScript_Old : MonoBehaviour {

	public GameObject PointUI;
	public string[] PointText;
	private int text_Index;
	public bool stopTime;

	public List<string> activatorTags;

	// these objects will appear on player trigger 
	public GameObject[] enableObjects;


	// these objects will disappear on player trigger 
	public GameObject[] disableObjects;

	public UIController uicontroller;

	public GameManager gm;

	void Start () {

		uicontroller = GameObject.Find ("UIController").GetComponent<UIController> ();

		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();

	}

	/// <summary>
	/// Applies the same tween-or-deactivate step to disableObjects as the second loop of
	/// OnTriggerEnter, without any tag check.
	/// </summary>
	public void disbale_objects(){

		foreach (GameObject x in disableObjects) {
			if (x.GetComponent<EasyTween> () != null) {

				x.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

			} else {

				x.SetActive (false);

			}
		}

	}

	public void skipbutton(){



		PointUI.transform.FindChild ("PointText").GetComponent<AutoType> ().timedelay = 0;

	}

	public void UpdatePointText(){

		uicontroller.GetComponent<AudioSource> ().PlayOneShot (uicontroller.buttonPress);
		// The running PlayText coroutine is stopped by name first, so the previous message stops
		// typing before the next one starts.
		PointUI.transform.FindChild ("PointText").GetComponent<AutoType> ().StopCoroutine("PlayText");
	
		if (text_Index < PointText.Length - 1) {

			text_Index++;
			PointUI.transform.FindChild ("PointText").GetComponent<AutoType> ().StartCoroutine ("PlayText",PointText[text_Index]);

			if (text_Index == PointText.Length -1) {
			
				PointUI.transform.FindChild ("Next").gameObject.SetActive (false);
			}
		}
	}

	public void OnTriggerEnter (Collider col){

		if (activatorTags.Contains (col.gameObject.tag)) {

			foreach (GameObject x in enableObjects) {

				if (x.GetComponent<EasyTween> () != null) {



					if(col.gameObject.CompareTag("Player")){

						// When stopTime is false, time is set back to 1 before the tween opens:
						// for a Player it is the motor's timeScale, for a PlayerCar it is the
						// global Time.timeScale.
						if (stopTime == false) {
							col.gameObject.GetComponent<Invector.vThirdPersonMotor> ().timeScale = 1;
						}
					}

					else if(col.gameObject.CompareTag("PlayerCar")){
					
						// For a car, the exit door button is pointed at the doorCollider child of
						// the car's root object.
						uicontroller.ExitCarDoor_UI.GetComponent<CarDoorButton> ().currentCar = col.transform.root.FindChild ("doorCollider").gameObject;
						if (stopTime == false) {
							Time.timeScale = 1;
						}
					}


					x.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

					  // The GameManager is looked up by name again here instead of using the gm
					  // field set in Start.
					  GameObject.Find ("GameManager").GetComponent<GameManager> ().player.GetComponent<Invector.CharacterController.vTopDownController> ().LockMovement = true;

				} else {				

					x.SetActive (true);
				}
			}

			foreach (GameObject x in disableObjects) {
				if (x.GetComponent<EasyTween> () != null) {

					x.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

				} else {

					x.SetActive (false);

				}
			}
		}

	}

	public void OnTriggerExit (Collider col){



		if (activatorTags.Contains (col.gameObject.tag)) {

			foreach (GameObject x in enableObjects) {

				// On exit, tweened objects are just deactivated rather than animated closed.
				x.SetActive (false);
				}
			
			}

		if (activatorTags.Contains (col.gameObject.tag)) {

			foreach (GameObject x in disableObjects) {

				x.SetActive (true);
			}
		}

	}
}
