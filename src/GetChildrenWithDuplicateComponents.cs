/*
 * Start walks parentObject's whole hierarchy, including parentObject itself, and visits children
 * before their parent. Each object goes into public lists: those with more than one BoxCollider,
 * active ones with an enabled MeshRenderer but no collider, and those with a MeshCollider. The
 * first two lists also keep a running count.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetChildrenWithDuplicateComponents : MonoBehaviour
{

    public GameObject parentObject;
    public int objectsWithDoubleColliders_No;
    public int objects_WithNoCollider_WithMesh_No;
    public List<GameObject> objectsWithDoubleColliders;
    public List<GameObject> objects_WithNoCollider_WithMesh;

    public List<GameObject> objects_WithMeshColliders;

    void Start()
    {

        GetChildren(parentObject.transform);
    }


    void GetChildren(Transform t)
    {
        foreach (Transform child in t)
        {
            GetChildren(child);
        }

        if (t.gameObject.GetComponents<BoxCollider>().Length > 1)
        {
            objectsWithDoubleColliders.Add(t.gameObject);
            objectsWithDoubleColliders_No++;
        }

        if (t.gameObject.activeSelf && t.gameObject.GetComponent<MeshRenderer>() && t.gameObject.GetComponent<MeshRenderer>().enabled && t.gameObject.GetComponent<Collider>() == null)
        {
            objects_WithNoCollider_WithMesh.Add(t.gameObject);
            objects_WithNoCollider_WithMesh_No++;
        }


        if (t.gameObject.GetComponent<MeshCollider>())
        {
            objects_WithMeshColliders.Add(t.gameObject);
        }

    }
}
