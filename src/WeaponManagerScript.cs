/*
 * The current weapon's aim target is tracked here, and that target is damaged on firing. Each
 * FixedUpdate sphere-casts from the weapon and sorts the hit as captive, enemy or neither, keeping
 * lastTarget and the two looking flags in step. Holding aim on a targetable captive for two
 * seconds makes it run to a safe point. Fire damages lastTarget by its tag, so the aim state from
 * FixedUpdate decides who is hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponManagerScript : MonoBehaviour {

	public WeaponScript[] weapons;
	public int currentWeapon;
	private LineRenderer weaponAimLineRenderer;
	public List<string> captiveTags;
	public List<string> enemyTags;
	public bool lookingAtCaptive;
	public bool lookingAtEnemy;
	public GameObject lastTarget;

	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate()
	{
		
		RaycastHit hit;
		// Casts a 0.1-radius sphere up to 100 units from the weapon's own position along its
		// forward axis. A miss while a captive or enemy is in aim clears it as a hit on an
		// untagged object does.
		if(Physics.SphereCast(weapons[currentWeapon].transform.position, 0.1f, weapons[currentWeapon].transform.forward, out hit, 100f) || lookingAtCaptive || lookingAtEnemy) {
			
			if(hit.collider != null && captiveTags.Contains(hit.collider.tag) == true) {

				if(lookingAtEnemy == true)
					lastTarget = null;
				lookingAtEnemy = false;

				if(hit.transform.GetComponent<NPCScript>().canBeTargeted == true) {
					// The coroutine starts only on the first frame of aiming at a captive and
					// keeps that first hit, so the safe-point run goes to that NPC even if aim
					// moves to another captive.
					if(lookingAtCaptive == false)
						StartCoroutine("StillLookingAtCaptive", hit);
					
					lastTarget = hit.collider.gameObject;		
					lookingAtCaptive = true;
					hit.transform.GetComponent<NPCScript>().StartPanicAfraid();
				}
			}
			else if(hit.collider != null && enemyTags.Contains (hit.collider.tag) == true ) {

				// The coroutine is stopped by the same name it was started with, so moving aim to
				// an enemy cancels the pending two-second check.
				StopCoroutine("StillLookingAtCaptive");

				if(lookingAtCaptive == true) {

					// The captive that loses aim is told through OutOfAim before lastTarget is
					// dropped.
					lastTarget.transform.GetComponent<NPCScript>().OutOfAim();
					lastTarget = null;
				}

				lookingAtCaptive = false;
				lastTarget = hit.collider.gameObject;	
				lookingAtEnemy = true;
			}
			else {

				if(lookingAtEnemy == true)
					lastTarget = null;

				lookingAtEnemy = false;

				StopCoroutine("StillLookingAtCaptive");
				
				if(lookingAtCaptive == true) {
					lastTarget.transform.GetComponent<NPCScript>().OutOfAim();
					lastTarget = null;
				}
				
				lookingAtCaptive = false;
			}
		}
		

	}
	
	IEnumerator StillLookingAtCaptive(RaycastHit hit)
	{
		// After two seconds it acts only if lookingAtCaptive is still true; any frame spent off a
		// captive also stops this coroutine.
		yield return new WaitForSeconds(2f);
		
		if(lookingAtCaptive == true) {
			LookingAtCaptiveAction(hit);
		}
	}

	public void LookingAtCaptiveAction(RaycastHit hit) {
		NPCScript nps = hit.transform.GetComponent<NPCScript>();
		nps.RunToSafePoint();
	}


	public void FireButton()
	{
		GetComponent<Animator>().SetTrigger("Fire");
	}

	/// <summary>
	/// The weapon's own sound and flash play first, then lastTarget takes the current weapon's
	/// damage; Player and OtherPlayer both go through vtdc.CustomDamage. With no target, only the
	/// effects play.
	/// </summary>
	public void Fire()
	{
		weapons[currentWeapon].Fire();

		if(lastTarget == null)
			return;

		if(lastTarget.CompareTag("Enemy"))
		{
			EnemyAI e = lastTarget.GetComponent<EnemyAI>();
			e.GetHit(weapons[currentWeapon].damage, true);
		}
		else if(lastTarget.CompareTag("NPC"))
		{

			NPCScript npc = lastTarget.GetComponent<NPCScript>();
			npc.GetHit(weapons[currentWeapon].damage, true);
		}
		else if(lastTarget.CompareTag("Player"))
		{

			PlayerScript p = lastTarget.GetComponent<PlayerScript>();
			p.vtdc.CustomDamage(weapons[currentWeapon].damage);
		}
		else if(lastTarget.CompareTag("OtherPlayer"))
		{
			
			PlayerScript p = lastTarget.GetComponent<PlayerScript>();
			p.vtdc.CustomDamage(weapons[currentWeapon].damage);
		}
	}

	public void SetAnimatorFireBoolFalse()
	{

	}
}
