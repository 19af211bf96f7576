using UnityEngine;

public class CaptureScreen : MonoBehaviour {

	int num;

	void Start()
	{
		// Starts at 1 when no screenshot number has been saved.
		num = PlayerPrefs.GetInt("Screenshot" , 1);
	}

	// Update is called once per frame
	void Update () 
	{
		//Taking snapshot of the screen by pressing K
		if (Input.GetKeyDown (KeyCode.K))
			{
				// Writes at four times screen resolution; the first press saves Screenshot1.png
				// and stores 2, so numbering continues across runs.
				Application.CaptureScreenshot ("Screenshot" + num++ + ".png", 4);
				PlayerPrefs.SetInt("Screenshot", num);
			}
	}
}
