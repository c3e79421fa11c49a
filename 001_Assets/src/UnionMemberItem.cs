/*
 * A row in the union member list. Its manage button opens the member-management popup and hands it
 * the member info stored on this row.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class UnionMemberItem : MonoBehaviour
{
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public Text m_CurUnoinJob;
    public Text m_WeekPerUnionLiveness;
    public Text m_SeasonPerLiveness;
    public UIStateItem m_OnlineStatus;
    public PlayerSpaceButton m_PlayerSpaceBtn;
    public Button m_AdminBtn;
    public UIPopup m_UnionMemberManageUI;
    public Image m_SelfBG;

    private UnionMemberInfo m_unionMemberInfo;
    public void SetInfo(UnionMemberInfo info, bool isMyUnion=true)
    {
        
    }
    public void OnClickUnionManageBtn()
    {
        UILobby.Current.Popup(m_UnionMemberManageUI);
        // The popup is fetched as the current popup right after Popup opens it, and is expected to
        // carry UnionMembersManageUI. The stored member info is then passed to it.
        UILobby.Current.CurrentPopup().GetComponent<UnionMembersManageUI>().SetPlayerID(m_unionMemberInfo);
    }
}
