/*
 * Shows the score, the elapsed time and the stored best score for infinite mode. The score is
 * polled every frame and the clock is refreshed once a second.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 极限模式是显示时间和分数
/// </summary>
public class InGameInfiniteUI : MonoBehaviour
{
    public Text m_Score;
    public Text m_Time;
    public Text m_HistoryScore;

    int m_LastScore;

    /// <summary>
    /// 显示最好成绩
    /// </summary>
    void Start()
    {
        // A stored best of 0 is treated as no previous record, and the label is hidden.
        int item = PlayerPrefs.GetInt("InfiniteMode_HistroyScore", 0);
        if (item != 0)
        {
            m_HistoryScore.gameObject.SetActive(true);
            m_HistoryScore.text = item.ToString();
        }
        else
        {
            m_HistoryScore.gameObject.SetActive(false);
        }

        InvokeRepeating("FlushTimer", 0.1f, 1);
    }

    void Update()
    {
        if (PlayerController.Inst != null)
        {
            int score = (int)PlayerController.Inst.Slither.Score;
            // The text is only rewritten when the whole-number score changes.
            if (score != m_LastScore)
            {
                if (m_Score != null)
                {
                    string scoreStr = score.ToString();

                    m_Score.text = scoreStr;
                }

                m_LastScore = score;
            }
        }
    }

    void FlushTimer()
    {
        // One second is added, so 125.3 s elapsed gives 126 and shows "02:06", and any time under
        // one second shows "00:01".
        int timeElapsed = (int)InGameSceneSP.Inst.TimeElapsed + 1;
        int timeMinus = timeElapsed / 60;
        int timeSecond = timeElapsed % 60;

        m_Time.text = string.Format("{0:D2}:{1:D2}", timeMinus, timeSecond);
    }

    void OnDestroy()
    {
        CancelInvoke("FlushTimer");
    }

}
