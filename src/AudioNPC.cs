/*
 * Enables the helip audio source when a collider tagged NPC enters this trigger.
 */
using UnityEngine;

public class AudioNPC : MonoBehaviour {
	public AudioSource helip;

	void  OnTriggerEnter (Collider col) {
		if (col.tag == "NPC")
		{
			helip.enabled = true;
		}
	}
}
