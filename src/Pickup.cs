/*
 * The interact button is shown while a Player-tagged collider is inside the trigger and hidden
 * when it leaves. Active turns on every Activeobject and Deactive turns off every Deactiveobject;
 * these are separate public calls, and the trigger never runs them.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
    public GameObject[] Activeobject;
    public GameObject[] Deactiveobject;
    public GameObject Interactbutton;

    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {

            Interactbutton.SetActive(true);

        }


    }
    void OnTriggerExit(Collider col)
    {

        if (col.tag == "Player")
        {

            Interactbutton.SetActive(false);

        }


    }

    public void Active()
    {
        foreach(GameObject g in Activeobject)
        {
            g.SetActive(true);
        }
    }
    public void Deactive()
    {
        foreach (GameObject g in Deactiveobject)
        {
            g.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
