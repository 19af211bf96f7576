/*
 * When an object whose name contains Cousin enters the trigger, it can be snapped to the x, y, z
 * local rotation and made kinematic. It can also be exempted from failing the level if killed.
 */
using UnityEngine;

public class Rotate_Axis : MonoBehaviour {

	public float x,y,z;
	public bool isNPCAlone;
	public bool changeRotation;
	// Use this for initialization
	void Start () {
	
	}


	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name.Contains("Cousin")) {
			if(changeRotation) {
				col.gameObject.transform.localEulerAngles = new Vector3(x,y,z);
				col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}

			if(isNPCAlone)
				col.gameObject.GetComponent<NPCScript>().levelFailIfKilled = false;
		}

	}
}
