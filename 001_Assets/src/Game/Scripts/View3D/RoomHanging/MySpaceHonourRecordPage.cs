/*
 * Shows one player's career record panel: current and best grade, ranks, counts and win ratios.
 * SetPlayerInfo stores the player data and hides the root. The panel is filled and shown on the
 * next Update after the page is marked dirty, which happens on enable and on each player-info
 * change while enabled. Rank texts go through RankDisplay, so a rank of 0 reads as not ranked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MySpaceHonourRecordPage : UIEventListener
{
    public GameObject m_Root;

    public GradeItem m_CurGrade;
    public UIStateItem m_RankStatus;
    public Text m_GradeRank;

    public GradeItem m_BestGrade;

    public Text m_HistoryScore;
    public Text m_HistoryScoreRank;

    public Text m_KillCount;
    public Text m_KillRank;

    public Text m_Champion;
    public Text m_ChampionRank;

    public Text m_TrophyCount;
    public Text m_TrophyRank;

    public Text m_Level;
    public Text m_LevelRank;

    public Text m_BestOverall;
    public Text m_TopScorer;

    public Text m_GoldNum;
    public Text m_SilverNum;
    public Text m_CopperNum;

    public Text m_JackpotWinningRatio;
    public Text m_SugarBeanMostWin;
    public Text m_TeamplayWinningRatio;
    public Text m_TeamplayBestNum;
    public Text m_BattleRoyaleNum;

    private bool m_Dirty;

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    // ReSharper disable once UnusedMember.Local
    void OnEnable()
    {
        MarkDirty();
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }

    // ReSharper disable once UnusedMember.Local
    void OnDisable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    private GameMessages.HttpResponsePlayerInfo m_PlayerInfo;

    public void SetPlayerInfo(GameMessages.HttpResponsePlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
        // SetPlayerInfo does not mark the page dirty, so the root reappears only at the next
        // enable or player-info change.
        m_Root.SetActive(false);
    }

    void UpdateContent()
    {
        GameMessages.HttpResponsePlayerInfo info = m_PlayerInfo;
        m_Root.SetActive(true);
        m_CurGrade.SetGrade(info.publicInfo.grade);
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log(info.publicInfo.grade + " bestGrade : " + info.bestGrade);
        }
        // A negative current grade is also shown as the best grade. Otherwise the best grade is
        // the larger of bestGrade and the current grade: current 5 with best 7 shows 7, and
        // current 8 with best 7 shows 8.
        if (info.publicInfo.grade < 0)
        {
            m_BestGrade.SetGrade(info.publicInfo.grade);
        }
        else
        {
            if (info.bestGrade > info.publicInfo.grade)
            {
                m_BestGrade.SetGrade(info.bestGrade);
            }
            else
            {
                m_BestGrade.SetGrade(info.publicInfo.grade);
            }
        }

        // The state is 0 when ranked and 1 when gradeRank is zero or negative.
        m_RankStatus.State = info.gradeRank > 0 ? 0 : 1;
        m_GradeRank.text = RankDisplay(info.gradeRank);

        m_HistoryScore.text = string.Format(Localization.ScoreFormat, info.historyScore);
        m_HistoryScoreRank.text = RankDisplay(info.scoreRank);

        m_KillCount.text = info.killCount.ToString();
        m_KillRank.text = RankDisplay(info.killRank);

        m_Champion.text = info.championCount.ToString();
        m_ChampionRank.text = RankDisplay(info.championRank);

        m_TrophyCount.text = info.trophyCount.ToString();
        m_TrophyRank.text = RankDisplay(info.trophyRank);
        m_CurGrade.SetGrade(info.publicInfo.grade);

        m_Level.text = info.publicInfo.levelInfo.level.ToString();
        m_LevelRank.text = RankDisplay(info.levelRank);

        // The probability is appended only when it is positive; otherwise just the raw value is
        // shown.
        m_BestOverall.text = info.bestOverall + (info.bestOverallProbability > 0 ? string.Format(Localization.Probability, info.bestOverallProbability) : string.Empty);
        m_TopScorer.text = info.topScorer.ToString();

        m_GoldNum.text = info.goldNum.ToString();
        m_SilverNum.text = info.silverNum.ToString();
        m_CopperNum.text = info.copperNum.ToString();

        // A ratio of 0.25 shows as 25%. No rounding is applied, so the text follows the default
        // formatting of the number type.
        m_JackpotWinningRatio.text = (info.jackpotWinningRatio * 100) + "%";
        m_SugarBeanMostWin.text = StringUtility.FormatAmount(info.sugarBeanMostWin);
        m_TeamplayWinningRatio.text = info.teamplayWinningTimes + (info.teamplayWinningProbability > 0 ? string.Format(Localization.Probability, info.teamplayWinningProbability) : string.Empty);
        m_TeamplayBestNum.text = info.teamplayBestTimes + (info.teamplayBestProbability > 0 ? string.Format(Localization.Probability, info.teamplayBestProbability) : string.Empty);
        m_BattleRoyaleNum.text = info.battleRoyaleTimes + (info.battleRoyaleProbability > 0 ? string.Format(Localization.Probability, info.battleRoyaleProbability) : string.Empty);
    }

    string RankDisplay(int rank)
    {
        // Only 0 maps to the not-ranked text. Every other value, negatives included, is formatted
        // as a rank.
        if (rank == 0)
        {
            return Localization.NotInRank;
        }
        return string.Format(Localization.SpaceHonourRankingFormat, rank);
    }

}
