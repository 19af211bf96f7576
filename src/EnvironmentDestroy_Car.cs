/*
 * When the car hits an object whose name contains "_lamps_" and that has no Rigidbody, the object
 * is moved to layer 0, made non-static and given a Rigidbody with no drag, so physics can knock it
 * over.
 */
using UnityEngine;

public class EnvironmentDestroy_Car : MonoBehaviour
{

    void Start()
    {

    }

    void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.name.Contains("_lamps_") && !col.gameObject.GetComponent<Rigidbody>())
        {
            col.gameObject.layer = 0;
            col.gameObject.isStatic = false;
            Rigidbody rg = col.gameObject.AddComponent<Rigidbody>();
            rg.drag = 0;
        }

    }
}
