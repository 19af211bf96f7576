/*
 * A car's trigger shows the enter-door button when a "Player" or "PlayerCar" collider is in range
 * and stores this car on it; EnterExitCar then runs a coroutine that does the swap behind a screen
 * fade. The coroutine toggles the enter or exit object lists, parents or unparents the player, and
 * calls DriveMode. DriveMode switches between walking and driving: player active state, player
 * camera and listener, car camera target, minimap camera parent, controller objects, the car's
 * Rigidbody and every script on the car root. Start must find objects named "GameManager" and
 * "UIController" before any trigger or transition runs.
 */
using UnityEngine;
using System.Collections;
using EVP;

public class EnterCar : MonoBehaviour
{
    public UIController uicontroller;
    public GameManager gm;
    /// <summary>
    /// Switched on by DriveMode when entering and off when leaving; this array is separate from the
    /// one on GameManager.
    /// </summary>
    public GameObject[] carControllers;

    /// <summary>
    /// In each of these lists, an object with an EasyTween gets its open/close animation toggled
    /// instead of SetActive, so its result flips from whatever state it is in.
    /// </summary>
    public GameObject[] enabledObjects_Enter;
    public GameObject[] disabledObjects_Enter;
    public GameObject[] enabledObjects_Exit;


    public GameObject[] disabledObjects_Exit;
    void Start()
    {
        // GameObject.Find returns null when no object has that exact name, and GetComponent on
        // that null throws.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();

    }


    /// <summary>
    /// A "Player" or "PlayerCar" collider shows the door button and hides it again on exit.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
        {
            uicontroller.EnterCarDoor_UI.SetActive(true);
            uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = gameObject;
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerCar"))
        {
            uicontroller.EnterCarDoor_UI.SetActive(false);
            // With currentCar cleared, the door button has no car to act on until the trigger is
            // entered again.
            uicontroller.EnterCarDoor_UI.GetComponent<CarDoorButton>().currentCar = null;
        }
    }

    public void EnterExitCar(bool enter)
    {
        // The coroutine is started by its name as a string, so the string must match the method
        // name exactly.
        StartCoroutine("EnterExit_Car_Transition", enter);
      
    }


    public void DriveMode(GameObject car, bool enter)
    {
        if (enter == true)
        {
            // The obstacle is off while driving and back on once the car is parked.
            transform.root.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = false;
            // Hiding the character and turning off the on-foot camera and its listener stops that
            // view rendering and hearing while driving.
            gm.player.SetActive(false);
            gm.player_Cam.GetComponent<Camera>().enabled = false;
            gm.player_Cam.GetComponent<AudioListener>().enabled = false;
       
            // The car camera follows the root of the hierarchy, which is the whole car rather than
            // the child object holding this trigger.
            gm.car_Cam.GetComponent<VehicleCameraController>().target = gameObject.transform.root;
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = car.transform;
 
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.transform.parent = car.transform;
            gm.minimapCam.transform.localPosition = Vector3.zero;
            // Placed at the car's origin with a 90-degree pitch, the minimap camera looks straight
            // down on the car.
            gm.minimapCam.transform.localEulerAngles = new Vector3(90, 0, 0);
       
            // Runs for every index from 0 to Length - 1; an empty array does nothing.
            for (int i = 0; i <= carControllers.Length - 1; i++)
            {

                carControllers[i].SetActive(true);
      
            }
            // A non-kinematic body lets physics move the car, and every MonoBehaviour on the car
            // root is switched on, whatever its type.
            car.GetComponent<Rigidbody>().isKinematic = false;
            MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                script.enabled = true;
            }

        }
        else
        {
            // Reverses the enter branch; the minimap camera goes back under the player camera, 15
            // units ahead and tilted 34 degrees.
            transform.root.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = true;
            gm.player.SetActive(true);
            gm.minimapCam.transform.parent = null;
            gm.minimapCam.transform.parent = gm.player_Cam.transform;
            gm.minimapCam.transform.localPosition = new Vector3(0, 0, 15f);
            gm.minimapCam.transform.localEulerAngles = new Vector3(34f, 0, 0);
            gm.minimapCam.GetComponent<miniCameraScript>().MiniMapTarget = gm.player.transform;
   
            for (int i = 0; i <= carControllers.Length - 1; i++)
            {
                carControllers[i].SetActive(false);
          
            }
   
            
            // A kinematic body with all its scripts off keeps the parked car still and stops its
            // controllers.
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



    /// <summary>
    /// Timeline: the fade is set to 0.7 s and toggled to cover the screen, then a 0.7 s wait; the
    /// swap happens while covered, the fade is toggled again to reveal, and after another 0.7 s the
    /// duration is set to 3 s. The minimap camera is off only while the screen is covered.
    /// </summary>
    IEnumerator EnterExit_Car_Transition(bool enter)
    {
        if (enter == true)
        {
            gm.minimapCam.SetActive(false);

            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0.7f);

            gm.minimapCam.SetActive(true);

            foreach (GameObject o in enabledObjects_Enter)
            {

                if (o.GetComponent<EasyTween>() != null)
                {
                    o.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    o.SetActive(true);
                }
            }

            foreach (GameObject o in disabledObjects_Enter)
            {
                if (o.GetComponent<EasyTween>() != null)
                {
                    o.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    o.SetActive(false);
                }
            }


            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            // Parenting the player to this object carries the inactive character along with the
            // car.
            gm.player.transform.parent = transform;
            DriveMode(transform.root.gameObject, true);

            // Waits out the 0.7 s reveal before the fade duration is changed, so the running
            // animation keeps its short length.
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);


        }
        else
        {
            gm.minimapCam.SetActive(false);

            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            yield return new WaitForSeconds(0.7f);

            gm.minimapCam.SetActive(true);

            foreach (GameObject o in enabledObjects_Exit)
            {
                if (o.GetComponent<EasyTween>() != null)
                {
                    o.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    o.SetActive(true);
                }
            }

            foreach (GameObject o in disabledObjects_Exit)
            {
                if (o.GetComponent<EasyTween>() != null)
                {
                    o.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
                else
                {
                    o.SetActive(false);
                }
            }
            uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            // Setting the parent keeps world position, so the player reappears where the car
            // stopped before DriveMode reactivates it.
            gm.player.transform.parent = null;
            DriveMode(transform.root.gameObject, false);
            yield return new WaitForSeconds(0.7f);
            uicontroller.FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(3f);

        }

    }
}
