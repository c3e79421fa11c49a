/*
 * Button that opens a player's profile, either as a detail popup when m_PlayerDetailUI is set or
 * otherwise as the personal space page. A click first checks offline state. It treats id 0 or the
 * logged-in id as the local player, ignores NPCs, and fetches full player info when it is not
 * cached. GotoUI then runs the click callback, clears a new-fans flag and opens the target.
 * SetPlayerID drops cached full info, so the next click for another player fetches again.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

[RequireComponent(typeof(Button))]
public class PlayerSpaceButton : MonoBehaviour {
	#region member

	public UIPage m_MySpaceUI;
	public UIPopup m_PlayerDetailUI;
	public Delegates.VoidCallback OnClickedSpace;
	public OpenPlayerPublicType m_PlayerPublicType;
	public int m_OpenMySpaceTabIndex;

		/// <summary>
		/// Serialized but hidden from the inspector; written by SetPlayerID and replaced by the
		/// logged-in id when 0 is clicked.
		/// </summary>
		[HideInInspector] [SerializeField]
	uint m_PlayerID;
	/// <summary>
	/// Slot in the new-fans state array cleared on click; -1 means no slot.
	/// </summary>
	[HideInInspector] [SerializeField]
	int m_IdxInPage;
		
	PlayerPublicInfo m_PlayerPublicInfo;
	HttpResponsePlayerInfo m_PlayerInfo;
	#endregion

	#region unity callback
	void Awake()
	{
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);	
	}
	#endregion
	public void OnButtonClicked()
	{
        if (OfflineManager.Inst.IsOffline)
        {
            ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.OffLineLogin);
            return;
        }
			// Clicks on an inactive button are ignored, but only after the offline check.
			if (!gameObject.activeSelf)
				return;
				//------如果是自己，直接显示
				if (m_PlayerID == 0 || m_PlayerID == LocalPlayerDatabase.LoginInfo.roleID) {
						m_PlayerPublicInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
						m_PlayerInfo = LocalPlayerDatabase.PlayerInfo;
						m_PlayerID = LocalPlayerDatabase.LoginInfo.roleID;
						GotoUI ();
				} else {
						// NPC ids stop the click with no feedback.
						if (LocalPlayerDatabase.IsNpc(m_PlayerID))
								return;
						
						//------如果是访问私密空间请求服务器信息
						if (m_PlayerDetailUI != null && m_PlayerPublicInfo != null && m_PlayerInfo != null) {
								GotoUI ();
						} else {
								HttpRequestPlayerInfo request = new HttpRequestPlayerInfo ();
								request.requestRoleID = m_PlayerID;
								GameHttpManager.Inst.Send (request, delegate(HttpResponsePlayerInfo response) {
                                        m_PlayerInfo = response; 
										m_PlayerPublicInfo = response.publicInfo;
										GotoUI ();
								},null);
						}
				}
		}
		/// <summary>
		/// 依据数据类型，控制
		/// </summary>

	void GotoUI ()
		{				
        // The click callback runs before opening; PlayerDetailUI uses it to close itself first.
        if(OnClickedSpace != null)
            OnClickedSpace ();
        ClearNewFansState();

				if (m_PlayerDetailUI != null) {
						// 请求服务器数据
						if (m_PlayerID == 0 || m_PlayerID == LocalPlayerDatabase.LoginInfo.roleID)
								return;
						if (m_PlayerPublicInfo == null) {
								HttpRequestPlayerInfo request = new HttpRequestPlayerInfo ();
								request.requestRoleID = m_PlayerID;
								GameHttpManager.Inst.Send (request, delegate(HttpResponsePlayerInfo response) {
										UILobby.Current.Popup(m_PlayerDetailUI);
										UILobby.Current.CurrentPopup().GetComponent<PlayerDetailUI>().SetInfo(m_PlayerPublicInfo, m_PlayerID,false,m_PlayerPublicType,response.curUnionID,response.curUnionIcon.ToString(),response.curUnionName);
								},null);
						} else {
								UILobby.Current.Popup (m_PlayerDetailUI);
								UILobby.Current.CurrentPopup().GetComponent<PlayerDetailUI>().SetInfo(m_PlayerPublicInfo, m_PlayerID, false, m_PlayerPublicType,m_PlayerInfo.curUnionID,m_PlayerInfo.curUnionIcon,m_PlayerInfo.curUnionName);
						}

				} else if (m_MySpaceUI != null && m_PlayerInfo != null) {
						UILobby.Current.GoToPage (m_MySpaceUI);

						// For the local player the page gets id 0 and null info, which the space
						// tabs read as the local player.
						if (m_PlayerID == LocalPlayerDatabase.LoginInfo.roleID)
						{
								//不刷新跳转
                                UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(0, null, m_OpenMySpaceTabIndex);
						}
						else
						{
								//在个人空间跳转个人空间，刷新相关信息
								UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(m_PlayerID, m_PlayerInfo, m_OpenMySpaceTabIndex);
						}
						
						// Flower status tips also open the flower panel on the new page when one
						// exists.
						if(m_PlayerPublicType == OpenPlayerPublicType.FlowerStatusTip)
						{
								MySpaceFlower mySpaceFlower = UILobby.Current.CurrentPage().GetComponentInChildren<MySpaceFlower>();
								if(mySpaceFlower != null) {
										mySpaceFlower.TogglePanel();
								}
						}
				}
		}

    void ClearNewFansState()
    {
        // Skips a negative index, a missing array and an index past its end.
        if (m_IdxInPage >= 0 && GameRuntimeMP.NewFansNotificationState != null && GameRuntimeMP.NewFansNotificationState.Length > m_IdxInPage)
		{
			GameRuntimeMP.NewFansNotificationState[m_IdxInPage] = false;
		}
    }

		public void SetPlayerID (uint id, int idxInPage = -1, PlayerPublicInfo publicInfo = null)
		{
				m_PlayerID = id;
				m_IdxInPage = idxInPage;
				m_PlayerPublicInfo = publicInfo;
				// Drops cached full info so the next click fetches it for this id.
				m_PlayerInfo = null;
		}
}
