/*
 * Fills the header of a share preview: the player head, a mode tag and a title built from a
 * ShareTipsInfo row chosen by share type. SetPreviewInfo must run first, because every other Set
 * method formats with the row it loads.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SharePreviewInfo : MonoBehaviour
{
	public HeadItem m_HeadItem;

	public Text m_DescText;

	public UIStateImage m_PlayModeTag;

	public Text m_TitleText;

	private SharePreviewInfo.ShareType m_ShareType;

	private ShareTipsInfo m_ShareTipsInfo;

	private bool SingleMode
	{
		get
		{
			return m_ShareType == ShareType.Best || m_ShareType == ShareType.Cups || m_ShareType == ShareType.GradeUp;
		}
	}

	/// <summary>
	/// Subtracts 20, then maps the score on three slopes: 10020 gives 40, 25020 gives 85, and 50020
	/// gives 100, which is capped at 99.9.
	/// </summary>
	private float GetInfinitePercent(float score)
	{
		score = Mathf.Max(0f, score - 20f);
		if (score < 20000f)
		{
			return score * 0.004f;
		}
		if (score < 30000f)
		{
			return 80f + (score - 20000f) * 0.001f;
		}
		return Mathf.Min(90f + (score - 30000f) * 0.0005f, 99.9f);
	}

	public void SetPreviewInfo(uint roleID, GameMessages.PlayerPublicInfo info, SharePreviewInfo.ShareType shareType)
	{
		if (m_HeadItem != null)
		{
			m_HeadItem.SetInfo(roleID, info);
		}
		m_ShareType = shareType;
		m_ShareTipsInfo = LocalResources.ShareTipsTable.Get((int)m_ShareType);
		if (m_ShareTipsInfo == null)
		{
			Debugger.LogError("Cannot find ShareTipsInfo by " + m_ShareType);
		}
		m_PlayModeTag.gameObject.SetActive(SingleMode || m_ShareType == ShareType.Infinite);
		// State 0 marks Best, Cups and GradeUp; state 1 is used for the others, and of those only
		// Infinite shows the tag.
		m_PlayModeTag.State = ((!SingleMode) ? 1 : 0);
	}

	public void SetBestInfo(bool best, bool topScore)
	{
		string[] formatArray = m_ShareTipsInfo.DescFormat2Text;
		string text = string.Empty;
		// DescFormat2Text needs three entries: [0] for best only, [1] for top score only, [2] for
		// both; with neither flag the title is empty.
		if (formatArray.Length == 3)
		{
			if (best && topScore)
			{
				text = string.Format(m_ShareTipsInfo.DescFormat, formatArray[2]);
			}
			else if (best)
			{
				text = string.Format(m_ShareTipsInfo.DescFormat, formatArray[0]);
			}
			else if (topScore)
			{
				text = string.Format(m_ShareTipsInfo.DescFormat, formatArray[1]);
			}
		}
		else
		{
			Debugger.LogError("Parse DescFormat2Text error " + m_ShareTipsInfo.DescFormat2);
		}
		m_TitleText.text = text;
	}

	public void SetGrade(int grade)
	{
		GradeMappingInfo temp;
		GradeInfo info = LocalResources.GetGradeInfo(grade, out temp);
		string format = m_ShareTipsInfo.DescFormat2;
		// Grades below 70 use DescFormat and the rest use DescFormat2, both filled with the
		// grade's name.
		if (grade < 70)
		{
			format = m_ShareTipsInfo.DescFormat;
		}
		m_TitleText.text = string.Format(format, info.Name);
	}

	public void SetCups(int[] cups)
	{
		if (cups != null && cups.Length > 0)
		{
			string[] numbers = m_ShareTipsInfo.DescFormat2Text;
			int typeCount = 0;
			int[] levelCount = new int[3];
			// Each positive level must be 1 to 3 to index the counters, and typeCount counts
			// distinct levels. For example, {1,3,3,0} gives counts [1,0,2] and typeCount 2, so the
			// loop writes "2"+numbers[3] and then "1"+numbers[1], highest level first.
			foreach (int level in cups)
			{
				if (level > 0)
				{
					if (levelCount[level - 1] == 0)
					{
						typeCount++;
					}
					levelCount[level - 1]++;
				}
			}
			StringBuilder levelStr = new StringBuilder();
			string format = "{0}{1}";
			// With only one distinct level, numbers[0] becomes the format.
			if (typeCount == 1)
			{
				format = numbers[0];
			}
			for (int i = levelCount.Length - 1; i >= 0; i--)
			{
				if (levelCount[i] > 0)
				{
					levelStr.Append(string.Format(format, new object[]
					{
						levelCount[i],
						numbers[i + 1]
					}));
				}
			}
			m_TitleText.text = string.Format(m_ShareTipsInfo.DescFormat, levelStr);
		}
	}

	public void SetInfiniteScore(int score)
	{
		m_TitleText.text = string.Format(m_ShareTipsInfo.DescFormat, score);
	}

	public enum ShareType
	{
		GradeSummary,

		GradeUp,

		Best,

		Cups,

		Infinite
	}
}
