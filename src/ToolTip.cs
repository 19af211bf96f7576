/*
 * Hides this object on Start when m_disableOnStart is set, which is the default; otherwise it
 * leaves the object active.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour
{
	//-------------------------------------------------------------------------
	public bool m_disableOnStart = true;
	
	//-------------------------------------------------------------------------
	void Start ()
	{
		gameObject.SetActive(!m_disableOnStart);
	}
}
