/*
 * Applies enable or disable actions to paired object arrays when an object with an activator tag
 * enters or leaves this trigger. It also steps through an array of point messages shown in
 * PointUI. The Action arrays are read at the same index as their object arrays, so each Action
 * entry controls the object at that position. On enter, an object that has an EasyTween plays its
 * animation instead of having its Action applied.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TriggerActionScript : MonoBehaviour {

	public GameObject PointUI;
	public string[] PointText;
	/// <summary>
	/// text_Index starts at 0 and UpdatePointText increments it before showing a message, so its
	/// first call shows entry 1 and never entry 0.
	/// </summary>
	private int text_Index;
	public List<string> activatorTags;

	public enum Action {Enable, Disable}
	public GameObject[] triggerEnterActionObjects;
	public Action[] trtriggerEnterActionList;
	public bool disableOnTriggerEnter;

	public GameObject[] triggerExitActionObjects;
	public Action[] trtriggerExitActionList;
	public bool disableOnTriggerExit;

	public GameManager gameManager;

	void Start () {
		
	}

	public void UpdatePointText(){

		gameManager.uicontroller.GetComponent<AudioSource> ().PlayOneShot (gameManager.uicontroller.buttonPress);


		// Example with three texts: the first two calls show entries 1 and 2, and the second call
		// also hides the Next button; any later call only plays the click sound.
		if (text_Index < PointText.Length - 1) {

			text_Index++;
			PointUI.transform.FindChild ("PointText").GetComponent<Text> ().text=PointText [text_Index];

			if (text_Index == PointText.Length -1) {

				PointUI.transform.FindChild ("Next").gameObject.SetActive (false);
			}
		}
	}

	public void OnTriggerEnter (Collider col){

		if (activatorTags.Contains (col.gameObject.tag)) {

			for (int i = 0; i < triggerEnterActionObjects.Length; i++) {
				if (triggerEnterActionObjects [i].GetComponent<EasyTween> () != null) {
					// Opening any tweened object also sets the player motor's timeScale to 0.
					gameManager.player.GetComponent<Invector.vThirdPersonMotor>().timeScale = 0;
					triggerEnterActionObjects [i].GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
					Debug.Log (col.gameObject.name);
				} else {				
					if(trtriggerEnterActionList[i] == Action.Enable){
						triggerEnterActionObjects [i].SetActive (true);
					}
					else if(trtriggerEnterActionList[i] == Action.Disable){
						triggerEnterActionObjects [i].SetActive (false);
					}
				}
			}

			// Deactivating this GameObject after the loop stops any further trigger callbacks from
			// this script.
			if (disableOnTriggerEnter) {
				gameObject.SetActive (false);
			}
		}
	}

	void OnTriggerExit (Collider col){

		if (activatorTags.Contains (col.gameObject.tag)) {

			for (int i = 0; i < triggerExitActionObjects.Length; i++) {
				// Exit actions set objects active or inactive directly and never check for an
				// EasyTween.
				if(trtriggerExitActionList[i] == Action.Enable){
					triggerExitActionObjects [i].SetActive (true);
				}
				else if(trtriggerExitActionList[i] == Action.Disable){
					triggerExitActionObjects [i].SetActive (false);
				}
			}

			if (disableOnTriggerExit) {
				gameObject.SetActive (false);
			}
		}
	}
}
