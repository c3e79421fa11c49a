/*
 * Fills one ranking list on the end-of-game summary from the multiplayer game-over data held in
 * GameRuntimeMP. On Start, InitRanks reads the overall rank lists and the local player's own
 * ranks, and picks the matching pair by m_RankType. SetInfo then shows the local player's row in
 * m_SelfRank and adds one copy of the row template under m_Content for each ranked entry. If the
 * local player ranks below the last listed entry, that player takes the last row instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryRankUI : MonoBehaviour
{
    [System.Serializable]
    public enum RankType
    {
        LengthRank,
        KillRank,
        TeamLengthRank,
        TeamKillRank,
        EatRank,
        DestroyRank,
        TeamLeaderRank,
        TeamDestroyRank,
    }

    public InGameOtherResultItem m_ResultItemTemplate;
    public InGameOtherResultItem m_SelfRank;
    public Transform m_Content;

    public RankType m_RankType;
    public int m_ShowLimit = 6;

    public Text m_TotalLengthText;

    void Start()
    {
        InitRanks();
    }

    void InitRanks()
    {
        // Both messages must already be stored. If either is missing, the list is left empty and
        // m_SelfRank keeps its scene state.
        GameMessages.RpcGameOverRanks rank = GameRuntimeMP.GameOverRanks;
        GameMessages.RpcGameOverSelfRank selfRank = GameRuntimeMP.GameOverSelfRank;
        if (rank == null || selfRank == null)
        {
            return;
        }
        // Each team rank type reads the same arrays as an individual type. TeamLeaderRank reads
        // the eat ranks and TeamDestroyRank reads the destroy ranks.
        switch (m_RankType)
        {
            case RankType.KillRank:
                SetInfo(rank.killRanks, selfRank.killRank);
                break;
            case RankType.LengthRank:
                SetInfo(rank.lengthRanks, selfRank.lengthRank);
                break;
            case RankType.EatRank:
                SetInfo(rank.eatRanks, selfRank.eatRank);
                break;
            case RankType.DestroyRank:
                SetInfo(rank.destroyRanks, selfRank.destroyRank);
                break;
            case RankType.TeamKillRank:
                SetInfo(rank.killRanks, selfRank.killRank);
                break;
            case RankType.TeamLengthRank:
                SetInfo(rank.lengthRanks, selfRank.lengthRank);
                break;
            case RankType.TeamLeaderRank:
                SetInfo(rank.eatRanks, selfRank.eatRank);
                break;
            case RankType.TeamDestroyRank:
                SetInfo(rank.destroyRanks, selfRank.destroyRank);
                break;
        }
    }

    /// <summary>
    /// ranks must hold at least one entry, because the last entry is read before the loop. selfRank
    /// may be null, which only hides the self row.
    /// </summary>
    public void SetInfo(GameMessages.PlayerSummaryRankInfo[] ranks, GameMessages.PlayerSummaryRankInfo selfRank)
    {
        if (m_SelfRank != null)
        {
            // The self row is hidden rather than cleared when there is no self rank, so old text
            // never shows.
            m_SelfRank.gameObject.SetActive(selfRank != null);
            if (selfRank != null)
            {
                m_SelfRank.SetInfo(selfRank.id, selfRank.rank, selfRank.param, GameRuntimeMP.GetNameInfo(selfRank.id), selfRank.cup);
            }
        }

        int rankCnt = ranks.Length;

        bool canNotFind = false;
        // Example: the listed ranks are 1 to 6 and the player's rank is 9. Since 9 > 6, the sixth
        // row shows the player with rank 9 in place of the sixth entry.
        if (selfRank != null && selfRank.rank > ranks[rankCnt - 1].rank)
        {
            canNotFind = true;
        }

        for (int i = 0; i < rankCnt; i++)
        {
            GameMessages.PlayerSummaryRankInfo rankInfo = ranks[i];
            if (canNotFind && i == rankCnt - 1)
            {
                rankInfo = selfRank;
            }
            // Rows are appended on every call and never removed, so each call adds to the rows
            // already under m_Content. The template may be inactive, so each copy is switched on.
            InGameOtherResultItem resultItem = GameObject.Instantiate<InGameOtherResultItem>(m_ResultItemTemplate);
            resultItem.gameObject.SetActive(true);
            resultItem.transform.SetParent(m_Content, false);
            resultItem.SetInfo(rankInfo.id, rankInfo.rank, rankInfo.param, GameRuntimeMP.GetNameInfo(rankInfo.id), rankInfo.cup);
        }
    }

    public void SetTeamInfo(GameMessages.TeamContributionInfo info)
    {

    }
}
