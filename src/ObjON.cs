/*
 * Activate turns Smry and POI on and Smry1 and Smry2 off; ONEnable and an ATM gunshot hit both
 * call it.
 */
using UnityEngine;

public class ObjON : MonoBehaviour {
    public GameObject         Smry;
    public GameObject         POI;
    public GameObject         Smry1;
    public GameObject         Smry2;

    public void Activate()
    {
        Smry.SetActive(true);
        POI.SetActive(true);
        Smry1.SetActive(false);
        Smry2.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
