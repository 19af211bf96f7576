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
    /// AddCash runs before the object is destroyed; the sound starts on an object destroyed the
    /// same frame.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.CompareTag("Player"))
        {
            gm.AddCash(amount);
            gameObject.GetComponent<AudioSource>().Play();

            Destroy(gameObject);
        }
    }
}
