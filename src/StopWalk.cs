/*
 * When an object tagged NPC enters this trigger, disables the referenced Animarorcar component and
 * stops its Animator.
 */
using UnityEngine;

public class StopWalk : MonoBehaviour {
	public Animarorcar Stop;


	void OnTriggerEnter(Collider col)

	{
		Debug.Log ("Out");
		if(col.tag == "NPC")
		{   
			Debug.Log ("In");
			Stop.enabled = false;
			Stop.GetComponent<Animator> ().Stop ();

		}

	}
}
