/*
 * Two and a half seconds after start, enables and plays the helicopter audio source, then plays
 * the Animator state named by start.
 */
using UnityEngine;
using System.Collections;

public class AnimatorObj1one : MonoBehaviour {

	public string start;
	public AudioSource helipcopter;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Enable_anim", 2);
	}
	
	public IEnumerator Enable_anim(int time)
	{
		yield return new WaitForSeconds(2.5f);
		// Enabled before Play because an AudioSource on a disabled component does not sound.
		helipcopter.enabled = true;
		helipcopter.Play();
		GetComponent<Animator>().Play(start);
	}
}
