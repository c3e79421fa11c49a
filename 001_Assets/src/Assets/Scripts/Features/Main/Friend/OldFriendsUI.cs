/*
 * Shows the player's friend list one page at a time, lets the player mark friends for an
 * invitation, and tracks a QQ invite reward. FriendsUI marks itself dirty when the panel is
 * entered or player data changes. Its next Update then requests that page's range of friends over
 * HTTP and rebuilds one FriendItem per returned role from a hidden template. Each FriendItem calls
 * back through the static FriendsUI.Inst to add or remove its role in a shared invite list, which
 * OpenRoom sends before starting a game. InviteQQfriend caches the latest invite info in static
 * state and raises a change event; CheckInviteQQInfo listens to that event, while
 * InviteFriendQQPanelUI polls the info every five seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// One row of the friend list. SetInfo fills it from the shared page response, and it keeps the
/// role ID that its buttons act on.
/// </summary>
public class FriendItem : MonoBehaviour
{
    /// <summary>
    /// VIP钻石
    /// </summary>
    public BlueDiamondIcon m_BlueVipIcon;
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public Text m_AccountName;
    /// <summary>
    /// 玩家头像
    /// </summary>
    public RemoteTexture m_Icon;
    /// <summary>
    /// 玩家在线状态
    /// </summary>
    public UIStateItem m_OnlineStatus;
    /// <summary>
    /// 玩家等级图标
    /// </summary>
    public GradeItem m_Grade;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public Text m_Level;
    /// <summary>
    /// 玩家性別
    /// </summary>
    public UIStateImage m_Sex;
    /// <summary>
    /// playSpace
    /// </summary>
    public PlayerSpaceButton m_PlayerSpaceButton;
    /// <summary>
    /// 邀请按钮
    /// </summary>
    public GameObject m_InviteBtn;
    /// <summary>
    /// 观看按钮
    /// </summary>
    public GameObject m_WatchBtn;
    /// <summary>
    /// 加入游戏按钮
    /// </summary>
    public GameObject m_JoinBtn;

    /// <summary>
    /// Role shown by this row; Invite, WatchGame and JoinGame all act on it.
    /// </summary>
    private uint m_RoleID;
    /// <summary>
    /// Mirrors whether this role is in FriendsUI's invite list, so Invite knows whether to add or
    /// to cancel.
    /// </summary>
    private bool m_Invited;

    /// <summary>
    /// Reads entry i of the parallel arrays in msg (roleID, publicInfos, gameMode), so each of them
    /// must hold at least i+1 entries. idxInPage is only passed on to the player-space button.
    /// </summary>
    public void SetInfo(GameMessages.HttpResponseFollowDetails msg, int i, int idxInPage, bool isInvited = false)
    {
        m_RoleID = msg.roleID[i];
        var playerInfo = msg.publicInfos[i];

        m_AccountName.text = playerInfo.name;
        m_Icon.SetTexture(playerInfo.icon);
        m_Grade.SetGrade(playerInfo.grade);
        m_PlayerSpaceButton.SetPlayerID(m_RoleID, idxInPage);

        // Exactly one of the grade icon and the level text is visible: a grade of 0 or more shows
        // the icon, and a negative grade shows the level instead.
        m_Grade.gameObject.SetActive(playerInfo.grade >= 0);

        m_Level.text = string.Format(Localization.LevelFormat, playerInfo.levelInfo.level);
        m_Level.gameObject.SetActive(playerInfo.grade < 0);

        m_Sex.State = playerInfo.sex;

        // isInvited can only switch the row to the invited label; false leaves the state and label
        // as they came from the template copy.
        if (isInvited)
        {
            m_Invited = true;
            m_InviteBtn.GetComponentInChildren<Text>().text = Localization.InvitedTxt;
        }

        if (m_OnlineStatus != null)
        {
            // Game modes 1, 4 and 6 map to online states 3, 4 and 5; any other mode leaves the
            // state the item already had.
            if (msg.gameMode[i] == 1)
            {
                m_OnlineStatus.State = 3;
            }
            else if (msg.gameMode[i] == 4)
            {
                m_OnlineStatus.State = 4;
            }
            else if (msg.gameMode[i] == 6)
            {
                m_OnlineStatus.State = 5;
            }
        }

        if (m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(m_RoleID);
        }

        // The VIP display is optional and is updated only when the name text carries a ShowVipInfo
        // component.
        var showVip = m_AccountName.GetComponent<ShowVipInfo>();
        //显示vip信息
        if (showVip != null)
        {
            showVip.UpdateVipInfo(m_RoleID, playerInfo);
            showVip.SetIconBox(playerInfo.curHeadBox);
        }
    }

    private void SetButtonStatus(int status, GameMessages.GamePlayMode gameMode)
    {
        //不在线或者在赢取奖池中
        if (status == 0 || gameMode == GameMessages.GamePlayMode.JACKPOT)
        {
            m_InviteBtn.SetActive(false);
            m_WatchBtn.SetActive(false);
            m_JoinBtn.SetActive(false);
        }
        else if (status == 1)
        {
            m_InviteBtn.SetActive(true);
            m_WatchBtn.SetActive(false);
            m_JoinBtn.SetActive(false);
        }
        else if (status == 2)
        {
            m_InviteBtn.SetActive(false);
            m_WatchBtn.SetActive(true);
            m_JoinBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Toggles this role's invite. Adding fails only when FriendsUI has reached its invite limit;
    /// that shows the full tip and leaves the row unchanged. Cancelling changes the row only if the
    /// role was actually in the list.
    /// </summary>
    public void Invite()
    {
        if (!m_Invited)
        {
            if (FriendsUI.Inst.InviteItem(m_RoleID))
            {
                m_Invited = true;
                m_InviteBtn.GetComponentInChildren<Text>().text = Localization.InvitedTxt;
                UILobby.Current.ShowTips(string.Format(Localization.InvitedTips, m_AccountName.text));
            }
            else
                UILobby.Current.ShowTips(Localization.InviteFullTips);
        }
        else
        {
            if (FriendsUI.Inst.CancelInviteItem(m_RoleID))
            {
                m_Invited = false;
                m_InviteBtn.GetComponentInChildren<Text>().text = Localization.InvitingTxt;
                UILobby.Current.ShowTips(string.Format(Localization.InviteCancelTips, m_AccountName.text));
            }
        }
    }

    public void WatchGame()
    {
        // Watching and joining both start the game on this role's ID and differ only in join type.
        EnterMainGame.Inst.StartGame(m_RoleID, GameMessages.JoinType.JOIN_WITNESS, null, 0, 0, GameMessages.GamePlayMode.SINGLE, null, null, 0, 0, string.Empty, 0);
    }

    public void JoinGame()
    {
        EnterMainGame.Inst.StartGame(m_RoleID, GameMessages.JoinType.JOIN_FRIEND, null, 0, 0, GameMessages.GamePlayMode.SINGLE, null, null, 0, 0, string.Empty, 0);
    }
}

/// <summary>
/// 显示朋友列表，在线状态
/// </summary>
public class FriendsUI : UIEventListener
{
    public GameObject m_Empty;
    public GameObject m_ItemTemplate;
    public Transform m_Content;
    /// <summary>
    /// Page size; it also turns a page number into a friend ID range and gives each row an index
    /// that counts across pages.
    /// </summary>
    public int m_ItemNumPerPage = 8;
    /// <summary>
    /// Largest number of roles InviteItem accepts into m_InvitedRoleIDs.
    /// </summary>
    public int m_InviateLimit = 5;
    public UIPageSelector m_PageSelector;

    /// <summary>
    /// Rows currently shown; ClearItems destroys them before each rebuild.
    /// </summary>
    private List<GameObject> m_Items = new List<GameObject>();
    /// <summary>
    /// Set by MarkDirty and consumed by Update, so several changes within one frame cause a single
    /// page request.
    /// </summary>
    private bool m_PageDirty;
    /// <summary>
    /// Roles marked for invitation. The list outlives page changes so that rebuilt rows can show
    /// their invited state, and it is emptied on each OnEnterUI.
    /// </summary>
    private List<uint> m_InvitedRoleIDs = new List<uint>();
    public static FriendsUI Inst;

    private void Start()
    {
        // FriendItem rows reach this panel through Inst, so this must run before any row's Invite
        // is clicked.
        Inst = this;

        // The template stays hidden; only its copies are activated.
        m_ItemTemplate.gameObject.SetActive(false);
        //界面初始化时，不会触发，FriendInfo OnEnter时被调用了
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
    }

    private void Update()
    {
        if (m_PageSelector != null && m_PageDirty)
        {
            UpdatePageInfo();

            //请求好友Icon;
            if (m_PageSelector.TotalNum > 0)
            {
                // Friend IDs start at 1: page 2 with 8 per page asks for IDs 9 through 16.
                int startId = (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + 1;
                int endId = startId + m_ItemNumPerPage - 1;

                RequestPageContent(startId, endId);
            }
            else
            {
                // With no pages, the old rows are removed and the empty marker is shown without a
                // request.
                ClearItems();
                m_Empty.SetActive(true);
            }

            m_PageDirty = false;
        }
    }

    private void UpdatePageInfo()
    {
        // Ceiling division: 17 friends at 8 per page give (17+7)/8 = 3 pages, and 0 friends give 0
        // pages.
        int totalPageNum = (LocalPlayerDatabase.PlayerInfo.friendNum + m_ItemNumPerPage - 1) / m_ItemNumPerPage;
        //当前数据修改后，所处的Page还存在，重新设定TotalPageNum，当前页码保留，否则跳到最后一页
        m_PageSelector.SetPageNum(m_PageSelector.CurrentNum, totalPageNum);
        // The selector is hidden when every friend fits on one page.
        m_PageSelector.gameObject.SetActive(totalPageNum > 1);
    }

    private void RequestPageContent(int startID, int endID)
    {
        var msg = new GameMessages.HttpRequestFollowDetails();
        msg.followType = 3;
        msg.startID = startID;
        msg.endID = endID;

        // The rows are rebuilt later, when the response reaches UpdateContent.
        GameHttpManager.Inst.Send<GameMessages.HttpResponseFollowDetails>(msg, UpdateContent);
    }

    private void UpdateContent(GameMessages.HttpResponseFollowDetails msg)
    {
        // Old rows are removed before anything else is checked, so a response without roles leaves
        // an empty list with the empty marker shown.
        ClearItems();

        if (msg.roleID == null)
        {
            m_Empty.SetActive(true);
            return;
        }

        for (int i = 0; i < msg.roleID.Length; i++)
        {
            var item = Instantiate(m_ItemTemplate);

            // The index counts across pages: row 2 on page 3 with 8 per page gets (3-1)*8+2 = 18.
            // Without a selector it falls back to the running row count, which equals i because
            // the list was just cleared.
            int idxInPage = m_PageSelector != null ? (m_PageSelector.CurrentNum - 1) * m_ItemNumPerPage + i : m_Items.Count;

            //是否刚刚被邀请过
            uint id = msg.roleID[i];
            bool isInvited = m_InvitedRoleIDs.Contains(id);
            item.GetComponent<FriendItem>().SetInfo(msg, i, idxInPage, isInvited);
            item.gameObject.SetActive(true);
            // Passing false lets the row take its placement from the m_Content layout instead of
            // keeping the template's world position.
            item.gameObject.transform.SetParent(m_Content, false);

            m_Items.Add(item);
        }

        m_Empty.SetActive(m_Items.Count == 0);

        Debugger.Log(name + ":UpdateContent");
    }

    /// <summary>
    /// Entering the panel returns to page 1 while keeping the total, empties the invite list, and
    /// schedules a page request for the next Update.
    /// </summary>
    public override void OnEnterUI(int param = 0)
    {
        LocalPlayerDatabase.RefreshFollowList();
        m_Empty.SetActive(false);
        m_PageSelector.SetPageNum(1, m_PageSelector.TotalNum);
        m_InvitedRoleIDs.Clear();
        MarkDirty();
    }

    private void ClearItems()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i].gameObject);
        }

        m_Items.Clear();
    }

    public void MarkDirty()
    {
        m_PageDirty = true;
    }

    /// <summary>
    /// Refuses once the list holds m_InviateLimit roles, even for a role already in it. Otherwise
    /// adding a role twice is harmless and still returns true. With a limit of 5, the sixth
    /// distinct invite fails.
    /// </summary>
    public bool InviteItem(uint roleID)
    {
        if (m_InvitedRoleIDs.Count >= m_InviateLimit)
            return false;
        if (!m_InvitedRoleIDs.Contains(roleID))
            m_InvitedRoleIDs.Add(roleID);
        return true;
    }

    /// <summary>
    /// True only when the role was in the list.
    /// </summary>
    public bool CancelInviteItem(uint roleID)
    {
        return m_InvitedRoleIDs.Remove(roleID);
    }

    /// <summary>
    /// Sends the invited roles and ignores the reply, then starts a game at once without waiting
    /// for that reply.
    /// </summary>
    public void OpenRoom()
    {
        var msg = new GameMessages.HttpRequestInviteFriends();
        msg.roleIDs = m_InvitedRoleIDs.ToArray();

        GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(msg, res => { });

        EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.SINGLE, null, null, 0, 0, string.Empty, 0);
    }
}

/// <summary>
/// Static holder for the latest QQ invite info, shared by the two invite components below.
/// </summary>
public class InviteQQfriend
{
    /// <summary>
    /// Null until the first response arrives.
    /// </summary>
    public static GameMessages.HttpInviteQQFriendInfo MyInviteQQFriendInfo;
    public static Delegates.VoidCallback OnInviteQQFriendInfoChanged;

    /// <summary>
    /// 主动请求
    /// </summary>
    public static void RefreshInviteQQFriendInfo(Delegates.VoidCallback onSuccess = null)
    {
        // The response handler stores the result and fires the change event; onSuccess is handed
        // to Send alongside it.
        var msg = new GameMessages.HttpGetInviteQQFriendInfo();
        GameHttpManager.Inst.Send<GameMessages.HttpInviteQQFriendInfo>(msg, InviteQQFriendInfo, onSuccess,null,true);
    }
    private static void InviteQQFriendInfo(GameMessages.HttpInviteQQFriendInfo msg)
    {
        // The cache is replaced before the event fires, so listeners read the new data.
        MyInviteQQFriendInfo = msg;
        Invoke(OnInviteQQFriendInfoChanged);
    }

    private static void Invoke(Delegates.VoidCallback t)
    {
        // A delegate with no subscribers is null, so it is called only when something is attached.
        if (t != null)
        {
            t();
        }
    }
}

/// <summary>
/// Keeps a button disabled until the first invite-info request succeeds, and shows a box effect
/// while a reward is claimable.
/// </summary>
public class CheckInviteQQInfo : MonoBehaviour
{
    public GameObject m_BoxEffect;
    private void Start()
    {
        var button = GetComponentInChildren<Button>();
        button.interactable = false;
        m_BoxEffect.SetActive(false);
        // Subscribed before the request goes out, so the response's change event reaches
        // UpdateStatus.
        InviteQQfriend.OnInviteQQFriendInfoChanged += UpdateStatus;
        InviteQQfriend.RefreshInviteQQFriendInfo(()=>
                                                 {
                                                     // Unity reports a destroyed component as null, so
                                                     // this skips the button if it was destroyed before
                                                     // the reply came.
                                                     if (button != null)
                                                     {
                                                         button.interactable = true;
                                                     }
                                                 });
    }

    private void OnDestroy()
    {
        // Unsubscribing matters because the event is static and would otherwise keep calling into
        // a destroyed component.
        InviteQQfriend.OnInviteQQFriendInfoChanged -= UpdateStatus;
    }
    private void UpdateStatus()
    {
        var hasInviteAward = HasInviteAward();
        if (hasInviteAward)
        {
            m_BoxEffect.SetActive(true);
        }
        else
        {
            m_BoxEffect.SetActive(false);
        }
    }

    private bool HasInviteAward()
    {
        
        // Only awardType 1 counts as claimable; type 0, any other value and a missing cache all
        // return false.
        if (InviteQQfriend.MyInviteQQFriendInfo != null)
        {
            var info = InviteQQfriend.MyInviteQQFriendInfo;
            if (info.awardType == 1)//可领取
            {
                return true;
            }
            if (info.awardType == 0)//未达到
            {
                return false;
            }
            //已领取
            return false;
        }
        
        return false;
    }
}

public class InviteFriendQQPanelUI : MonoBehaviour
{
    public BoxOpenUI m_BoxOpenUI;
    public Text m_InviteNumTxt;
    public Button m_ReceiveBtn;
    public Button m_NotReceiveBtn;
    void OnEnable()
    {
        CheckInviteInfo();
        // Refreshes once on enable and then every 5 seconds while enabled. The string must match
        // the method name for InvokeRepeating to find it.
        InvokeRepeating("CheckInviteInfo", 5, 5);
    }

    void OnDisable()
    {
        // One last refresh on close updates the shared cache, and its change event reaches any
        // CheckInviteQQInfo still listening.
        InviteQQfriend.RefreshInviteQQFriendInfo();
        CancelInvoke("CheckInviteInfo");
    }
    public void OpenInviteQfriend()
    {
    }
    /// <summary>
    /// 领取邀请奖励
    /// </summary>
    public void ReceiveInviteAward()
    {
        // Reads boxId from the cached info, so a response must already have arrived. When the box
        // has been opened, the popup closes and the carnival info is refreshed.
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, InviteQQfriend.MyInviteQQFriendInfo.boxId, GameMessages.BoxType.Invite,
                                  () =>
                                  {
                                      GetComponent<UIPopup>().GoBack();
                                      LocalPlayerDatabase.RefreshCarnivalInfo();
                                  });
    }
    private void CheckInviteInfo()
    {
        InviteQQfriend.RefreshInviteQQFriendInfo(UpdateInviteInfo);
    }
    private void UpdateInviteInfo()
    {
        if (InviteQQfriend.MyInviteQQFriendInfo != null)
        {
            var info = InviteQQfriend.MyInviteQQFriendInfo;
            m_InviteNumTxt.GetComponent<Text>().text = string.Format(Localization.InviteQfriendNumTxt, info.inviteNum);
            // The receive button appears only when the reward is claimable. The other button reads
            // as received only for award types other than 0 and 1.
            if (info.awardType == 1)//可领取
            {
                m_ReceiveBtn.gameObject.SetActive(true);
                m_NotReceiveBtn.GetComponentInChildren<Text>().text = Localization.ReceiveStr;
            }
            else if (info.awardType == 0)//未达到
            {
                m_ReceiveBtn.gameObject.SetActive(false);
                m_NotReceiveBtn.GetComponentInChildren<Text>().text = Localization.ReceiveStr;
            }
            else//已领取
            {
                m_ReceiveBtn.gameObject.SetActive(false);
                m_NotReceiveBtn.GetComponentInChildren<Text>().text = Localization.ReceivedStr;
            }
        }
        else
        {
            m_ReceiveBtn.gameObject.SetActive(false);
            m_NotReceiveBtn.GetComponentInChildren<Text>().text = Localization.ReceiveStr;
        }
    }
}
