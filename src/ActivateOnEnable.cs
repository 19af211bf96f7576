/*
 * After the first frame ends, plays the assigned tween's open/close animation once.
 */
using UnityEngine;
using System.Collections;

public class ActivateOnEnable : MonoBehaviour
{
	public EasyTween EasyTweenStart;

	private IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		EasyTweenStart.OpenCloseObjectAnimation();
	}
}
