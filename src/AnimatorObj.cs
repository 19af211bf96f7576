/*
 * Plays the Animator state named by start on this object eleven seconds after it starts, counted
 * in scaled game time.
 */
using UnityEngine;
using System.Collections;

public class AnimatorObj : MonoBehaviour {

	public string start;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Enable_anim", 11);
	}
	
	public IEnumerator Enable_anim(int time)
	{
		yield return new WaitForSeconds(11f);
		GetComponent<Animator>().Play(start);
	}
}
