/*
 * Each enable starts a coroutine that waits until the end of the current frame and then ends with
 * no further action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameInfinteOverEntry : MonoBehaviour
{
	public UIPage m_InGameInfinteEndUI;
	void Start ()
	{
		
	}

	void OnEnable()
	{
		StartCoroutine(ShowPanel());
	}

	IEnumerator ShowPanel()
	{
		yield return new WaitForEndOfFrame();
	}
}
