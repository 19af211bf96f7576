using UnityEngine;

public class AnimTrue : MonoBehaviour {

	public string anim;
	public Animarorcar walk;

	void OnTriggerEnter (Collider col) {
		// Only colliders tagged Waypoint play the state and turn off the walk script.
		if(col.tag =="Waypoint")
		{
			GetComponent<Animator>().Play(anim);
			walk.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
