/*
 * Types the story string into this object's Text one character at a time. While it types, the
 * sibling Next button can't be pressed, the OK image is hidden and the Skip image is shown; when
 * the last character is typed, all three flip back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoType : MonoBehaviour {
	
	public Text txt;
	public string story;
	public float timedelay = 0.03f;


	// Use this for initialization
	void Start () {
	
		// Replaces any Text assigned in the inspector with the Text on this object.
		txt = GetComponent<Text>();
		txt.text = string.Empty;

		StartCoroutine("PlayText" , story);
	}

	IEnumerator PlayText(string story)
	{
		txt.text = null;
		// Sibling objects named Next, OK and Skip must exist under the same parent, or FindChild
		// returns null and the call throws.
		gameObject.transform.parent.transform.FindChild("Next").GetComponent<Button>().interactable = false;
		gameObject.transform.parent.transform.FindChild("OK").GetComponent<Image>().enabled = false;
		gameObject.transform.parent.transform.FindChild("Skip").GetComponent<Image>().enabled = true;

		foreach (char c in story)
		{
			txt.text += c;
			// Realtime waits ignore Time.timeScale, so typing goes on even while the game is
			// paused at a time scale of zero.
			yield return new WaitForSecondsRealtime(timedelay);
		}

		gameObject.transform.parent.transform.FindChild("Next").GetComponent<Button>().interactable = true;
		gameObject.transform.parent.transform.FindChild("OK").GetComponent<Image>().enabled = true;
		gameObject.transform.parent.transform.FindChild("Skip").GetComponent<Image>().enabled = false;

		// timedelay is read again on each character, so a change made during typing takes effect
		// at once and is reset to 0.03 when the story ends.
		timedelay = .03f;

	}	
}
