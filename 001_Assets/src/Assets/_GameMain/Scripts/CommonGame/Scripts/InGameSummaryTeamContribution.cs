/*
 * Fills the team contribution slots under m_Layout from the team game-over summary when the object
 * starts. Each child slot shows one team member's name and cups, or is switched to state 1 when it
 * has no member.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryTeamContribution : MonoBehaviour
{
    public Transform m_Layout;

    void Start()
    {
        SetInfo(GameRuntimeMP.TeamGameOverSummary.teamInfos);
    }

    void SetInfo(GameMessages.TeamContributionInfo[] infos)
    {
        for (int i = 0; i < m_Layout.childCount; i++)
        {
            int infoIdx = GetContributionInfoIndex(i);
            Transform child = m_Layout.GetChild(i);
            // Example: with 3 infos, children 0 and 2 map to indexes 3 and 4. Those two slots go
            // to state 1, and children 1, 3 and 4 show infos 1, 2 and 0.
            if (infoIdx < infos.Length)
            {
                InGameOtherResultItem item = child.GetComponent<InGameOtherResultItem>();
                InGameTeamContributionCups cups = child.GetComponent<InGameTeamContributionCups>();


                GameMessages.TeamContributionInfo info = infos[infoIdx];
                item.SetPlayerInfo(GameRuntimeMP.GetNameInfo(info.id));
                cups.SetInfo(info.teamCup);
            }
            else
            {
                child.GetComponent<UIStateItem>().State = 1;
            }
        }
    }

    /// <summary>
    /// Fixed order from slot position to info index: 0→3, 1→1, 2→4, 3→2, 4→0. Any other slot also
    /// maps to 0, so a sixth child would repeat the first info.
    /// </summary>
    int GetContributionInfoIndex(int idx)
    {
        switch (idx)
        {
            case 0:
                return 3;
            case 1:
                return 1;
            case 2:
                return 4;
            case 3:
                return 2;
            case 4:
                return 0;
        }
        return 0;
    }
}
