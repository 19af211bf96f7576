/*
 * This works like PhoneTalk: entering the trigger enables the button, but Press sets the player's
 * Animator float PickCArton to 0.1 instead of 1.
 */
using UnityEngine;

public class PhoneTalk12 : MonoBehaviour
{
    public UnityEngine.UI.Button interact;
    public GameObject player;
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            interact.enabled = true;
        }
    }

    public void Press()
    {
        player.GetComponent<Animator>().SetFloat("PickCArton", 0.1f);

    }
}
