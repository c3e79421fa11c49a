/*
 * Hides both condition groups on start and schedules OnAniamte after m_Delay. OnAniamte runs
 * SetInfo on the reward conditions and marks them as animated. OnEnable ignores the first enable.
 * If a disable cancelled the pending invoke before it ran, OnEnable runs OnAniamte at once;
 * otherwise it calls SetInfo again. HidePS sets both get-states to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameSummaryGradeCondition : MonoBehaviour
{
	[System.Serializable]
	public class MedalItem
	{
		public UIStateImage medal;
		public Text needAmount;
	}
	public MedalItem[] m_ConditionMedals;
	public UIStateItem m_ConditionGet;
	public Text m_ExtraConditionText;
	public UIStateItem m_ExtraConditionGet;
	public float m_Delay;
	public AudioItem m_TickAudio;
	public GameObject m_Condition;
	public GameObject m_ExtraCondition;
	
	private bool m_Showed;
	private bool m_Animated;

	void Start()
	{
		m_Condition.SetActive(false);
		m_ExtraCondition.SetActive(false);
		Invoke("OnAniamte", m_Delay);
	}

	void OnEnable()
	{
		if (Application.isPlaying)
		{
			if (!m_Showed)
			{
				m_Showed = true;
				return;
			}

			// OnDisable cancels the scheduled invoke, so an enable after an early disable must run
			// it here.
			if (!m_Animated)
			{
				OnAniamte();
				return;
			}

			SetInfo(GameRuntimeMP.GameRewards.upgradeInfos);
		}
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	void OnAniamte()
	{
		SetInfo(GameRuntimeMP.GameRewards.upgradeInfos);
		m_Animated = true;
	}

	void SetInfo(GameMessages.UpGradeInfo[] infos)
	{

	}

	void HidePS()
	{
		m_ConditionGet.State = 1;
		m_ExtraConditionGet.State = 1;
	}
}
