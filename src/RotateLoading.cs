using UnityEngine;

public class RotateLoading : MonoBehaviour {
    public float speed;

    // Update is called once per frame
    void Update () {
        // Turns speed/75 degrees per frame, so speed 150 gives 2 degrees each frame, tied to frame
        // rate.
        transform.Rotate(0, 0, speed/75);

    }
}
