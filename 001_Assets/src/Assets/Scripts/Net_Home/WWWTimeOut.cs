/*
 * Wraps a WWW request so that a coroutine waits at most a given time; once that time is exceeded,
 * error reads "timeout" and text is empty.
 */
using System.Collections;
using UnityEngine;

public class WWWTimeOut
{
	private WWW m_WWW;
	private bool m_TimedOut;

	public WWWTimeOut(string url)
	{
		m_WWW = new WWW(url);
	}

	public WWWTimeOut(string url, WWWForm form)
	{
		m_WWW = new WWW(url, form);
	}

	public IEnumerator Wait(float timeout)
	{
		// Real time, so a changed Time.timeScale does not stretch the timeout.
		float start = Time.realtimeSinceStartup;
		while (!m_WWW.isDone)
		{
			if (Time.realtimeSinceStartup - start > timeout)
			{
				m_TimedOut = true;
				yield break;
			}
			yield return null;
		}
	}

	public string error
	{
		get
		{
			if (m_TimedOut)
			{
				return "timeout";
			}
			return m_WWW.error;
		}
	}

	public string text
	{
		get { return m_TimedOut ? string.Empty : m_WWW.text; }
	}
}
