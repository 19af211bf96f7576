/*
 * Five seconds after start, calls LevelComplete_Direct on the GameManager with the value 5 given
 * to the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Disable : MonoBehaviour {

	public GameObject off;
	public GameManager game;
	public GameObject enemyone;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Disable_On", 5);
	}
	
	public IEnumerator Disable_On(int delay)
	{
		yield return new WaitForSeconds(5f);
		game.LevelComplete_Direct(delay);
	}
}
