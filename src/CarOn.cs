using UnityEngine;

public class CarOn : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Runs the game twelve times faster; scaled WaitForSeconds delays finish sooner, while
		// AutoType's realtime typing does not.
		Time.timeScale = 12f;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
