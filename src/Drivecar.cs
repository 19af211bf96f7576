/*
 * Turns on smry nine seconds after this object starts, counted in scaled game time, so a time
 * scale of zero holds it back.
 */
using UnityEngine;
using System.Collections;

public class Drivecar : MonoBehaviour {

	public GameObject smry;
	// Use this for initialization
	void Start () {
	
		StartCoroutine("driveCar", 2);
	}

	public IEnumerator driveCar(int delay)
	{
		yield return new WaitForSeconds(9f);

		smry.SetActive(true);		

	}
}
