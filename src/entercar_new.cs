/*
 * Lets the player walk up to a car and take control of it: trigger contact shows the door button
 * and points it at this object, and EnterExitCar runs a faded transition that calls DriveMode to
 * swap the player, cameras, UI, physics and scripts between walking and driving. GameManager and
 * UIController are found at Start and used by every later step, and this object's parent is
 * treated as the car root.
 */
using UnityEngine;
using System.Collections;

public class entercar_new : MonoBehaviour
{
	public UIController uicontroller;

	public GameManager gm;

	public GameObject[] CarWheels;

	private void Start()
	{
		// Found by object name, so the scene needs objects named exactly GameManager and
		// UIController; if either is absent, Find returns null and the GetComponent call throws.
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
	}

	public	void OnTriggerEnter(Collider col)
	{
		// Either tag shows the button; while the car is driven, DriveMode sets its tag to
		// PlayerCar.
		if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
		{
			uicontroller.EnterCarDoor_UI.SetActive(true);
			uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
		}
	}

	public	void OnTriggerExit(Collider col)
	{
		// Only the Player tag hides the button, so a PlayerCar-tagged collider leaving the trigger
		// leaves the button visible.
		if (col.gameObject.CompareTag("Player"))
		{
			uicontroller.EnterCarDoor_UI.SetActive(false);
			uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
		}
	}

	public void EnterExitCar(bool enter)
	{
		// Started by name, so StopCoroutine with the same string can stop it.
		StartCoroutine("EnterExit_Car_Transition", enter);
	}

	private IEnumerator EnterExit_Car_Transition(bool enter)
	{
		if (enter)
		{
			gm.minimapCam.SetActive(false);
			for (int i = 0; i < CarWheels.Length; i++)
			{
				// The wheel scripts are destroyed, not disabled, so exiting the car does not bring
				// them back.
				Destroy(CarWheels[i].GetComponent<TSSimpleCar_Wheel>());
			}
			// The panel tween runs for 0.7 s, the swap happens after that wait, the animation is
			// called again, and after another 0.7 s the duration is set back to 3 s.
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(0.7f);
			gm.minimapCam.SetActive(true);
			uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			// The player is parented to this object, so it moves with the car while DriveMode
			// keeps it inactive.
			gm.player.transform.parent = transform;
			// DriveMode receives this object's parent, whose Rigidbody and scripts it toggles.
			DriveMode(transform.parent.gameObject, true);
			yield return new WaitForSeconds(0.7f);
			uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);
			yield break;
		}
		gm.minimapCam.SetActive(false);
		uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(0.7f);
		gm.minimapCam.SetActive(true);
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		gm.player.transform.parent = null;
		DriveMode(transform.parent.gameObject, false);
		yield return new WaitForSeconds(0.7f);
		uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);
	}

	public	void DriveMode(GameObject car, bool enter)
	{
		if (enter)
		{
			gm.player.SetActive(false);
			// Drag and tag come from gm.currentCar, not the car argument, so gm.currentCar must
			// already point at this car's object: drag 0 while driven, 5 when left.
			gm.currentCar.transform.parent.GetComponent<Rigidbody>().drag = 0f;
			gm.currentCar.gameObject.tag = "PlayerCar";
			gm.player_Cam.GetComponent<Camera>().enabled = false;
			gm.player_Cam.GetComponent<AudioListener>().enabled = false;
			gm.car_Cam.SetActive(true);
			gm.car_Cam.GetComponent<EVP.VehicleCameraController>().target = transform.parent;
			gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform;
			// Clearing the parent, attaching to the car, zeroing the local position and pitching
			// 90° puts the minimap camera at the car's pivot, looking straight down.
			gm.minimapCam.transform.parent = null;
			gm.minimapCam.transform.parent = car.transform;
			gm.minimapCam.transform.localPosition = Vector3.zero;
			gm.minimapCam.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			uicontroller.vehicleControls.SetActive(true);
			uicontroller.InGameUI.SetActive(false);
			car.GetComponent<Rigidbody>().isKinematic = false;
			// Every MonoBehaviour on the car root is enabled here and disabled on exit, alongside
			// the isKinematic switch.
			MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts)
			{
				script.enabled = true;
			}
		}
		else
		{
			gm.player.SetActive(true);
			gm.minimapCam.transform.parent = null;
			gm.currentCar.transform.parent.GetComponent<Rigidbody>().drag = 5f;
			gm.currentCar.gameObject.tag = "TrafficCar";
			gm.car_Cam.SetActive(false);
			// On foot, the minimap camera rides on the player camera, 15 units along its local z
			// axis and pitched 34°.
			gm.minimapCam.transform.parent = gm.player_Cam.transform;
			gm.minimapCam.transform.localPosition = new Vector3(0f, 0f, 15f);
			gm.minimapCam.transform.localEulerAngles = new Vector3(34f, 0f, 0f);
			gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.player.transform;
			uicontroller.vehicleControls.SetActive(false);
			uicontroller.InGameUI.SetActive(true);
			car.GetComponent<Rigidbody>().isKinematic = true;
			MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts)
			{
				script.enabled = false;
			}
			gm.player_Cam.GetComponent<Camera>().enabled = true;
			gm.player_Cam.GetComponent<AudioListener>().enabled = true;
		}
	}

	private void Update()
	{
	}
}
