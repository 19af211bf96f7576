/*
 * Makes a special-attack button interactable while an object with a tag listed in targetTags is
 * inside this trigger. That object is stored as currentTarget, and the button's EasyTween
 * animation plays if the button has one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackZoneScript : MonoBehaviour {
	public List<string> targetTags;

	public Button Special_button;

	public GameObject currentTarget;

	void Start () {
	}

	void OnTriggerEnter(Collider col){
	

		if(targetTags.Contains(col.gameObject.tag)){

			currentTarget = col.gameObject;
			Special_button.interactable = true;

			if (Special_button.GetComponent<EasyTween> ()) {
				
				Special_button.GetComponent<EasyTween> ().enabled = true;
				Special_button.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
			}
		}
	}

	void OnTriggerExit(Collider col){



		// Only the stored target leaving turns the button off, so another tagged object leaving
		// does not clear it.
		if(col.gameObject == currentTarget){

			currentTarget = null;
			Special_button.interactable = false;

			if (Special_button.GetComponent<EasyTween> ()) {

				Special_button.GetComponent<EasyTween> ().enabled = false;
			}
		}
	}
}
