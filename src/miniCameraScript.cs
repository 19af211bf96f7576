using UnityEngine;

/// <summary>
/// Sits on the minimap camera; EnterCar and entercar_new give it the transform it follows, the car
/// or the player, and parent the camera to it.
/// </summary>
public class miniCameraScript : MonoBehaviour {

	public Transform MiniMapTarget;
}
