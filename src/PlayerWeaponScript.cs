/*
 * Fire plays the shot sound and shows the muzzle flash, then casts an unlimited ray from
 * fireRaycastOrigin along its forward axis. Only hits whose tag is in enemyTags count: an Enemy or
 * NPC takes damage, an ATM is hit and its ObjON activated, and a Pedestrian gets nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerWeaponScript : MonoBehaviour {

	public List<string> enemyTags;
	public int damage;
	public AudioClip fireSound;
	public GameObject muzzleFlash;
	public GameObject hitMark;
	public Transform fireRaycastOrigin;


	// Use this for initialization
	void Start () {
	
	}
	
	public void Fire()
	{
		GetComponent<AudioSource>().PlayOneShot(fireSound);
		muzzleFlash.SetActive(true);



		RaycastHit hit;
		if(Physics.Raycast(fireRaycastOrigin.position, fireRaycastOrigin.forward, out hit)) {

			// A tag must be in enemyTags and also match one of the branches below; a listed tag
			// with no branch has no effect.
			if(enemyTags.Contains(hit.collider.tag) == true) {

				if(hit.collider.CompareTag("Enemy"))
				{
					EnemyAI e = hit.collider.gameObject.GetComponent<EnemyAI>();
					e.GetHit(damage, true);
				}
				else if(hit.collider.CompareTag("Pedestrian"))
				{
				}
				else if(hit.collider.CompareTag("NPC"))
				{
					NPCScript npc = hit.collider.gameObject.GetComponent<NPCScript>();
					npc.GetHit(damage, true);
				}

				else if(hit.collider.CompareTag("ATM"))
				{
                    hit.collider.gameObject.GetComponent<ATM>().Hit();
                    hit.collider.gameObject.GetComponent<ObjON>().Activate();
				}
			}
		}
	}
}
