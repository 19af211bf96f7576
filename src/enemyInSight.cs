/*
 * Keeps PlayerScript.enemiesInSight in step with living objects tagged Enemy or NPC as they enter
 * and leave this trigger, and turns on their Animator when they come into range.
 */
using UnityEngine;

public class enemyInSight : MonoBehaviour {

	public PlayerScript playerscript;

	void Start () {
	
	}

	void OnTriggerEnter (Collider col){
		
		if (col.gameObject.CompareTag ("Enemy") || col.gameObject.CompareTag("NPC")) {
		
			// The Contains check skips objects already listed; a new object is added only if its
			// EnemyAI or NPCScript reports that it is not dead.
			if (!playerscript.enemiesInSight.Contains (col.gameObject)) {

				if (col.GetComponent<EnemyAI> () && col.gameObject.GetComponent<EnemyAI> ().isDead == false) {

						playerscript.enemiesInSight.Add (col.gameObject);

				}

				if (col.GetComponent<NPCScript> () && col.gameObject.GetComponent<NPCScript> ().isDead == false) {

						playerscript.enemiesInSight.Add (col.gameObject);

				}
			}

			// The Animator is enabled for any object with these tags, even a dead one or one that
			// was already listed.
			col.gameObject.GetComponent<Animator>().enabled = true;
		}
	}

	void OnTriggerExit (Collider col){

		if (col.gameObject.CompareTag ("Enemy") || col.gameObject.CompareTag("NPC")) {
			
			if (col.GetComponent<EnemyAI> ()) {

				// Dead objects are not removed here, so an entry added while the object was alive
				// stays in the list if it dies before leaving.
				if (col.gameObject.GetComponent<EnemyAI> ().isDead == false) {
				
					playerscript.enemiesInSight.Remove (col.gameObject);

				}

				// On exit, an EnemyAI's Animator is switched off only if playerDetected is false.
				if (col.gameObject.GetComponent<EnemyAI> ().playerDetected == false) {
					col.gameObject.GetComponent<Animator>().enabled = false;
				}
			}

			if (col.GetComponent<NPCScript> () &&  col.gameObject.GetComponent<NPCScript> ().isDead == false) {

				playerscript.enemiesInSight.Remove (col.gameObject);
			}

		}


	}

}
