/*
 * Plays the Animator state named by start on this object three seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class Animatornew : MonoBehaviour {

	public string start;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Enable_anim", 2);
	}
	
	public IEnumerator Enable_anim(int time)
	{
		yield return new WaitForSeconds(3f);
		GetComponent<Animator>().Play(start);
	}
}
