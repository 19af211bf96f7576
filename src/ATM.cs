/*
 * Hit shows an ATM being struck: it turns Colr gray, turns on the alarm, the particles and three
 * money objects, and hides Gm.
 */
using UnityEngine;

public class ATM : MonoBehaviour { 

	public int life;
	public GameObject alrm;
	public	GameObject particle;
	public	GameObject Colr;
	public	GameObject Money1;
	public	GameObject Money2;
	public	GameObject Money3;
	public	GameObject Gm;

	// Use this for initialization
	void Start () {
	}
	

	public void Hit () {
		Colr.GetComponent<MeshRenderer>().material.color = Color.gray;
		alrm.SetActive(true);
		particle.SetActive(true);
		Money1.SetActive(true);
		Money2.SetActive(true);
		Money3.SetActive(true);
		Gm.SetActive(false);
	}
}
