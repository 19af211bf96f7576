/*
 * Drives a NavMesh agent through an ordered array of waypoint objects by giving each waypoint's
 * transform to the AICharacterControl as its target. Each physics step checks whether the agent's
 * remaining distance has fallen to its stopping distance. On arrival it advances the index: it
 * either wraps to the first waypoint or, when not repeating, halts at the last waypoint or turns
 * toward a chosen stop waypoint. A triggerHit latch, cleared two seconds later by a coroutine,
 * keeps one arrival from advancing the route more than once.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class RunCirclesNavMesh : MonoBehaviour {

	public bool destroy;
	public float speed;
	public bool repeatWaypoints = true;
	public bool allowStop;
	public GameObject[] waypoint;
	
	public int previousWaypoint;
	public int currentWaypoint;
	public int stopWaypoint;

	public bool triggerHit;

	public UnityEngine.AI.NavMeshAgent nma;
	public AICharacterControl aicc;
	[HideInInspector]
	public float nmaStoppingDistance;

	void Start () {
		destroy = false;
		previousWaypoint = 0;
		currentWaypoint = 0;
		nma.speed = speed;
		aicc.target = waypoint[currentWaypoint].transform;
	}

	public void isStop(bool no){
		allowStop = no;
	}

	public void SetStopPoint(int no){
		stopWaypoint = no;
	}

	/// <summary>
	/// OnEnable runs on each enable as well as before Start, so re-enabling the component restarts
	/// the route from the first waypoint.
	/// </summary>
	void OnEnable(){
		previousWaypoint = 0;
		currentWaypoint = 0;
		nma.speed = speed;
		// The inspector stopping distance is saved before it is overridden with 1, so arrival is
		// judged at one unit from the waypoint.
		nmaStoppingDistance = nma.stoppingDistance;
		nma.stoppingDistance = 1;
		aicc.target = waypoint[currentWaypoint].transform;
	}

	void FixedUpdate () {

		if (nma.remainingDistance <= nma.stoppingDistance) {
		
			if (repeatWaypoints) {
				
				if (!triggerHit) {

					triggerHit = true;
					
					// Example with three waypoints: index 2 is the last one, so arriving there
					// sets previousWaypoint to 2 and currentWaypoint to 0, which restarts the
					// loop.
					if (currentWaypoint < waypoint.Length - 1) {

						previousWaypoint = currentWaypoint;
						currentWaypoint ++;
					}
					else {

						if (destroy) {

							Destroy (gameObject);
						}

						previousWaypoint = waypoint.Length - 1;
						currentWaypoint = 0;
					}
					
					aicc.target = waypoint[currentWaypoint].transform;

					StartCoroutine (ResetTriggerHit ());
				}
			}
		
			else {
				if (!triggerHit) {
					
					triggerHit = true;
					
					if (currentWaypoint < waypoint.Length - 1) {
					
					if(!allowStop){
						
						previousWaypoint = currentWaypoint;
						currentWaypoint ++;

						aicc.target = waypoint[currentWaypoint].transform;

						StartCoroutine (ResetTriggerHit ());
					}
					
					else if(allowStop){
							
							// With allowStop set, currentWaypoint stays unchanged, the agent heads
							// for stopWaypoint instead, and the component disables itself so that
							// FixedUpdate stops running.
							previousWaypoint = currentWaypoint;
							
							aicc.target = waypoint[stopWaypoint].transform;

							StartCoroutine (ResetTriggerHit ());
							
							this.enabled = false;
					}

				}
				
				else {
						// A non-repeating route that reaches its last waypoint clears the target,
						// disables this component and makes the Rigidbody kinematic.
						if (destroy) {
							Destroy (gameObject);
						}
						
						aicc.target = null;

						StartCoroutine (ResetTriggerHit ());
						
						enabled = false;
						GetComponent<Rigidbody>().isKinematic = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits two seconds of scaled game time before arming the arrival check again.
	/// </summary>
	IEnumerator ResetTriggerHit(){
	
		yield return new WaitForSeconds(2);
		triggerHit = false;
	}
}
