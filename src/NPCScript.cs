using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

//This script is attached to the pedestrians
public class NPCScript : MonoBehaviour
{
    /// <summary>
    /// Cleared once the pedestrian starts running to a safe point, so a fleeing pedestrian is no
    /// longer chosen for shooting.
    /// </summary>
    public bool canBeTargeted = true; //This bool is used to check if the pedestrian can be chosen for shooting
    public GameManager gameManager;

    public bool isTargeted;

    //Stuff for afarid
    public Transform[]  safePoints;   //The game will itererate each element in this array for all the safe points
    /// <summary>
    /// Starts at -1 so the first random pick can never match it; only updated when more than one
    /// safe point exists.
    /// </summary>
    public int currentSafePoint = -1; //Store which safe point is already being taken

    public Animator animator;
    NavMeshAgent nma;
    HealthManager hm;
    AICharacterControl aicc;
    SpriteRenderer[]   sprites;

    public GameObject bloodParticle;

    public bool isDead;
    public bool isRunToSafe;

    //Instantiate Objects       -- Instantiate another gameobject when This enemy is killed
    public GameObject[] instantiateObject;
    public EnableAfter[] instantiateAfter;       //5
    public int[] numberOfEnemies1;

    //Enable another Object on death
    public GameObject[] enableObject;
    public EnableAfter[] enableAfter;       //5
    public int[] numberOfEnemies2;

    //Disable another Object on death
    public GameObject[] disableobject;
    public DisableAfter[]  disableAfter;       //5
    public int[] numberOfEnemies4;

    //Update arrow to indication; nothing reads these
    public bool       updateArrow;
    public EnableAfter updateAfter;          // 5
    public int numberOfEnemies3;


    //Miscellaneous
    public AudioClip[] getHitAudio;
    
    //Stuff for victim
    public GameObject[] partners;
    public bool partnersAlerted;

    //Level failed
    public bool levelFailIfKilled;

    /// <summary>
    /// Components are looked up only if present, so any of them may stay null; later code uses
    /// animator, aicc, nma and hm without checks.
    /// </summary>
    private void Start()
    { 
        //get animator
        if(GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }

        //get nav mesh adent
        if(GetComponent<NavMeshAgent>())
        {
            nma = GetComponent<NavMeshAgent>();
        }

        if (GetComponent<AICharacterControl>())
        {
            aicc = GetComponent<AICharacterControl>();
        }
        
        //get healthmanager
        if(GetComponent<HealthManager>())
        {
            hm = GetComponent<HealthManager>();
        }

        //Play the start animation when this enemy has a different animation to loop through other than idle.
        if(startAnim != string.Empty)
        {
            // Play jumps straight to the named state; the bool keeps the animator from falling
            // back to idle until a hit or a partner alert clears it.
            animator.SetBool("StartAnim", true);
            animator.Play(startAnim);
        }
        
    }

    /// <summary>
    /// Arrival check for a fleeing pedestrian: within 1 unit of its target it stops fleeing and, if
    /// the target is a guard, hands the player to that guard.
    /// </summary>
    private void FixedUpdate()
    {
        //If scared tell me & Alert other enemies

        if(isRunToSafe)
        {
            // Reads the target every step while fleeing; if the target has been cleared to null
            // this line throws.
            if(Vector3.Distance(transform.position, GetComponent<AICharacterControl>().target.transform.position) < 1f)
            {
                isRunToSafe = false;
                if(GetComponent<AICharacterControl>().target.GetComponent<EnemyAI>() != null)
                {
                    GetComponent<AICharacterControl>().target.GetComponent<EnemyAI>().playerDetected = true;
                    // The guard is pointed at the player and this pedestrian's target is cleared,
                    // so the handover happens only once.
                    GetComponent<AICharacterControl>().target.GetComponent<AICharacterControl>().target = gameManager.player.transform;
                    GetComponent<AICharacterControl>().target = null;
                }
            }
        }
       
    }

    
    /// <summary>
    /// /////////ANimation States/////////
    /// </summary>
    public void SetLevelFailed( bool val)
    {
        levelFailIfKilled = val;
    }

    /// <summary>
    /// Marks the pedestrian as aimed at so other code can tell it is being targeted.
    /// </summary>
    public void StartPanicAfraid()
    {
        isTargeted = true;
        animator.SetBool("PanicAfraid", true);
    }

    public void StopPanicAfraid()
    {
        isTargeted = false;
        animator.SetBool("PanicAfraid", false);
    }

   public void Stopkneeling()
   {
       isTargeted = false;
       animator.SetBool("Kneeling", false);
   }

   //called from the animator
    public void OutOfAim()
    {
       StopPanicAfraid();
    }

   public void OutOfAimKneeling()
   {
       Stopkneeling();
   }

   



    //Run to Safe point OR Spread in the crowd


    IEnumerator runToSafe()
    {
        // The 5 second delay gives the panic animation time to play before running; GetHit
        // restarts this timer on each hit.
        yield return new WaitForSeconds(5f);
        isRunToSafe = true;
        RunToSafePoint();   ///
    }

    /// <summary>
    /// Switches the pedestrian from panicking to fleeing toward one of its safe points.
    /// </summary>
    public void RunToSafePoint()
    {
        //Stop this enemy from being hit agian
        canBeTargeted = false;

        animator.SetBool("PanicStand", false);

        OutOfAim();

        //Chose a safe point
        int safePointIndex;
         //Checking if safe point array is more than one then select randomly from the safe point
        if (safePoints.Length > 1)
        {
             // Re-rolls until the pick differs from the last safe point used, so repeated flights
             // never reuse the same spot twice in a row.
             do
             {
                 safePointIndex = Random.Range(0, safePoints.Length); //choose new random save point from the array safe point
             } while (safePointIndex == currentSafePoint);//only assign the new save point if it doesnt exist already

             currentSafePoint = safePointIndex;//Assign the last used safe point to the last chosen safe point 
         }
         else
         {
             // With exactly one safe point it is always used; with an empty array the index below
             // throws.
             safePointIndex = 0; //if there is only one safe point then this would be the only one chosen
         }
        animator.SetBool("PanicStand", false);
        animator.SetBool("PanicAfraid", false);
        // The target is set only after both panic bools are cleared, so the animator leaves the
        // panic states as the agent starts moving.
        aicc.SetTarget(safePoints[safePointIndex]);//aicc is the AI behaviour for the pedestrians, targert is being set from the safe points
        // Fixed fleeing speed; the kill path later sets it to 0.
        nma.speed = 1.0f;
    }

    //Get hit stuff

    public void SetCanBeHit()
    {
        // Blocks further hits for 0.4 seconds; the coroutine is started by name so it can be found
        // again by that name.
        canBeHit = false;
        StartCoroutine("CanBeHit");
    }

    IEnumerator CanBeHit()
    {
        yield return new WaitForSeconds(0.4f);
        canBeHit = true;
    }

    public bool canBeHit = true;
    public string startAnim = string.Empty;

    /// <summary>
    /// Runs on every hit, even after death; the panic steps above the health check repeat on each
    /// call.
    /// </summary>
    public void GetHit(int damage, bool showBlood = true)
    {
        //Alert partners
        if (!partnersAlerted)
        {
            // Partners without an NPCScript are taken to be guards and must carry
            // AICharacterControl and EnemyAI, or this loop throws.
            for (int i = 0; i < partners.Length; i++)
            {
                if (partners[i].GetComponent<NPCScript>() != null)
                {
                    // A partner's own pending flight is cancelled so it stands panicking rather
                    // than running.
                    partners[i].GetComponent<NPCScript>().StopCoroutine("runToSafe");
                    partners[i].GetComponent<NPCScript>().isRunToSafe = false;
                    partners[i].GetComponent<NPCScript>().animator.SetBool("StartAnim",false);
                    partners[i].GetComponent<NPCScript>().animator.SetBool("PanicStand", true);
                }
                else
                {
                    
                    partners[i].GetComponent<AICharacterControl>().target = gameManager.player.transform;
                    partners[i].GetComponent<EnemyAI>().playerDetected = true;
                }
            }
            // Partners are alerted once per pedestrian, however many hits follow.
            partnersAlerted = true;
        }

        // Restarting by name resets the 5 second delay, so each new hit postpones the flight.
        StopCoroutine("runToSafe");
         isRunToSafe = false;
         StartCoroutine("runToSafe");

        animator.SetBool("StartAnim", false);
        animator.SetBool("PanicStand", true);
        animator.SetTrigger("GetHit");

        //Apply some damage to the enemy
        if (hm.health > 0)
        {
            if (showBlood)
            {
                //spwan blood if possible
                Instantiate(bloodParticle,new Vector3(transform.position.x +0.007f, transform.position.y+1.37f, transform.position.z - 0.13f), Quaternion.identity);
            }
            
			// Health may go below zero; the death check uses <= 0.
			hm.health -= damage;

            if(getHitAudio.Length>0)
            {
                GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0, getHitAudio.Length)]);
            }
        }

        // isDead makes the death steps run only once, even if more hits arrive.
        if (hm.health <= 0 && !isDead)
        {
            StopCoroutine("runToSafe"); //Stop all panicing stuff if the enemy is about to die.

            ////Level failed if ped died
            if (levelFailIfKilled)
            {
                // Level failure is delayed by 1 second through the game manager's coroutine.
                gameManager.StartCoroutine("LevelFailed", 1f);
            }

            isDead = true;
            // Untagging stops tag-based lookups from finding the corpse.
            gameObject.tag = "Untagged";

            if (GetComponent<PedestrianObject>())
            {
                GetComponent<PedestrianObject>().enabled = false;
            }

            //Instantiate objects on death
            for (int i = 0; i < instantiateObject.Length; i++)
            {
                // Each entry of instantiateAfter, enableAfter and disableAfter pairs with the same
                // index of its object array; a shorter array throws here.
                if (instantiateAfter[i] == EnableAfter.AllEnemiesKilled)
                {
                    // Compares counts with ==, so the object appears only if this death happens
                    // exactly when the counts match; no later death retries it.
                    if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                    {
                        GameObject spawned = Instantiate(instantiateObject[i]);
                        // Spawned 0.1 units above this pedestrian's position.
                        spawned.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                        spawned.SetActive(true);
                    }
                }
                else if (instantiateAfter[i] == EnableAfter.NumberOfEnemies)
                {
                    if (gameManager.enemiesDefeated == numberOfEnemies1[i])
                    {
                        GameObject spawned = Instantiate(instantiateObject[i]);
                        spawned.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                        spawned.SetActive(true);
                    }
                }
                else if (instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
                {
                    GameObject spawned = Instantiate(instantiateObject[i]);
                    spawned.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                    spawned.SetActive(true);
                }
            }

            //Enable objects on death
            for (int i = 0; i < enableObject.Length; i++)
            {
                if (enableAfter[i] == EnableAfter.AllEnemiesKilled)
                {
                    if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.NumberOfEnemies)
                {
                    if (gameManager.enemiesDefeated == numberOfEnemies2[i])
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.ThisEnemyKilled)
                {
                    enableObject[i].SetActive(true);
                }
            }

            //Disable objects on death
            for (int i = 0; i < disableobject.Length; i++)
            {
                if (disableAfter[i] == DisableAfter.AllEnemiesKilledDisableAfter)
                {
                    if (gameManager.enemiesDefeated == gameManager.levelEnemies)
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.NumberOfEnemiesDisableAfter)
                {
                    if (gameManager.enemiesDefeated == numberOfEnemies4[i])
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.ThisEnemyKilledDisableAfter)
                {
                    disableobject[i].SetActive(false);
                }
            }

			// Death animation starts before the movement components are turned off, so the body
			// stays where it fell.
			animator.SetBool("Dead",true);

			//if this enemy is using a RunCircles, change to TPS
			if(GetComponent<RunCirclesNavMesh>())
			{
				GetComponent<RunCirclesNavMesh>().enabled = false;
			}

			if(GetComponent<AICharacterControl>())
			{
				GetComponent<AICharacterControl>().enabled = false;
			}

			if (GetComponent<NavMeshAgent>()) 
			{
				// Speed is zeroed before the agent is disabled further down.
				GetComponent<NavMeshAgent>().speed = 0.0f;
            }

            if (GetComponent<CapsuleCollider>())
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }

            if (GetComponent<NPCScript>())
            {
                // Disabling this script stops FixedUpdate; the code below in this call still runs.
                GetComponent<NPCScript>().enabled = false;
            }

            if (GetComponent<NavMeshAgent>())
            {
                GetComponent<NavMeshAgent>().enabled = false;
            }

            // Kinematic so physics no longer pushes the body.
            if (GetComponent<Rigidbody>())
                GetComponent<Rigidbody>().isKinematic = true;

            //hide radar sprites since ped is deaD
            sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < sprites.Length; i++)
            {
                // Only children named exactly "radarSprite" are hidden; other sprites stay
                // visible.
                if (sprites[i].transform.name == "radarSprite")
                {
                    sprites[i].transform.gameObject.SetActive(false);
                }
            }
			
        }

    }

    //This funciton is used to call GetHit from the Anaimation
    public void CallGetHitFromAnimator()
    {
        // 1000 damage is meant to kill in one call; no blood is shown for animation or car kills.
        GetHit(1000, false);
    }

	void OnTriggerEnter(Collider col)
	{
        // Being hit by the player's car kills at once.
        if (col.gameObject.CompareTag("PlayerCar"))
        {
            GetHit(1000, false);
        }
    }


    /// <summary>
    ///These Instantiate an object(panic sign/ red arrow) uop on Death
    /// </summary>
	public enum EnableAfter
	{
		/// <summary>
		/// The numeric values only label the choices; the checks compare members, not numbers.
		/// </summary>
		AllEnemiesKilled = -1,
		ThisEnemyKilled = 0,
		NumberOfEnemies = 1, 
	};


	public enum DisableAfter
	{
		AllEnemiesKilledDisableAfter = -1,
		ThisEnemyKilledDisableAfter = 0,
		NumberOfEnemiesDisableAfter = 1, 
	};

}
