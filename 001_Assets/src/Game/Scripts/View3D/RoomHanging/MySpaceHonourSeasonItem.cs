/*
 * Fills one past-season row: the grade, a month label built from the season end time with a fixed
 * offset, the rank text and its state, and the share of players surpassed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySpaceHonourSeasonItem : MonoBehaviour
{
    public GradeItem m_Grade;
    public Text m_SeasonName;
    public Text m_Rank;
    public Text m_Surpass;
    public UIStateItem m_RankStatus;

    public void SetInfo(GameMessages.SeasonRecordInfo seasonInfo)
    {
        m_Grade.SetGrade(seasonInfo.grade);
        m_SeasonName.text = UtcTimeStamp.GetDate(seasonInfo.endTime, -18000).ToString("yyyy.MM") + "  " + Localization.SpaceHonourSeason;
        m_RankStatus.State = seasonInfo.rank > 0 ? 0 : 1;
        m_Rank.text = seasonInfo.rank == 0 ? Localization.NotInRank : string.Format(Localization.SpaceHonourRankingFormat, seasonInfo.rank);
        // betterThan is scaled by 100 before formatting, so 0.42 becomes 42.
        m_Surpass.text = string.Format(Localization.SpaceHonourBetterThan, seasonInfo.betterThan * 100);
    }
}
