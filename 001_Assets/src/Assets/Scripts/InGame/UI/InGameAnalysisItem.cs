/*
 * Shows one medal's result on the post-game analysis panel. Awake picks this item's medal entries
 * out of the game-over and reward messages, then fills in the current value, the season average,
 * the title and the best-record tag. The matched current and history entries are kept in two
 * fields, which the IsBest and IsSeasonBest checks and ShowCup read later. When a cup was earned,
 * setup hides it, and ShowCup is the later call that reveals it and lights the animated
 * background.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class InGameAnalysisItem : MonoBehaviour
{
    public GameMessages.MedalType m_MedalType;

    public InGameMedalItem medalItem;
    public UIStateItem m_CurValue;
    public UIStateItem m_BestTag;
    public Text m_AvgText;
    public Text m_TitleText;
    public GameObject m_AnimationBg;
    public UIStateItem m_RankItem;
    private MedalCurInfo m_MedalCurInfo;
    private MedalHisInfo m_MedalHisInfo;

    void Awake()
    {
        // 如果是组队模式，就拿组队的成绩数据
        if (GameRuntimeMP.TeamMode)
        {
            // In team mode the medal type is shifted by 4 before any lookup, so SetInfo and the
            // title lookup both use the shifted value.
            m_MedalType = m_MedalType + 4;
        }

        SetInfo(GameRuntimeMP.GameOver.medalCurInfos, GameRuntimeMP.GameRewards.medalHisInfos);
        m_AvgText.text = string.Format(Localization.AnalysisAvgFormat, m_MedalHisInfo.seasonAvg);
        m_BestTag.gameObject.SetActive(false);
        if (m_TitleText != null)
        {
            MedalInfo info = LocalResources.MedalTable.Get((int)m_MedalType);
            m_TitleText.text = info.Name;
        }

        // State 1 marks a new record against either the all-time or the season history. The tag
        // below shows state 0 for an all-time record and state 1 when only the season record is
        // beaten.
        m_CurValue.State = IsBest || IsSeasonBest ? 1 : 0;
        m_CurValue.ActiveText.text = m_MedalCurInfo.value.ToString();
        m_BestTag.gameObject.SetActive(IsBest || IsSeasonBest);
        m_BestTag.State = IsBest ? 0 : 1;
        // The rank item's state follows team mode: 1 for team, 0 for solo.
        m_RankItem.State = GameRuntimeMP.TeamMode ? 1 : 0;
    }

    public void ShowCup()
    {
        if (m_MedalCurInfo.cup > 0)
        {
            m_AnimationBg.SetActive(true);
        }

        medalItem.m_CupItem.gameObject.SetActive(true);
    }

    void SetInfo(MedalCurInfo[] medalCurInfos, MedalHisInfo[] medalHisInfos)
    {      
        // The first entry whose medal type matches is taken. If none matches, the field is left as
        // it was.
        for (int i = 0; i < medalCurInfos.Length; i++)
        {
            if (medalCurInfos[i].medalType == (int)m_MedalType)
            {
                m_MedalCurInfo = medalCurInfos[i];
                break;
            }
        }
        for (int i = 0; i < medalHisInfos.Length; i++)
        {
            if (medalHisInfos[i].medalType == (int)m_MedalType)
            {
                m_MedalHisInfo = medalHisInfos[i];
                break;
            }
        }
        
        medalItem.SetInfo(m_MedalCurInfo);
        // With a cup earned, the cup starts hidden so ShowCup can reveal it later. Without one,
        // its fade and scale tweens are turned off so it shows without animating.
        if (m_MedalCurInfo.cup > 0)
        {
            medalItem.m_CupItem.gameObject.SetActive(false);
        }
        else
        {
            medalItem.m_CupItem.GetComponent<TweenAlpha>().enabled = false;
            medalItem.m_CupItem.GetComponent<TweenScale>().enabled = false;
        }
        
    }

    private bool IsBest
    {
        get
        {
            // The comparison is strictly greater, so equalling the record does not count as a
            // best.
            return m_MedalCurInfo.value > m_MedalHisInfo.his;
        }
    }
    private bool IsSeasonBest
    {
        get
        {
            return m_MedalCurInfo.value > m_MedalHisInfo.seasonHis;
        }
    }
}
