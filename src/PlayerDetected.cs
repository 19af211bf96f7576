/*
 * Turns this trigger volume into a detection zone that switches one enemy from patrolling or
 * idling into chasing the player. When the player enters, Camera zones alert at once, while
 * FrontVision and RunOnSight zones set castLine so that FixedUpdate draws a line from the enemy to
 * the player each physics step and alerts when nothing blocks it. RearVision zones are checked in
 * OnTriggerStay instead, every frame the player is inside. castLine and hit are shared between the
 * trigger callbacks, FixedUpdate and AlertEnemy, and each alert path ends by deactivating this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;


//This sript is called when the pedestrian detects the player.
public class PlayerDetected : MonoBehaviour
{
    /// <summary>
    /// AlertEnemy and OnTriggerStay take the NavMeshAgent, Rigidbody, Animator, AICharacterControl
    /// and EnemyAI from this object, and its position is where the line check starts.
    /// </summary>
    public GameObject parentEnemyObject;  //The gameobject of the pedestrian which will be detecting the player
    public GameObject[] enemiesAll;
    /// <summary>
    /// FrontVision and RunOnSight need a clear line to the player, Camera alerts on entry, and
    /// RearVision alerts from OnTriggerStay unless the player crouches.
    /// </summary>
    public enum VisionType {FrontVision, RearVision, Camera, RunOnSight};
    public VisionType visionType;
    
    public GameObject caughtText; //This gameobject should always be disabled and on detection should be turned on
    /// <summary>
    /// Destination given to the enemy's AICharacterControl in the RunOnSight case, in place of the
    /// player.
    /// </summary>
    public Transform runOnSightTarget;   

	/// <summary>
	/// Start fills this from the GameManager's player. Rear vision reads its vtdc.crouch flag, and
	/// the Camera case chases its transform.
	/// </summary>
	public PlayerScript playerScript;

    /// <summary>
    /// OnTriggerEnter sets this and OnTriggerExit clears it for every type except RearVision. While
    /// it is true, FixedUpdate runs the line check.
    /// </summary>
    public bool castLine;
    /// <summary>
    /// Filled by the linecast. The FrontVision case reads hit.collider as the chase target, so that
    /// case expects the line check to have run first.
    /// </summary>
    public RaycastHit hit;
    // Use this for initialization
    void Start()
    {
		// Needs a scene object named exactly GameManager, and the lookup runs only once, here.
		playerScript = GameObject.Find ("GameManager").GetComponent<GameManager>().player.GetComponent<PlayerScript>();

    }

    private void FixedUpdate()
    {
        if (castLine)
        {
            // The line runs from 1.3 units above the enemy's pivot to 0.6 units above the player's
            // pivot. Linecast reports only the first collider it crosses, so anything in between
            // blocks detection.
            if (Physics.Linecast(new Vector3(parentEnemyObject.transform.position.x, parentEnemyObject.transform.position.y + 1.3f, parentEnemyObject.transform.position.z), new Vector3(playerScript.gameObject.transform.position.x, playerScript.gameObject.transform.position.y + 0.6f, playerScript.gameObject.transform.position.z), out hit))
            {
                // Only a first hit tagged Player alerts. Because the check repeats every physics
                // step, the alert fires as soon as the view clears.
                if (hit.collider.CompareTag("Player"))
                {
                    AlertEnemy();
                }
            }
        }
    }

    //called from above or if we can see the player
    public void AlertEnemy()
    {
        if (visionType == VisionType.FrontVision)
        {
            //handle vision front case

            if (parentEnemyObject.GetComponent<RunCirclesNavMesh>())
            {
                // The agent's stopping distance is copied from RunCirclesNavMesh before that
                // script is switched off, and only if the script was still running.
                if (parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled)
                {
                    parentEnemyObject.GetComponent<NavMeshAgent>().stoppingDistance = parentEnemyObject.GetComponent<RunCirclesNavMesh>().nmaStoppingDistance;
                    parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
                }
            }
            // Turning off isKinematic lets physics move the body again once the chase begins.
            parentEnemyObject.GetComponent<Rigidbody>().isKinematic = false;
            parentEnemyObject.GetComponent<Animator>().SetBool("StartAnim", false);
            parentEnemyObject.GetComponent<AICharacterControl>().enabled = true;
            parentEnemyObject.GetComponent<AICharacterControl>().target = hit.collider.gameObject.transform;
            parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
            parentEnemyObject.GetComponent<EnemyAI>().AlertPartners();
            parentEnemyObject.GetComponent<NavMeshAgent>().enabled = true;
            parentEnemyObject.GetComponent<NavMeshAgent>().speed = 0.8f;

            // Deactivating the detector stops its trigger and FixedUpdate callbacks, so the alert
            // runs once.
            gameObject.SetActive(false);

        }
        else if (visionType == VisionType.Camera)
        {
            Debug.Log("CAmera");
            // Needs an AudioSource on this same object.
            GetComponent<AudioSource>().Play();

            // Level failure starts here with 1 as its argument, whether or not the camera has an
            // enemy to send.
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed", 1f);

            caughtText.SetActive(true);

            Debug.Log(parentEnemyObject.name);
            // A camera whose parent has no AICharacterControl only fails the level and hides
            // itself. Otherwise the parent chases the player's own transform, since this case
            // needs no linecast hit.
            if (parentEnemyObject.GetComponent<AICharacterControl>())
            {
                if (parentEnemyObject.GetComponent<RunCirclesNavMesh>())
                {
                    if (parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled)
                    {
                        parentEnemyObject.GetComponent<NavMeshAgent>().stoppingDistance = parentEnemyObject.GetComponent<RunCirclesNavMesh>().nmaStoppingDistance;
                        parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
                    }
                }
                parentEnemyObject.GetComponent<Rigidbody>().isKinematic = false;
                parentEnemyObject.GetComponent<Animator>().SetBool("StartAnim", false);
                parentEnemyObject.GetComponent<AICharacterControl>().enabled = true;
                parentEnemyObject.GetComponent<AICharacterControl>().target = playerScript.transform;
                parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
                parentEnemyObject.GetComponent<EnemyAI>().AlertPartners();
                parentEnemyObject.GetComponent<NavMeshAgent>().enabled = true;
                parentEnemyObject.GetComponent<NavMeshAgent>().speed = 0.8f;

                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }

        }
        else if (visionType == VisionType.RunOnSight)
        {
            Debug.Log("Inside");
            // Level failure starts with 2. The enemy goes to runOnSightTarget at speed 1 without
            // AICharacterControl or the agent being re-enabled, so both must already be active.
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed", 2f);

            Debug.Log(parentEnemyObject.name);
            if (parentEnemyObject.GetComponent<AICharacterControl>())
            {
                parentEnemyObject.GetComponent<Animator>().SetBool("StartAnim", false);
                parentEnemyObject.GetComponent<AICharacterControl>().target = runOnSightTarget;
                parentEnemyObject.GetComponent<NavMeshAgent>().speed = 1f;
                caughtText.GetComponent<Text>().text = "You were seen !"; // Different message for different spotting.
                caughtText.SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }


    //The player entering the area starts the line check, or alerts at once for cameras.
    private void OnTriggerEnter(Collider col)
    {       
        // RearVision is left out here because OnTriggerStay handles it.
        if (col.gameObject.CompareTag("Player") && visionType != VisionType.RearVision)
        {
            Debug.Log("Collided");
            if (visionType == VisionType.Camera )
            {
                AlertEnemy();
            }
            else
            {
                castLine = true;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Debug.Log("CollidedEnter");
            if (visionType != VisionType.RearVision)
            {
                castLine = false;
            }
        }
    }


    //vision behind
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Debug.Log("The Stay_under");
            // Checked on every frame the player is inside, so a player who stands up or drops the
            // PoliceDisguise name while in the zone is still caught.
            if (visionType == VisionType.RearVision)
            {
				if (!playerScript.vtdc.crouch && col.gameObject.name != "PoliceDisguise")
                {

					//handle rear vision case

                    if (parentEnemyObject.GetComponent<RunCirclesNavMesh>())
                    {
                        if (parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled)
                        {
                            parentEnemyObject.GetComponent<NavMeshAgent>().stoppingDistance = parentEnemyObject.GetComponent<RunCirclesNavMesh>().nmaStoppingDistance;
                            parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
                        }
                    }
                    parentEnemyObject.GetComponent<Rigidbody>().isKinematic = false;
                    parentEnemyObject.GetComponent<Animator>().SetBool("StartAnim", false);
                    parentEnemyObject.GetComponent<AICharacterControl>().enabled = true;
                    // The chase target is the colliding player object itself.
                    parentEnemyObject.GetComponent<AICharacterControl>().target = col.gameObject.transform;
                    parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
                    parentEnemyObject.GetComponent<EnemyAI>().AlertPartners();
                    parentEnemyObject.GetComponent<NavMeshAgent>().enabled = true;
                    parentEnemyObject.GetComponent<NavMeshAgent>().speed = 0.8f;
                    gameObject.SetActive(false);

                }

            }
            
        }
    }

  
}
