/*
 * Sets this object up as a trigger volume linked to a PedestrianNode. Awake fills m_node from a
 * PedestrianNode on the same object when none is assigned, turns off gravity on the required
 * Rigidbody and makes the collider a trigger. Because of ExecuteInEditMode, Awake also runs in the
 * editor, so these settings are applied there as well.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class PedestrianVehicleCheckTrigger : MonoBehaviour
{
	public PedestrianNode m_node;
	
	//-------------------------------------------------------------------------
	public PedestrianVehicleCheckTrigger()
	{
	}

	//-------------------------------------------------------------------------
	void Awake()
	{	
		if (!m_node && GetComponent<PedestrianNode> ())
		{
			m_node = GetComponent<PedestrianNode>();
		}	

		if (GetComponent<Rigidbody> ())
		{
			GetComponent<Rigidbody> ().useGravity = false;
		}		
		
		if (GetComponent<Collider> ())
		{
			GetComponent<Collider> ().isTrigger = true;
		}		
	}
		
	//-------------------------------------------------------------------------
	void OnTriggerEnter(Collider a_obj)
	{
		if (!m_node)
		{
			return;
		}
	}
	
	//-------------------------------------------------------------------------
	void OnTriggerExit(Collider a_obj)
	{
		if (!m_node)
		{
			return;
		}
	}
}
