/*
 * Fills one row of the piece-donation ranking from a UnionPieceItemInfo. Most widgets are
 * null-checked so a prefab may leave them out, while m_PlayerIcon is set unconditionally. The
 * flower button is hidden on the local player's own row, and the time label shows the time passed
 * since info.time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnionPieceDonateRankItem : MonoBehaviour
{
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_PlayerIcon;
    public UIStateImage m_Sex;

    public Text m_ParamText;
    public UIStateImage m_RankIcons;
    public FlowerButton m_FlowerButton;  //点赞花
    public PlayerSpaceButton m_PlayerSpaceButton;  //点击显示玩家的瞄一眼界面
    public Text m_Time;

    public void SetInfo(GameMessages.UnionPieceItemInfo info)
    {
        if (m_ShowVipInfo != null)
        {
        }
        if (m_PlayerSpaceButton != null)
        {
            m_PlayerSpaceButton.SetPlayerID(info.player.roleID);
        }
        if (m_AccountName != null)
        {
            m_AccountName.text = info.player.name;
        }

        // The local player's own row takes the icon from local PlayerInfo.
        m_PlayerIcon.SetTexture(
            info.player.roleID == LocalPlayerDatabase.LoginInfo.roleID
            ? LocalPlayerDatabase.PlayerInfo.publicInfo.icon
            : info.player.icon,
            null);
        if (m_Sex != null)
        {
            m_Sex.State = info.player.sex;

        }

        if (m_ParamText != null)
        {
            m_ParamText.text = info.param.ToString();
        }

        if (m_FlowerButton != null)
        {
            if (info.player.roleID == LocalPlayerDatabase.LoginInfo.roleID)
            {
                m_FlowerButton.gameObject.SetActive(false);
            }
            else
            {
                m_FlowerButton.gameObject.SetActive(true);
                m_FlowerButton.SetFlowerInfo(info.player.roleID, info.player.name);
            }
        }

        if (m_Time != null)
        {
            CaculateTime(info.time);
        }
    }

    /// <summary>
    /// The caller sets the rank apart from SetInfo; the number becomes the UIStateImage state.
    /// </summary>
    public void SetRankIcons(int rank)
    {
        if (m_RankIcons != null)
        {
            m_RankIcons.State = rank;

        }
    }

    /// <summary>
    /// Elapsed value is now minus the stamp: now 1000 and time 400 pass 600 to the short formatter.
    /// </summary>
    void CaculateTime(int time)
    {
        int _speedTime = UtcTimeStamp.Now - time;
        m_Time.text = UITimeText.GetFormatTimeShort(_speedTime, false);
    }
}
