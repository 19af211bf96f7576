/*
 * When a collider tagged NPC enters this trigger, turns CArcolor gray and plays the explosion clip
 * once at 0.1 volume; every entering collider's name is logged first.
 */
using UnityEngine;

public class Carcolor : MonoBehaviour {

	public GameObject CArcolor;

	private AudioSource bomb;

	// Use this for initialization
	void Start ()
	{
		bomb = GetComponent<AudioSource>();
	}

	public AudioClip explosion;

	void OnTriggerEnter (Collider col) {
		Debug.Log("Bomb");
		Debug.Log(col.gameObject.name);
		if(col.gameObject.CompareTag("NPC"))
		{
			Debug.Log("Color");
			CArcolor.GetComponent<MeshRenderer>().material.color = Color.gray;
			bomb.PlayOneShot(explosion , 0.1f);
		}
	}
}
