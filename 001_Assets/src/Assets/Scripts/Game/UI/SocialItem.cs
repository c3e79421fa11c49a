/*
 * Fills one row of a follow or fans list from a HttpResponseFollowDetails at index i: name, icon,
 * grade, sex, region, VIP info, online state, friend marker and a new-fans marker. The friend
 * marker is refreshed on SetInfo and on LocalPlayerDatabase.OnFollowListChanged, subscribed in
 * Start and removed in OnDestroy. The new-fans marker is polled every frame from
 * GameRuntimeMP.NewFansNotificationState at the row's list position.
 */
using UnityEngine;
using UnityEngine.UI;

using GameMessages;

public class SocialItem : MonoBehaviour
{
    public BlueDiamondIcon m_BlueVipIcon;
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public Text m_Region;
    public UIStateItem m_OnlineStatus;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public GameObject m_FriendFlag;
    public FollowStateItem m_FollowStatus;
    public PlayerSpaceButton m_PlayerSpaceButton;
    public GameObject m_NewStatus;
    private uint m_ID;
    /// <summary>
    /// Position of this row in the whole list, used as the index into the new-fans flag array.
    /// </summary>
    private int m_IdxInPage;

	void Start()
    {
        LocalPlayerDatabase.OnFollowListChanged += UpdateFriendFlag;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnFollowListChanged -= UpdateFriendFlag;
    }


    public void SetInfo(HttpResponseFollowDetails msg, int i, int idxInPage, FollowType followType)
    {
        // All arrays in msg are indexed by the same i, so i must be valid for each.
        m_ID = msg.roleID[i];
        PlayerPublicInfo info = msg.publicInfos[i];
        m_FollowStatus.SetFollowInfo(m_ID, info.name);

        m_AccountName.text = info.name;
        // The local player's own row takes its icon from local player data.
        m_Icon.SetTexture(m_ID == LocalPlayerDatabase.LoginInfo.roleID ? LocalPlayerDatabase.PlayerInfo.publicInfo.icon : info.icon);
        m_Grade.SetGrade(info.grade);
        m_Sex.State = info.sex;
        m_PlayerSpaceButton.SetPlayerID(m_ID, idxInPage);

        m_IdxInPage = idxInPage;

        if (m_OnlineStatus != null)
        {
            // Only game modes 1, 4 and 6 set a state (3, 4 and 5); any other mode leaves the state
            // the item already had.
            if (msg.gameMode[i] == 1) // 猜图
            {
                m_OnlineStatus.State = 3;
            }
            else if (msg.gameMode[i] == 4)
            {
                m_OnlineStatus.State = 4;
            }
            else if (msg.gameMode[i] == 6) //小游戏
            {
                m_OnlineStatus.State = 5;
            }
        }

        if (m_Region != null)
        {
            // The region text is built from both the player's IP and area.
            RemoteIPRegion.SetRegionText(m_Region, info.ip, info.area);
        }

        if (m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(m_ID);
        }

        if (m_ShowVipInfo != null)
        {
            m_ShowVipInfo.UpdateVipInfo(m_ID, info);
            m_ShowVipInfo.SetIconBox(info.curHeadBox);
        }

        if (m_AccountName.GetComponent<ShowVipInfo>() != null)
        {
            m_AccountName.GetComponent<ShowVipInfo>().UpdateVipInfo(m_ID, info);
            m_AccountName.GetComponent<ShowVipInfo>().SetIconBox(info.curHeadBox);
        }

        UpdateFriendFlag();
        UpdateNewStaus();
    }

    void UpdateFriendFlag()
    {
        if (m_FriendFlag != null)
        {
            m_FriendFlag.gameObject.SetActive(LocalPlayerDatabase.IsInFriendList(m_ID));
        }

    }

    void UpdateNewStaus()
    {
        if (m_NewStatus != null)
        {
            bool[] states = GameRuntimeMP.NewFansNotificationState;
            // A null array or an index past its end gives false, which hides the marker.
            bool active = states != null && states.Length > m_IdxInPage && states[m_IdxInPage];
            m_NewStatus.SetActive(active);
        }
    }

    void Update()
    {
        // Polled every frame, so the marker follows changes to the shared array without an event.
        UpdateNewStaus();
    }

    public void OnClickWitness()
    {
        EnterMainGame.Inst.StartGame(m_ID, JoinType.JOIN_WITNESS);
    }
}
