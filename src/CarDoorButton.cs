/*
 * Moves the player into or out of a car. On entry (val true) currentCar is stored on the
 * GameManager; on exit it is read back from there, so an exit acts on the car entered last. A car
 * with EnterCar handles the switch itself. Otherwise currentCar's parent is a traffic car, which
 * on entry is detached, retagged PlayerCar and made physical, loses its traffic components and
 * gets its vehicle controller.
 */
using UnityEngine;

public class CarDoorButton : MonoBehaviour {

	public GameObject currentCar;

	// Use this for initialization
	void Start () {
	
	}

	public void enterexit (bool val) {
		
		if (val == true) {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().currentCar = currentCar;
		} else if (val == false) {
			currentCar = GameObject.Find ("GameManager").GetComponent<GameManager> ().currentCar;
		}

		//Player Car
		if(currentCar.GetComponent<EnterCar>())
		{
			currentCar.GetComponent<EnterCar>().EnterExitCar(val);
		}//Traffic Car
		else
		{
			if(val)
			{
				Debug.Log(currentCar.transform.parent);
				// Detaches the car root from its traffic parent so it moves freely in world space.
				currentCar.transform.parent.gameObject.transform.parent = null;
				currentCar.transform.parent.tag = "PlayerCar";
				// Kinematic off and zero drag let the vehicle controller drive the car through
				// physics.
				currentCar.transform.parent.GetComponent<Rigidbody> ().isKinematic = false;
				currentCar.transform.parent.GetComponent<Rigidbody> ().drag = 0f;

				Destroy(currentCar.transform.parent.GetComponent<TSSimpleCar>());
				Destroy(currentCar.transform.parent.GetComponent<TSTrafficAI>());
				Destroy(currentCar.transform.parent.GetComponent<TSNavigation>());
				// Destroy waits for the end of the frame, so each anti-roll bar is taken from the list.
				foreach (TSAntiRollBar antiRollBar in currentCar.transform.parent.GetComponents<TSAntiRollBar>())
					Destroy(antiRollBar);

				currentCar.transform.parent.GetComponent<EVP.VehicleController>().enabled = true;

			}else{
				// On exit only the controller is turned off; the car keeps its PlayerCar tag and
				// its physics.
				currentCar.transform.parent.GetComponent<EVP.VehicleController>().enabled = false;
			}

			currentCar.GetComponent<entercar_new>().EnterExitCar(val);
		}
	}
}
