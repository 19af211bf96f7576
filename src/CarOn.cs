using UnityEngine;

public class CarOn : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Sets game time running at normal speed.
		Time.timeScale = 1f;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
