/*
 * A pause menu that persists across scene loads: Escape or Exit opens the panel, freezes
 * Time.timeScale and the top-down controller's own timeScale, and requests an interstitial ad, and
 * exitclose undoes all of it. exitcall and closepanel guard each direction, so repeated calls do
 * not play the panel animation twice.
 */
using UnityEngine;
using Invector.CharacterController;

public class exit : MonoBehaviour
{
	public GameObject ExitPanel;

	public bool exitcall;

	public GameObject Player;

	public bool closepanel;

	public static GameObject instance;

	private void Start()
	{
		// The first instance survives scene loads and later copies destroy themselves, though the
		// rest of Start still runs on them this frame.
		if (instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = gameObject;
		}
		else
		{
			Destroy(gameObject);
		}
		// Player may still be null after this; Exit and exitclose search for it again when needed.
		if (GameObject.FindGameObjectsWithTag("Player") != null)
		{
			Player = GameObject.FindGameObjectWithTag("Player");
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !exitcall)
		{
			Exit();
		}
	}

	public void Exit()
	{
		if (!exitcall)
		{
			ExitPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			exitcall = true;
			// The controller keeps a separate timeScale, so it is set along with the global one.
			Time.timeScale = 0f;
			closepanel = false;
			if (Player != null)
			{
				if (Player.GetComponent<vTopDownController>())
				{
					Player.GetComponent<vTopDownController>().timeScale = 0f;
				}
			}
			else if (GameObject.FindGameObjectWithTag("Player"))
			{
				Player = GameObject.FindGameObjectWithTag("Player");
				if (Player.GetComponent<vTopDownController>())
				{
					Player.GetComponent<vTopDownController>().timeScale = 0f;
				}
			}
			// An ad is requested every time the pause panel opens.
			AdsManager.instance.ShowIronsourceInterstitial();
		}
	}

	public void exitclose()
	{
		// closepanel is cleared only by Exit, so closing runs at most once per opening.
		if (!closepanel)
		{
			exitcall = false;
			closepanel = true;
			ExitPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			Time.timeScale = 1f;
			if (Player != null)
			{
				if (Player.GetComponent<vTopDownController>())
				{
					Player.GetComponent<vTopDownController>().timeScale = 1f;
				}
			}
			else if (GameObject.FindGameObjectWithTag("Player"))
			{
				Player = GameObject.FindGameObjectWithTag("Player");
				if (Player.GetComponent<vTopDownController>())
				{
					Player.GetComponent<vTopDownController>().timeScale = 1f;
				}
			}
		}
	}

	public void Quit()
	{
		Application.Quit();
	}
}
