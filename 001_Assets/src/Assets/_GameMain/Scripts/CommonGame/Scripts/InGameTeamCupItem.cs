/*
 * Shows the cup and team flag for one finishing place (first, second or third) in a team game. On
 * Start it finds the team with this place in the team ranks. It then loads that team's sprites
 * from the local team table, shifts the item by a per-team offset, and marks the local player's
 * team with a label and an optional effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamCupItem : MonoBehaviour
{
    [System.Serializable]
    public enum Rank
    {
        /// <summary>
        /// Starts at 1 so the value compares directly with each entry's rank field.
        /// </summary>
        NO1 = 1,
        NO2,
        NO3,
    }

    public Rank m_Rank;

    public Image m_CupImage;
    public Image m_TeamNameImage;

    public GameObject m_MyTeamText;

    public Vector3[] m_TeamOffset;

    public GameObject m_Effect;

    Vector3 m_OriginPos;

    void Awake()
    {
        // The scene position is kept so that each SetInfo adds its offset to the original
        // position, not to a previous offset.
        m_OriginPos = transform.localPosition;
        m_CupImage.gameObject.SetActive(false);
        m_TeamNameImage.gameObject.SetActive(false);
    }

    void Start()
    {
        // If no entry has this place, both images stay hidden, as Awake left them.
        GameMessages.TeamSummaryRankInfo[] ranks = GameRuntimeMP.TeamGameOverRanks.ranks;
        for (int i = 0; i < ranks.Length; i++)
        {
            if (ranks[i].rank == (int)m_Rank)
            {
                SetInfo(ranks[i].nameInfo.teamOrderID, ranks[i].nameInfo.teamName);
                break;
            }
        }
    }

    public void SetInfo(int teamOrderID, string teamName)
    {
        TeamLocalInfo info = LocalResources.TeamLocalTable.Get(teamOrderID);

        m_CupImage.gameObject.SetActive(true);
        m_TeamNameImage.gameObject.SetActive(true);

        m_CupImage.sprite = SpriteSource.Inst.FindSprite(GetCupSpriteName(info));
        m_CupImage.SetNativeSize();

        m_TeamNameImage.sprite = SpriteSource.Inst.FindSprite(info.FlagSprite);
        m_TeamNameImage.SetNativeSize();

        // Offsets are indexed by teamOrderID − 1, so team 1 uses m_TeamOffset[0].
        Vector3 offset = m_TeamOffset[teamOrderID - 1];
        transform.localPosition = m_OriginPos + offset;

        // False when there is no multiplayer scene instance, which hides the label and skips the
        // effect.
        bool isMyTeam = InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerNameInfo.teamOrderID == teamOrderID;
        m_MyTeamText.SetActive(isMyTeam);


        if (m_Effect != null && isMyTeam)
        {
            GameObject effect = GameObject.Instantiate<GameObject>(m_Effect);
            // The effect is parented keeping its world position, then placed 10 units above the
            // flag's local origin.
            effect.transform.SetParent(m_TeamNameImage.transform, true);
            effect.transform.localPosition = new Vector3(0, 10, 0);
        }
    }

    /// <summary>
    /// Any place other than NO1 or NO2 uses the third-place cup sprite.
    /// </summary>
    string GetCupSpriteName(TeamLocalInfo info)
    {
        if (m_Rank == Rank.NO1)
        {
            return info.CupNo1Sprite;
        }
        else if (m_Rank == Rank.NO2)
        {
            return info.CupNo2Sprite;
        }
        else
        {
            return info.CupNo3Sprite;
        }
    }
}
