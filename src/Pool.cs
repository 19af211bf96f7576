/*
 * Keeps a fixed-size array of inactive copies of one prefab and hands out the first inactive one,
 * switching it on; CreatePool must run before GetObject.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
	private  GameObject[] ObjectPool;

	private  GameObject ObjectToPool;

	public void CreatePool(GameObject ObjectToPool, int numberOfObjects)
	{
		ObjectPool = new GameObject[numberOfObjects];
		this.ObjectToPool = ObjectToPool;
		for (int i = 0; i < ObjectPool.Length; i++)
		{
			ObjectPool[i] = Instantiate(ObjectToPool);
			ObjectPool[i].SetActive(false);
		}
	}

	public GameObject GetObject()
	{
		for (int i = 0; i < ObjectPool.Length; i++)
		{
			if (ObjectPool[i] != null)
			{
				if (!ObjectPool[i].activeSelf)
				{
					ObjectPool[i].SetActive(true);
					return ObjectPool[i];
				}
				continue;
			}
			// A destroyed slot compares equal to null, so it is refilled with a fresh inactive
			// copy, but that copy is not handed out in this pass.
			ObjectPool[i] = Instantiate(ObjectToPool);
			ObjectPool[i].SetActive(false);
		}
		// Reached when no slot was both present and inactive.
		return null;
	}
}
