/*
 * Adds a rank label to a DressLevelItemUI on the same object and keeps it current for the local
 * player's role. SetLevelAndRank fills level, rank and role. While enabled, each player-info
 * change rereads DressLevelManager's current rank.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(DressLevelItemUI))]
public class DressLevelAndRankItemUI : MonoBehaviour
{
    public Text m_RankText;
    private int m_LastRank;
    private uint m_RoleID;
    private DressLevelItemUI m_LevelItemUI;

    private void OnDisable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= new Delegates.VoidCallback(this.OnRankChanged);
    }

    private void OnEnable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged += new Delegates.VoidCallback(this.OnRankChanged);
    }

    private void OnRankChanged()
    {
        // Only the local player's own entry follows the live rank; others keep the rank they were
        // given.
        if (LocalDataCenter.IsMyRoleID(this.m_RoleID))
        {
            if ((this.m_RankText != null) && (this.m_LastRank != DressLevelManager.Inst.CurRank))
            {
                this.m_RankText.text = DressLevelManager.Inst.CurRank.ToString();
            }
            this.m_LastRank = DressLevelManager.Inst.CurRank;
        }
    }

    public void SetLevelAndRank(int level, int rank, uint roleID)
    {
        if (this.DressLevelItemUI != null)
        {
            this.DressLevelItemUI.SetLevel(level);
        }
        // Seeding m_LastRank with the shown rank lets OnRankChanged skip the text write when
        // nothing changed.
        this.m_LastRank = rank;
        this.m_RoleID = roleID;
        if (this.m_RankText != null)
        {
            this.m_RankText.text = rank.ToString();
        }
    }

    private DressLevelItemUI DressLevelItemUI
    {
        get
        {
            if (this.m_LevelItemUI == null)
            {
                this.m_LevelItemUI = base.GetComponent<DressLevelItemUI>();
            }
            return this.m_LevelItemUI;
        }
    }
}
