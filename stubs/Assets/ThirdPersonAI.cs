// Stand-in for Unity's Standard Assets third-person AI character: it steers the NavMeshAgent on
// its object to its target, so guards chase and patrol and pedestrians flee.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        public void SetTarget(Transform target) => this.target = target;

        void Update()
        {
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            if (target != null && agent && agent.enabled) agent.SetDestination(target.position);
        }
    }

    public class ThirdPersonCharacter : MonoBehaviour { }
}
