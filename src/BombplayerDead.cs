/*
 * Deals 2000 damage through NPCScript.GetHit to any object tagged NPC that enters this trigger.
 */
using UnityEngine;

public class BombplayerDead : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
	
		if(col.gameObject.CompareTag("NPC"))
		{
			Debug.Log("Bomb");
			col.gameObject.GetComponent<NPCScript>().GetHit(2000, false);
		}
	}
}
