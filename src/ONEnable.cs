using UnityEngine;

public class ONEnable : MonoBehaviour {
    public ObjON activate;   
    public void OnEnter()
    {
        // Enables the ObjON component and shows and hides its objects.
        activate.enabled = true;
        activate.Activate();
    }
}
