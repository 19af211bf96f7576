/*
 * When a Player-tagged collider enters the trigger, the interact button is enabled; Press sets the
 * player's Animator float PickCArton to 1.
 */
using UnityEngine;

public class PhoneTalk : MonoBehaviour {
    public UnityEngine.UI.Button interact;
    public GameObject player;
    void OnTriggerEnter(Collider col) {
        if (col.tag == "Player")
        {
            interact.enabled = true;
        }
    }
    
    public void Press()
    {
        player.GetComponent<Animator>().SetFloat("PickCArton",1.0f);

    }
}
