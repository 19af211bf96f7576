/*
 * Locks the top-down controller's movement when an object tagged Player enters this trigger; this
 * script never unlocks it.
 */
using UnityEngine;
using Invector.CharacterController;

public class StopMove : MonoBehaviour {

    public vTopDownController top;

	void Start () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            top.LockMovement = true;
        }
    }

}
