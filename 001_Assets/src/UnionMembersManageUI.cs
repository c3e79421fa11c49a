/*
 * A popup for managing one union member. A button passes an operation code from 1 to 6, which
 * selects the confirmation prompt shown with the member's account name. On confirmation, the code
 * and player ID are sent to the server. On success, the members page is reset, union info is
 * reloaded and the popup closes.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;


public class UnionMembersManageUI : MonoBehaviour
{
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public Text m_CurUnoinJob;
    public GameObject m_ManageBtn1;
    public GameObject m_QuitUnionBtn;
    private uint m_PlayerID;           //玩家的id
    private UnionMemberInfo m_MemberInfo;

    public void SetPlayerID(UnionMemberInfo info)
    {
        
    }
    public void OnManageBtnClick(int i)
    {
        // Comparing the code with the member's current job as an int stops a request that would
        // assign the job the member already has.
        if((int)m_MemberInfo.curUnionJob==i)
        {
            UILobby.Current.ShowTips(Localization.UnionSameJobTips);
            return;
        }
        string tips=string.Empty;
        switch (i)
        {
            case 1:
                tips = Localization.UnionTransferLeaderConfirmTips;
                break;
            case 2:
                tips = Localization.UnionSetSecondLeaderConfirmTips;
                break;
            case 3:
                tips = Localization.UnionSetGoddessConfirmTips;
                break;
            case 4:
                tips = Localization.UnionSetBigGodConfirmTips;
                break;
            case 5:
                tips = Localization.UnionSetMemberConfirmTips;
                break;
            case 6:
                tips = Localization.UnionKickOutConfirmTips;
                break;
        }
     
        // The selected prompt is formatted with the account name text, so each prompt's
        // placeholder receives that name.
        UILobby.Current.ShowMessageBoxYesNo(string.Format(tips, m_AccountName.text), Localization.MsgBoxConfirm, Localization.MsgBoxCancel, Localization.MsgBoxTitle,
         () =>
         {
             SendUnionManageInfo(m_PlayerID, i, () =>
             {
                 if (Debugger.IsNormalLevel)
                     Debugger.Log("对 " + m_PlayerID + "的操作是 " + i);
                 // This runs only after the server confirms. The members page is found under the
                 // current page, so the popup must still be on top of that page here.
                 UILobby.Current.CurrentPage().GetComponentInChildren<UnionMembersPage>().Reset();
                 LocalPlayerDatabase.RefreshPlayerUnionInfo(0, null);
                 UILobby.Current.CloseCurrent();
             });
         });
    }

    private GameAsyncCallback SendUnionManageInfo(uint playerID,int operate, Delegates.VoidCallback onSuccess = null)
    {
        HttpRequestUnionMemberManage msg = new HttpRequestUnionMemberManage();
        msg.player = playerID;
        msg.operate = operate;
        // onSuccess is passed as the success callback, so the follow-up in OnManageBtnClick runs
        // only after the server accepts the operation.
        return GameHttpManager.Inst.Send<HttpResponseUnionMemberManage>(msg, null, onSuccess, null, true);
    }
}
