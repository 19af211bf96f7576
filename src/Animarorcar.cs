using UnityEngine;

public class Animarorcar: MonoBehaviour {

	public string anim;
	// Use this for initialization
	void Start () {
		// Plays the named state once, at start; needs an Animator on this object.
		GetComponent<Animator>().Play(anim);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
