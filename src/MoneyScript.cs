using UnityEngine;

public class MoneyScript : MonoBehaviour
{

    public float amount;
    private GameManager gm;

    void Start()
    {

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

    }

    /// <summary>
    /// AddCash runs before the object is destroyed; the sound plays from a one-shot source of its
    /// own, so it outlives the pickup.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.CompareTag("Player"))
        {
            gm.AddCash(amount);
            AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, transform.position);

            Destroy(gameObject);
        }
    }
}
