using UnityEngine;

public class Activeenable : MonoBehaviour {

	public Animarorcar enab;

	// Use this for initialization
	void Start () {
		// The Start of Animarorcar, which plays its state, runs only after this enables it.
		enab.enabled = true;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
