/*
 * Each frame, moves and rotates the object by per-second rates scaled by deltaTime, but only while
 * Time.timeScale is exactly 1. direction multiplies only the z translation, e.g. z 4 with
 * direction -1 gives 4 units per second backward.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour {

	public bool translate;
	public Vector3 translation;
	public bool rotate;
	public Vector3 rotation;
	public float direction = 1;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (translate == true && Time.timeScale == 1) {
			transform.Translate (translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
		}

		if (rotate == true && Time.timeScale == 1) {
			transform.Rotate (rotation.x * Time.deltaTime, rotation.y * Time.deltaTime, rotation.z * Time.deltaTime);
		}
	}
}
