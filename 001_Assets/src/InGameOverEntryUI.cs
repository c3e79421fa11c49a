/*
 * A result page entry tagged with a play mode. When enabled, it may show an interstitial ad and
 * play the page's enable audio from the ad callback. It can also send a heartbeat every 30
 * seconds, starting 30 seconds after enabling. Disabling cancels the heartbeat, so each enable
 * restarts it.
 */
using UnityEngine;
using UnityEngine.Events;

public class InGameOverEntryUI : MonoBehaviour
{
	public GameMessages.GamePlayMode m_PlayMode;

	public UnityEvent m_Entry;

	public bool m_EnableHeatbeat;

	public GameMessages.GamePlayMode GamePlayMode
	{
		get
		{
			return this.m_PlayMode;
		}
	}

	public void OnEntry()
	{
		if (this.m_Entry != null)
		{
			this.m_Entry.Invoke();
		}
	}

	private void OnEnable()
	{
		if (LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.CanShowInterstitialAdOfSummary)
		{
			AdSDKManager.Inst.OnShowInterstitialAd("TAG_INTERSTITIAL", delegate()
			{
				if (base.GetComponent<PlayAudioOnEnable>() != null)
				{
					base.GetComponent<PlayAudioOnEnable>().Audio.Play();
				}
			}, "complete_free_mode");
		}
		Debugger.Log("InGameOverEntryUI " + base.gameObject.name, null);
		if (this.m_EnableHeatbeat)
		{
			base.InvokeRepeating("TimerHeartbeat", 30f, 30f);
		}
	}

	private void OnDisable()
	{
		base.CancelInvoke();
	}

	private void TimerHeartbeat()
	{
		LocalPlayerDatabase.HeartBeat(null, null);
	}
}
