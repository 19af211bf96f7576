/*
 * The player's combat is driven here: toggling a gun with its UI buttons, auto-aiming at the
 * nearest living enemy or NPC while firing, and close-range takedowns on the target held by saz.
 * Firing sets isFiring, and from then on each FixedUpdate picks the closest target and turns
 * toward it; StopFiring clears that state. A takedown first checks facing, then freezes the target
 * by zeroing its NavMeshAgent speed and destroying its AI, character, collider and rigidbody. It
 * then plays the target's animation and locks stick input until the matching End method, scheduled
 * by Invoke or called from elsewhere, restores input and clears saz.currentTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using Invector.CharacterController;

public class PlayerScript : MonoBehaviour {


	public vTopDownController vtdc;
	public PlayerWeaponScript player_weapon;
	public SpecialAttackZoneScript saz;

	/// <summary>
	/// Only Equip_Unequip_Gun changes this flag, and it decides which buttons and whether the gun
	/// mesh are shown.
	/// </summary>
	public bool isGunEquipped;
	/// <summary>
	/// While this is true, FixedUpdate runs CheckDistance every physics step; Firing sets it and
	/// StopFiring clears it.
	/// </summary>
	public bool isFiring;

	//UI components
	public GameObject Attack_Button;
	public GameObject SpecialAttack_Button;
	public GameObject CrouchButton;
	public GameObject FireButton;
	public GameObject GunMesh;

	//firing mechanics
	public List<GameObject> enemiesInSight;
	/// <summary>
	/// This holds the nearest living target from the last scan. A scan replaces it only when it
	/// finds a candidate, so it keeps its old value otherwise; only StopFiring sets it to null.
	/// </summary>
	public GameObject currentFireTarget;
	/// <summary>
	/// This is a search bound, not a result: a target 100 units or farther is never picked, and
	/// CheckDistance puts it back to 100 after every scan.
	/// </summary>
	public float closestDistance = 100f;
	// Use this for initialization
	void Start () {
		// Any vtdc assigned in the Inspector is replaced by the component on this same object.
		vtdc = GetComponent<vTopDownController>();
	}
	
	void FixedUpdate()
	{
		// While the player has no health left and the special-attack target still has health, the
		// target cross-fades to its Alert state over 0.07 seconds, every physics step for as long
		// as both hold.
		if(saz.currentTarget && vtdc.currentHealth <= 0f && saz.currentTarget.GetComponent<HealthManager>().health > 0) {
			saz.currentTarget.GetComponent<Animator>().CrossFade("Alert", 0.07f);
		}

		if(isFiring == true)
			CheckDistance();
	}




	/// <summary>
	/// This flips isGunEquipped. Equipping hides the melee, special-attack and crouch buttons,
	/// shows the fire button and gun mesh, and stands the player up if crouched. Unequipping
	/// reverses the buttons and mesh but leaves crouch as it is.
	/// </summary>
	public void Equip_Unequip_Gun()
	{
		if(isGunEquipped == false) {
			isGunEquipped = true;
			SpecialAttack_Button.SetActive(false);
			Attack_Button.SetActive(false);
			FireButton.SetActive(true);
			CrouchButton.SetActive(false);
			GunMesh.SetActive(true);

			if(vtdc.crouch == true)
				vtdc.crouch = false;
		}
		else if(isGunEquipped == true) {
			isGunEquipped = false;
			SpecialAttack_Button.SetActive(true);
			Attack_Button.SetActive(true);
			CrouchButton.SetActive(true);
			FireButton.SetActive(false);
			GunMesh.SetActive(false);
		}
	}

	/// <summary>
	/// The loop runs over a copy of enemiesInSight, so dead entries can be removed from the real
	/// list without breaking the foreach. Living EnemyAI or NPCScript objects compete on distance:
	/// for example, enemies at 12 and 7 units pick the one at 7. An object with neither component
	/// is neither picked nor removed.
	/// </summary>
	public void CheckDistance()
	{

		foreach(GameObject enemy in new List<GameObject>(enemiesInSight)) {

			if(enemy.GetComponent<EnemyAI>()) {
				if(enemy.GetComponent<EnemyAI>().isDead == false) {
					float d = Vector3.Distance(enemy.transform.position, transform.position);
					
					if(d < closestDistance) {
						closestDistance = d;
						currentFireTarget = enemy;
					}
				}
				else {
					enemiesInSight.RemoveAt(enemiesInSight.IndexOf(enemy));
				}
			}

			// NPCScript objects get the same test: a living one competes on distance, and a dead
			// one is dropped from the list.
			if(enemy.GetComponent<NPCScript>()) {
				if(enemy.GetComponent<NPCScript>().isDead == false) {
					float d = Vector3.Distance(enemy.transform.position, transform.position);
					
					if(d < closestDistance) {
						closestDistance = d;
						currentFireTarget = enemy;
					}
				}
				else {
					enemiesInSight.RemoveAt(enemiesInSight.IndexOf(enemy));
				}
			}
		}

		// LookAt uses the target's full position, so the player also tilts toward any height
		// difference.
		if(currentFireTarget)
			transform.LookAt(currentFireTarget.transform.position);

		closestDistance = 100f;

	}

	/// <summary>
	/// This starts the auto-aim loop in FixedUpdate and tells vtdc that firing has begun.
	/// </summary>
	public void Firing()
	{
		isFiring = true;
		vtdc.SetFiringStart();
	}

	/// <summary>
	/// The target and bound are cleared as well as the flag, so the next Firing starts from a fresh
	/// nearest-target search.
	/// </summary>
	public void StopFiring()
	{
		isFiring = false;
		closestDistance = 100f;
		currentFireTarget = null;
		vtdc.SetFiringStop();
	}

	/// <summary>
	/// This forwards to the weapon, which plays the sound, shows the flash and does the raycast
	/// hit.
	/// </summary>
	public void WeaponFire()
	{
		player_weapon.Fire();
	}

	/// <summary>
	/// Nothing happens unless the player has health above zero and saz holds a target.
	/// </summary>
	public void SpecialAttack()
	{
		if(vtdc.currentHealth > 0 && saz.currentTarget) {
			gameObject.transform.LookAt(saz.currentTarget.transform);

			// After LookAt, a target yaw within 90 degrees of the player's means it faces away:
			// knockout, else counter. The wrapped difference is compared, so player 347 and
			// target 5 gives a knockout.
			if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, saz.currentTarget.transform.localEulerAngles.y)) <= 90f) {

				KnockOutAttackStart();
			}
			else {
				// A target whose yaw differs by more than 90 degrees is facing the player, so it
				// gets the counter takedown instead.
				CounterKnockOutAttack();
			}
		}
	
	}

	/// <summary>
	/// This works only from behind: it uses the same 90-degree facing test as SpecialAttack, but a
	/// target facing the player gets no action.
	/// </summary>
	public void InterrogateAttack()
	{

		if(vtdc.currentHealth > 0 && saz.currentTarget) {

			gameObject.transform.LookAt(saz.currentTarget.transform);
			
			if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, saz.currentTarget.transform.localEulerAngles.y)) <= 90f) {
				InterrogateAttackStart();
			}
		}
	}

	/// <summary>
	/// This runs only if the target has health and the player's base layer is in Free Movement or
	/// Free Crouch, so it cannot restart in the middle of a takedown. Unlike the knockouts it
	/// schedules no end, so InterrogationAttackEnd must be called from elsewhere to give back stick
	/// input.
	/// </summary>
	public void InterrogateAttackStart()
	{
		if(saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0) {
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
				vtdc.receiveLeftStickInput = false;
				
				gameObject.transform.LookAt(saz.currentTarget.transform);
				saz.currentTarget.transform.LookAt(gameObject.transform);
				// After LookAt the target faces the player; taking 180 off its yaw turns it away,
				// so both face the same way with the player behind it.
				saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 180, saz.currentTarget.transform.localEulerAngles.z);
				
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true) {
					// The player moves forward along its new heading until it is 0.9 units short
					// of the target, measured between local positions; for example, 3 units apart
					// moves it 2.1. When crouched, the gap is 0.4 instead.
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.9f);
				}
				else if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.4f);
				}
				
				// The target is held in place before its movement and physics components are
				// destroyed.
				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
				
				// The AI controller, character, collider and rigidbody are destroyed outright, and
				// no End method restores them, so the target stays out of AI and physics.
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());
				
				// FindChild looks only at direct children named EnemyVisionFront; if there is
				// none, hiding it is skipped.
				if(saz.currentTarget.transform.FindChild("EnemyVisionFront")) {
					saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
				}
				// Root motion is switched off so the target's animation cannot move it out of the
				// pose lined up above.
				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
				
				saz.currentTarget.GetComponent<Animator>().Play("GetInterrogatedAnim1");
				
				vtdc.SetInterrogationStart();
			}
		}
	}

	/// <summary>
	/// This is the counterpart of InterrogateAttackStart: it gives back stick input and drops the
	/// target, so saz cannot offer the same one again.
	/// </summary>
	public void InterrogationAttackEnd()
	{
		vtdc.SetInterrogationEnd();

		vtdc.receiveLeftStickInput = true;
		if(saz.currentTarget)
			saz.currentTarget = null;
	}

	/// <summary>
	/// The setup is the same as InterrogateAttackStart, but the standing gap is 0.7 and the
	/// takedown ends itself after 5 seconds.
	/// </summary>
	public void KnockOutAttackStart()
	{

		if(saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0) {
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
				vtdc.receiveLeftStickInput = false;
				
				gameObject.transform.LookAt(saz.currentTarget.transform);
				saz.currentTarget.transform.LookAt(gameObject.transform);
				saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 180, saz.currentTarget.transform.localEulerAngles.z);
				
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.7f);
				}
				else if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.4f);
				}
				
				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
				
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());
				
				if(saz.currentTarget.transform.FindChild("EnemyVisionFront")) {
					saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
				}
				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
				
				saz.currentTarget.GetComponent<Animator>().Play("GetKnockOutAnim1");
				
				vtdc.SetKnockoutStart();
				
				// Invoke finds the method by its name string, so KnockOutAttackEnd must keep
				// exactly this name.
				Invoke("KnockOutAttackEnd", 5f);
			
			}
		}

	}

	public void KnockOutAttackEnd()
	{
		vtdc.SetKnockoutEnd();
		vtdc.receiveLeftStickInput = true;
		if(saz.currentTarget)
			saz.currentTarget = null;
	}

	public void CounterKnockOutAttack()
	{
		CounterKnockOutAttack1Start();
	}

	/// <summary>
	/// The target is turned only 30 degrees off facing the player instead of 180, so the two stay
	/// roughly face to face. The standing gap is 0.5932034, the crouched gap is 0.3, and it ends
	/// after 3 seconds.
	/// </summary>
	public void CounterKnockOutAttack1Start()
	{
		
		
		if(saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0) {
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
				vtdc.receiveLeftStickInput = false;
				
				gameObject.transform.LookAt(saz.currentTarget.transform);
				
				saz.currentTarget.transform.LookAt(gameObject.transform);
				saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 30, saz.currentTarget.transform.localEulerAngles.z);
				
				
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.5932034f);
				}
				else if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.3f);
				}
				
				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());
				
				if(saz.currentTarget.transform.FindChild("EnemyVisionFront")) {
					saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
				}
				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
				
				// This blends in over 0.3 seconds, unlike the instant Play used by the knockout
				// and interrogation.
				saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOutAnim1",0.3f);
				vtdc.SetCounterKnockoutStart();
				
				Invoke("CounterKnockOutAttack1End", 3f);

			}
		}
	}

	/// <summary>
	/// This restores stick input and drops the target three seconds after the counter takedown
	/// starts.
	/// </summary>
	public void CounterKnockOutAttack1End()
	{
		vtdc.SetCounterKnockoutEnd();
		vtdc.receiveLeftStickInput = true;
		if(saz.currentTarget)
			saz.currentTarget = null;
	}

	/// <summary>
	/// Here the target keeps the yaw LookAt gives it, facing the player straight on. The gaps are 1
	/// standing and 0.8 crouched, and it ends after 2 seconds.
	/// </summary>
	public void CounterKnockOutAttack2Start()
	{
		
		if(saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0) {
			if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
				vtdc.receiveLeftStickInput = false;
				
				gameObject.transform.LookAt(saz.currentTarget.transform);
				
				saz.currentTarget.transform.LookAt(gameObject.transform);
				
				
				if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 1f);
				}
				else if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch") == true) {
					transform.Translate(0,0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.8f);
				}
				
				saz.currentTarget.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>());
				Destroy(saz.currentTarget.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>());
				Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
				Destroy(saz.currentTarget.GetComponent<Rigidbody>());
				
				if(saz.currentTarget.transform.FindChild("EnemyVisionFront")) {
					saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
				}
				saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
				
				// A zero-length CrossFade switches to the state at once.
				saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOut2Anim1",0f);
				vtdc.SetCounterKnockout2Start();
				Invoke("CounterKnockOutAttack2End", 2f);
				
			}
		}
	}

	public void CounterKnockOutAttack2End()
	{
		vtdc.SetCounterKnockout2End();
		vtdc.receiveLeftStickInput = true;
		if(saz.currentTarget)
			saz.currentTarget = null;
	}
}
