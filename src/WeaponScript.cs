/*
 * Fire plays the weapon's sound once and shows its muzzle flash; WeaponManagerScript reads damage
 * when it applies hits.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

	public int damage;
	public AudioClip fireSound;
	public GameObject muzzleFlash;
	// Use this for initialization
	void Start () {
	
	}

	public void Fire()
	{
		GetComponent<AudioSource>().PlayOneShot(fireSound);
		muzzleFlash.SetActive(true);
	}
}
