using UnityEngine;

public class throw_Item : MonoBehaviour
{
	private void Start()
	{
		// One impulse along world axes at spawn, so the item leaves at once with that velocity per
		// unit mass.
		GetComponent<Rigidbody>().AddForce(0.5f, 0f, 10f, ForceMode.Impulse);
	}

	private void Update()
	{
	}
}
