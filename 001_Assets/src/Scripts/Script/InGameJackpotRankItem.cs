/*
 * One jackpot leaderboard row: the score drives a progress bar as a fraction of m_MaxScore, and
 * the multiplier label plays an animation when the value changes. The Set extension fills name,
 * colour, score, multiplier and currency text in one call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameJackpotRankItem : MonoBehaviour
{
    /// <summary>
    /// The getter returns the bar fill, not the score that was set: setting 25000 with a maximum of
    /// 50000 reads back 0.5.
    /// </summary>
    public float score //[0, 1]
    {
        get
        {
            return m_Progress.fillAmount;
        }
        set
        {
            m_Progress.fillAmount = Mathf.Clamp(value / m_MaxScore, 0f, 1f);
        }
    }
    public int multiplier
    {
        get
        {
            return m_Multiplier;
        }
        set
        {
            m_Multiplier = value;
            m_MultiplierLabel.text = m_Multiplier.ToString();
            // The animation plays only when the value differs from the last one; both start at 1,
            // so setting 1 first does not animate.
            if(m_PrevMultiplier != m_Multiplier)
            {
                m_PrevMultiplier = m_Multiplier;
                m_MultiplierAnim.Play();
            }
        }
    }
    public Text nameLabel;
    public Text scoreLabel;
    public Text sugarBeanLabel;

    [SerializeField] private Text m_MultiplierLabel;
    [SerializeField] private Image m_Progress;
    [SerializeField] private Animation m_MultiplierAnim;

    private int m_PrevMultiplier = 1;
    private int m_Multiplier = 1;
    /// <summary>
    /// The Range attribute keeps the inspector value between 20000 and 99999.
    /// </summary>
    [SerializeField][Range(20000, 99999)] private int m_MaxScore = 50000;
}

public static class InGameJackpotRankItemExtensions
{
    public static void Set(this InGameJackpotRankItem item, string name, Color nameColor, float score, int multiplier, double sugarBean)
    {
        item.nameLabel.text = name;
        item.nameLabel.color = nameColor;

        item.score = score;
        // The label shows the raw score rounded down, 1234.9 giving "1234", while the bar shows
        // the clamped fraction.
        item.scoreLabel.text = Mathf.FloorToInt(score).ToString();

        // The multiplier is clamped to 0 through 9999 before it is shown.
        item.multiplier = Mathf.Clamp(multiplier, 0, 9999);

        item.sugarBeanLabel.text = StringUtility.FormatAmount(sugarBean);
    }
}
