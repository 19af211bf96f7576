using UnityEngine;

/// <summary>
/// Silences the alarm at start; it stays off until something enables it.
/// </summary>
public class audioEnable : MonoBehaviour {
	public AudioSource alaram;



	// Use this for initialization
	void Start () {
		alaram.enabled = false;
			}
	
	// Update is called once per frame
	void Update () {
	}
}
