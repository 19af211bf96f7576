/*
 * Baton hits are counted on a prop, which breaks once its health runs out.
 */
using UnityEngine;

public class PropHealth : MonoBehaviour {

	public float propHealth;
	public GameObject[] enabledObjects;
	public GameObject[] disabledObjects;
	SpriteRenderer[] sprites;
	public bool isDestroyed;

	public AudioClip hitSound;
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		 
		// The hitting collider's grandparent must have a name containing baton_weapon, and hits
		// after the prop is destroyed are ignored.
		if( col.transform.parent != null && col.transform.parent.transform.parent != null && col.transform.parent.transform.parent.name.Contains("baton_weapon") == true && isDestroyed == false) {
			// Each hit while health is above 1 removes 0.5: for example, health 2 becomes 1.5 and
			// then 1, and the third hit breaks it. Breaking turns enabledObjects on and
			// disabledObjects off, and hides child sprites named radarSprite.
			if(propHealth > 1)
			{
				propHealth -= 0.5f;
				GetComponent<AudioSource>().PlayOneShot(hitSound);
			}
			else {
				for (int i = 0; i < enabledObjects.Length; i++) {
					enabledObjects[i].SetActive(true);
				}
				
				for (int i = 0; i < disabledObjects.Length; i++) {
					disabledObjects[i].SetActive(false);
				}
				
				sprites = GetComponentsInChildren<SpriteRenderer>();
				
				foreach(SpriteRenderer sr in sprites){
					
					if(sr.transform.name == "radarSprite") {
						sr.transform.gameObject.SetActive(false);
					}
				}
				
				isDestroyed = true;
			}
		}
		
	}
}
