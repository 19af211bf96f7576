using UnityEngine;

/// <summary>
/// Health of a guard or pedestrian; hits lower it and zero or less means dead.
/// </summary>
public class HealthManager : MonoBehaviour {

	public float health = 100f;
}
