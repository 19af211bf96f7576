/*
 * Destroys the first object named exactly Bus that enters this trigger, then disables this
 * collider so nothing else sets it off.
 */
using UnityEngine;

public class DestroyObjectCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter (Collider col) {
		if(col.gameObject.name == "Bus")
		{
			Destroy(col.gameObject);
			this.gameObject.GetComponent<Collider>().enabled = false;
		}
	}
}
