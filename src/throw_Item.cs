using UnityEngine;

public class throw_Item : MonoBehaviour
{
	private void Start()
	{
		// One force along world axes at spawn. Default ForceMode.Force applies it for a single
		// physics step.
		GetComponent<Rigidbody>().AddForce(0.5f, 0f, 10f);
	}

	private void Update()
	{
	}
}
