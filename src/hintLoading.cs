/*
 * Cycles hint strings on a UI Text every 3 seconds, in order or at random, and restarts itself
 * each round; since Start is empty, other code must start ShowHints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class hintLoading : MonoBehaviour
{
	public string[] hints;

	public GameObject hint_text;

	public int hintsIndex;

	public bool isLinear;

	private void Start()
	{
	}

	public IEnumerator ShowHints()
	{
		if (isLinear)
		{
			hintsIndex++;
		}
		else
		{
			hintsIndex = Random.Range(0, hints.Length);
		}
		if (Time.timeScale == 0f)
		{
			// A real-time wait keeps hints changing while the game is paused at timeScale 0.
			yield return new WaitForSecondsRealtime(3f);
		}
		else
		{
			yield return new WaitForSeconds(3f);
		}
		if (hintsIndex < hints.Length)
		{
			hint_text.GetComponent<Text>().text = hints[hintsIndex];
		}
		else
		{
			// In linear mode, stepping past the last hint sets the index to -1, so the next round
			// increments it to 0 and starts over.
			hintsIndex = -1;
		}
		StartCoroutine("ShowHints");
	}
}
