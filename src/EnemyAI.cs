using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

//This script is attached to the guards
public class EnemyAI : MonoBehaviour
{
    public GameManager gameManager;
    public GameObject bloodParticle;

    public bool isDead;
    public bool playerDetected;

    //Other guards that come for the player when this one is hit
    public GameObject[] partners;
    public bool partnersAlerted;

    Animator animator;
    HealthManager hm;

    private void Start()
    {
        animator = GetComponent<Animator>();
        hm = GetComponent<HealthManager>();
    }

    /// <summary>
    /// Hits only count while alive; the first one alerts the partners, the one that takes health to
    /// zero or less kills this guard once and counts it for the level.
    /// </summary>
    public void GetHit(int damage, bool showBlood)
    {
        if (isDead)
        {
            return;
        }

        if (!partnersAlerted)
        {
            AlertPartners();
        }

        animator.SetTrigger("GetHit");

        if (showBlood)
        {
            Instantiate(bloodParticle, new Vector3(transform.position.x + 0.007f, transform.position.y + 1.37f, transform.position.z - 0.13f), Quaternion.identity);
        }

        hm.health -= damage;

        if (hm.health <= 0)
        {
            isDead = true;
            animator.SetBool("Dead", true);

            if (GetComponent<RunCirclesNavMesh>())
            {
                GetComponent<RunCirclesNavMesh>().enabled = false;
            }

            if (GetComponent<AICharacterControl>())
            {
                GetComponent<AICharacterControl>().enabled = false;
            }

            if (GetComponent<NavMeshAgent>())
            {
                GetComponent<NavMeshAgent>().speed = 0.0f;
                GetComponent<NavMeshAgent>().enabled = false;
            }

            if (GetComponent<CapsuleCollider>())
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }

            gameManager.EnemyKilled();
        }
    }

    /// <summary>
    /// Sends every partner guard after the player, as NPCScript does for the guards among its
    /// partners.
    /// </summary>
    public void AlertPartners()
    {
        for (int i = 0; i < partners.Length; i++)
        {
            partners[i].GetComponent<AICharacterControl>().target = gameManager.player.transform;
            partners[i].GetComponent<EnemyAI>().playerDetected = true;
        }
        partnersAlerted = true;
    }
}
