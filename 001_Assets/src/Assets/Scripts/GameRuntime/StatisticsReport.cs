using System.Collections.Generic;
using UnityEngine;

// The statistics SDK's page funnel (LossStat: a page was reached) and active pages (ActiveStat).
// The SDK is not here: the steps are kept in memory only.
public class StatisticsReport : MonoBehaviour
{
	private static StatisticsReport s_Inst;

	private List<string> m_LossSteps = new List<string>();

	private string m_ActivePage;

	public static StatisticsReport Inst
	{
		get
		{
			if (s_Inst == null)
			{
				GameObject go = new GameObject("StatisticsReport");
				DontDestroyOnLoad(go);
				s_Inst = go.AddComponent<StatisticsReport>();
			}
			return s_Inst;
		}
	}

	public void LossStat(string page)
	{
		if (!m_LossSteps.Contains(page))
		{
			m_LossSteps.Add(page);
		}
	}

	public void ActiveStat(string page)
	{
		m_ActivePage = page;
	}
}
