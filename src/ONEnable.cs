using UnityEngine;

public class ONEnable : MonoBehaviour {
    public ObjON activate;   
    public void OnEnter()
    {
        // Only enables the ObjON component. Activate is not called here.
        activate.enabled = true;
    }
}
