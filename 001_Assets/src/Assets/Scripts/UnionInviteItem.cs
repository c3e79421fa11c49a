/*
 * A union-invite row: SetUnionInviteInfo fills the labels and stores the union ID, join sends a
 * request for that ID, and both success and cancel destroy the row.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示邀请加入军团的项...
/// </summary>
public class UnionInviteItem : MonoBehaviour
{
    public Text m_PlayerName;
    public Text m_UnionName;
    public Image m_UnionIcon;
    public Image m_UnionGradeIcon;

    private int m_UnionID;

    public void SetUnionInviteInfo(InviteUnionInfo msg)
    {
        m_PlayerName.text = msg.playerName;        
        m_UnionName.text = msg.unionName;
        m_UnionIcon.sprite = SpriteSource.Inst.FindSprite("UnionIcon_" + msg.unionIcon);
        m_UnionGradeIcon.sprite = SpriteSource.Inst.FindSprite(LocalResources.UnionTable.Find(msg.unionGrade).Icon); 
        m_UnionID = msg.unionID;
    }

    public void OnClickJoinUnion()
    {
        // The ID keeps its default 0 until SetUnionInviteInfo runs, and the join is skipped in
        // that case.
        if (m_UnionID == 0)
            return;
        LocalPlayerDatabase.SendJoinUnion(m_UnionID, () =>
        {
            UILobby.Current.ShowTips(Localization.TipsJoinUnionSuccess);
            LocalPlayerDatabase.RefreshPlayerInfo();

            // After a successful join, the row is removed the same way as for cancel.
            OnClickCancel();
        });
    }

    public void OnClickCancel()
    {
        Destroy(gameObject);
    }
}
