/*
 * Turns this trigger into a detection zone that sends one enemy after the player. On entry, a
 * Camera zone alerts at once and other zones start a per-physics-step line check from the enemy's
 * head height to the player. A RearVision zone alerts while the player stays inside without
 * crouching and is not named PoliceDisguise. AlertEnemy changes the enemy according to visionType.
 * The Camera case disables only this object's MeshCollider, while the FrontVision, RunOnSight and
 * RearVision paths deactivate the whole GameObject.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerDetectednew : MonoBehaviour
{
    /// <summary>
    /// The enemy being switched over. It must carry the Rigidbody, Animator, AICharacterControl,
    /// EnemyAI and NavMeshAgent components that the alert paths fetch.
    /// </summary>
    public GameObject parentEnemyObject;
    public GameObject[] enemiesAll;
    public enum VisionType { FrontVision, RearVision, Camera, RunOnSight };
    public VisionType visionType;

    public GameObject caughtText;
    /// <summary>
    /// Target used in place of the player when a RunOnSight zone fires.
    /// </summary>
    public Transform runOnSightTarget;
    /// <summary>
    /// Set once in Start. Its vtdc.crouch flag gates rear vision, and its transform is the Camera
    /// chase target.
    /// </summary>
    public PlayerScript playerScript;

    /// <summary>
    /// True only between enter and exit for non-rear zones, and FixedUpdate casts only while it is
    /// set.
    /// </summary>
    public bool castLine;
    /// <summary>
    /// Written by Linecast, and read by the FrontVision case for the chase target.
    /// </summary>
    public RaycastHit hit;


    void Start()
    {
        playerScript = GameObject.Find("GameManager").GetComponent<GameManager>().player.GetComponent<PlayerScript>();
    }

    private void FixedUpdate()
    {
        if (castLine)
        {
			// Runs from 1.3 units above the enemy to 0.6 units above the player. The first
			// collider crossed is the only one reported.
			if (Physics.Linecast(new Vector3(parentEnemyObject.transform.position.x, parentEnemyObject.transform.position.y + 1.3f, parentEnemyObject.transform.position.z), new Vector3(playerScript.gameObject.transform.position.x, playerScript.gameObject.transform.position.y + 0.6f, playerScript.gameObject.transform.position.z), out hit))
            {
                // Any other first hit, such as a wall, means the player is hidden on this step,
                // and the check repeats next step.
                if (hit.collider.CompareTag("Player"))
                {
                    AlertEnemy();
                }
            }
        }
    }


    public void AlertEnemy()
    {
        Debug.Log("Alert");
        if (visionType == VisionType.FrontVision)
        {
            if (parentEnemyObject.GetComponent<RunCirclesNavMesh>())
            {
                // The stopping distance is taken from RunCirclesNavMesh only if that patrol script
                // is still enabled, and then the script is turned off.
                if (parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled)
                {
                    parentEnemyObject.GetComponent<NavMeshAgent>().stoppingDistance = parentEnemyObject.GetComponent<RunCirclesNavMesh>().nmaStoppingDistance;
                    parentEnemyObject.GetComponent<RunCirclesNavMesh>().enabled = false;
                }
            }
            parentEnemyObject.GetComponent<Rigidbody>().isKinematic = false;
            parentEnemyObject.GetComponent<Animator>().SetBool("StartAnim", false);
            parentEnemyObject.GetComponent<AICharacterControl>().enabled = true;
            // Uses the player collider found by the last linecast.
            parentEnemyObject.GetComponent<AICharacterControl>().target = hit.collider.gameObject.transform;
            parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
            parentEnemyObject.GetComponent<EnemyAI>().AlertPartners();
            parentEnemyObject.GetComponent<NavMeshAgent>().enabled = true;
            parentEnemyObject.GetComponent<NavMeshAgent>().speed = 0.8f;
            gameObject.SetActive(false);

        }
        else if (visionType == VisionType.Camera)
        {
            Debug.Log("CAmera");
            GetComponent<AudioSource>().Play();

            // Starts level failure on the GameManager with 1 before checking whether the camera
            // has an enemy to send.
            GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed", 1f);

			caughtText.SetActive(true);
            Debug.Log("Caught true");

			Debug.Log(parentEnemyObject.name);
            // The parent is sent after the player only when it has AICharacterControl. Without
            // one, the camera just stops detecting.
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
                
                // Only the MeshCollider is switched off, so this object and any child stay active
                // and no further trigger events come from that collider.
                gameObject.GetComponent<MeshCollider>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<MeshCollider>().enabled = false;
            }

        }
        else if (visionType == VisionType.RunOnSight)
        {
            // Level failure starts with 2. The enemy is redirected to runOnSightTarget at speed 1,
            // and AICharacterControl and the agent are not re-enabled.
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

    private void OnTriggerEnter(Collider col)
    {
        // RearVision zones ignore entry because their check runs in OnTriggerStay.
        if (col.gameObject.CompareTag("Player") && visionType != VisionType.RearVision)
        {
            Debug.Log("Collided");
            if (visionType == VisionType.Camera)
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
            Debug.Log("CollidedE");
			// Clears the line check when the player leaves. RearVision never sets castLine, so it
			// is skipped.
			if (visionType != VisionType.RearVision) {
				castLine = false;
			}

        }
    }


    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("Player") && visionType == VisionType.RearVision)
        {

			// Crouching or a player object named PoliceDisguise avoids detection, and the test
			// repeats on every stay frame.
			if(!playerScript.vtdc.crouch && col.gameObject.name != "PoliceDisguise")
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
                // The enemy chases the colliding player object.
                parentEnemyObject.GetComponent<AICharacterControl>().target = col.gameObject.transform;
                parentEnemyObject.GetComponent<EnemyAI>().playerDetected = true;
                parentEnemyObject.GetComponent<EnemyAI>().AlertPartners();
                parentEnemyObject.GetComponent<NavMeshAgent>().enabled = true;
                parentEnemyObject.GetComponent<NavMeshAgent>().speed = 0.8f;
                // Deactivation ends further stay checks, so the rear alert fires once.
                gameObject.SetActive(false);

            }

        }
    }

}
