/*
 * Runs the team-room page. It shows the room's members in fixed slots and fills four invitation
 * tabs: friends, fans, recent teammates and union members. On enable it subscribes to player-info
 * changes and asks LocalPlayerDatabase to refresh relations; the first change after that loads
 * every tab, and later changes reload only the selected one. Every tab's role ids go through
 * CreateInvitationList, which fetches batch player info, reuses or creates list items keyed by
 * role id, and destroys items the server no longer returns. Team-server callbacks update invite
 * states and set a dirty flag that Update turns into a member-slot rebuild, and a pending
 * start-game countdown also mutes member syncs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPage), typeof(CanvasGroup))]
public sealed class TeamplayRoomUI : GameTeamNetBehaviour
{
    /// <summary>
    /// Looks up the UIPage component once and caches it; RequireComponent keeps one on the same
    /// object.
    /// </summary>
    public UIPage page
    {
        get { return this.m_Page = this.m_Page ?? this.GetComponent<UIPage>(); }
    }

    private UIPage m_Page;

    /// <summary>
    /// Pairs a player's public info with the list item showing it, so a tab lookup can both update
    /// and destroy that item by role id.
    /// </summary>
    private class TeamInvitationRoleInfo
    {
        public GameMessages.PlayerPublicInfo info;
        public TeamplayInvitationItem displayItem;

        public TeamInvitationRoleInfo(GameMessages.PlayerPublicInfo info, TeamplayInvitationItem displayItem)
        {
            this.info = info;
            this.displayItem = displayItem;
        }
    }

    /// <summary>
    /// Seconds the start button's UIStateItem stays at state 1 after a start request. While this
    /// countdown runs, member syncs are ignored and a reconnect leaves the page.
    /// </summary>
    [SerializeField, Range(0f, 5f)]
    private float m_ButtonCountdown = 4f;

    /// <summary>
    /// Seconds the refresh button stays at state 1, with the remaining seconds written to
    /// m_RefreshCountdownLabel each second.
    /// </summary>
    [SerializeField, Range(0f, 20f)]
    private float m_RefreshCountdown = 15f;
    [SerializeField]
    private UIPopup m_TeamplayMatchUI = null;

    [SerializeField]
    private List<TeamplayMemberItem> m_TeamMembers = null;

    [SerializeField]
    private TeamplayInvitationItem m_InvitationItemPrefab = null;

    [SerializeField]
    private Button m_ConfirmButton = null;

    [SerializeField]
    private Button m_CloseButton = null;

    [SerializeField]
    private UITabPage m_InvitationPanel = null;

    [SerializeField]
    private Button m_RefreshButton = null;

    [SerializeField]
    private Text m_RefreshCountdownLabel = null;

    /// <summary>
    /// Indexed by tab: 0 friends, 1 fans, 2 recent teammates, 3 union members, matching the
    /// tabIndex values passed to CreateInvitationList.
    /// </summary>
    [SerializeField]
    private UIScrollRect[] m_TabViews = null;

    /// <summary>
    /// Per-tab count labels, using the same tab indices as m_TabViews.
    /// </summary>
    [SerializeField]
    private Text[] m_NumberLabels = null;

    /// <summary>
    /// Per-tab placeholders, shown while a tab has no items.
    /// </summary>
    [SerializeField]
    private RectTransform[] m_PlaceHolders = null;

    /// <summary>
    /// Upper end of every tab's request range; friends paging stops once the friends lookup holds
    /// this many entries.
    /// </summary>
    private const int MAX_INVITATION_DISPLAY_NUM = 100;

    /// <summary>
    /// Friends page size: a page spans startIndex to startIndex + 6, clamped to
    /// MAX_INVITATION_DISPLAY_NUM.
    /// </summary>
    private const int NUM_PER_INVITATION_PAGE = 7;

    /// <summary>
    /// Set by player-info changes and member syncs; Update rebuilds the slots once and clears it,
    /// so several events in one frame cost one reload.
    /// </summary>
    private bool m_RoomDirty = false;

    /// <summary>
    /// Role id to item maps, one per tab. A player can appear in several tabs, so invite-state
    /// changes check all four maps.
    /// </summary>
    private Dictionary<uint, TeamInvitationRoleInfo> m_FriendsLookup = null;
    private Dictionary<uint, TeamInvitationRoleInfo> m_FansLookup = null;
    private Dictionary<uint, TeamInvitationRoleInfo> m_RecentTeammatesLookup = null;
    private Dictionary<uint, TeamInvitationRoleInfo> m_UnionMembersLookup = null;

    /// <summary>
    /// Slot index of the member placed last; each member's own position sets it, and ClearMember
    /// resets it to 0.
    /// </summary>
    private int m_MemberPositionCursor = 0;
    private bool m_NextFriendsPage = false;
    /// <summary>
    /// True from a friends request until its CreateInvitationList completion runs, so scroll paging
    /// cannot start an overlapping friends request.
    /// </summary>
    private bool m_RequestingFriends = false;

    /// <summary>
    /// Set in OnEnable so the next OnPlayerInfoChanged loads every tab, not only the selected one.
    /// </summary>
    private bool m_FirstLoad = false;

    /// <summary>
    /// Non-null while the start-game countdown runs; member sync, reconnect and disconnect handling
    /// treat it as "start pending".
    /// </summary>
    private Coroutine m_ConfirmCountdownCoroutine = null;

    public Button m_InviteUnionBtn;
    public GameObject m_UnionBtn;
    public GameObject m_UnionView;
    public GameObject m_UnionTabBtn;
    /// <summary>
    /// Cached in OnEnable from curUnionID &gt; 0; gates every union-member request.
    /// </summary>
    private bool m_HadUnion = false;

    protected override void Awake()
    {
        base.Awake();

        // The lookups must exist before OnEnable handlers and ClearMember-driven code touch them,
        // so they are built here.
        this.m_FriendsLookup = new Dictionary<uint, TeamInvitationRoleInfo>();
        this.m_FansLookup = new Dictionary<uint, TeamInvitationRoleInfo>();
        this.m_RecentTeammatesLookup = new Dictionary<uint, TeamInvitationRoleInfo>();
        this.m_UnionMembersLookup = new Dictionary<uint, TeamInvitationRoleInfo>();
        this.ClearMember();
    }

    private void OnEnable()
    {
        // Each listener added here is removed in OnDisable, keeping one registration per enable.
        LocalPlayerDatabase.OnPlayerInfoChanged += this.OnPlayerInfoChanged;
        this.m_ConfirmButton.onClick.AddListener(this.OnStartGameClicked);
        this.m_CloseButton.onClick.AddListener(this.OnExitRoomClicked);
        // Only the friends view (tab 0) pages on scroll, and only when it has a vertical
        // scrollbar.
        if (this.m_TabViews[0].verticalScrollbar)
            this.m_TabViews[0].verticalScrollbar.onValueChanged.AddListener(this.OnFriendsViewVerticalScrollbarValueChanged);
        this.m_RefreshButton.onClick.AddListener(this.OnRefreshClicked);

        // Set before the refresh calls so the next player-info change does the full first load.
        this.m_FirstLoad = true;
        LocalPlayerDatabase.RefreshRelationCount();
        LocalPlayerDatabase.RefreshFollowList();
        // The union invite button, union button, view and tab are shown only when the player's
        // curUnionID is above 0.
        this.m_InviteUnionBtn.gameObject.SetActive(LocalPlayerDatabase.PlayerInfo.curUnionID>0?true:false);
        m_HadUnion = LocalPlayerDatabase.PlayerInfo.curUnionID>0?true:false;
        if(m_HadUnion)
        {
            m_UnionBtn.SetActive(true);
            m_UnionView.SetActive(true);
            m_UnionTabBtn.SetActive(true);
        }
        else
        {
            m_UnionBtn.SetActive(false);
            m_UnionView.SetActive(false);
            m_UnionTabBtn.SetActive(false);
        }
    }

    private void OnDisable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= this.OnPlayerInfoChanged;
        this.m_ConfirmButton.onClick.RemoveListener(this.OnStartGameClicked);
        this.m_CloseButton.onClick.RemoveListener(this.OnExitRoomClicked);
        // Button states go back to 0 and all invitation items are destroyed, so the next enable
        // starts from empty lists.
        this.m_ConfirmButton.GetComponent<UIStateItem>().State = 0;
        if (this.m_TabViews[0].verticalScrollbar)
            this.m_TabViews[0].verticalScrollbar.onValueChanged.RemoveListener(this.OnFriendsViewVerticalScrollbarValueChanged);
        this.m_RefreshButton.onClick.RemoveListener(this.OnRefreshClicked);
        this.m_RefreshButton.GetComponent<UIStateItem>().State = 0;

        this.ClearMember();
        this.ClearInvitationList();
        this.m_RoomDirty = false;
        this.m_NextFriendsPage = false;
        this.m_RequestingFriends = false;
        this.m_ConfirmCountdownCoroutine = null;
    }

    private void Update()
    {
        // Re-evaluated every frame: the start button shows only when a room context exists, it has
        // members, and the local role is its leader.
        this.m_ConfirmButton.gameObject.SetActive(TeamplayRoomContext.instance != null
            && TeamplayRoomContext.instance.memberLookup.Count > 0
            && LocalPlayerDatabase.LoginInfo.roleID == TeamplayRoomContext.instance.leaderRoleID);

        if (this.m_RoomDirty)
        {
            this.ReloadMembers();
            this.m_RoomDirty = false;
        }
    }

    private void OnFriendsViewVerticalScrollbarValueChanged(float value)
    {
        // Worked example: with 7 friends loaded and friendNum 20, reaching value 0 requests 8..14;
        // with 98 loaded it requests 99..100, since min(105, 100) is 100.
        if (this.m_FriendsLookup.Count >= TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM)
            return;
        int friendsLeft = LocalPlayerDatabase.PlayerInfo.friendNum - this.m_FriendsLookup.Count;
        this.m_NextFriendsPage = value == 0f && friendsLeft > 0;
        // m_RequestingFriends blocks a second page until the previous one's list build completes.
        if (this.m_InvitationItemPrefab && this.m_NextFriendsPage && !this.m_RequestingFriends)
        {
            int startIndex = this.m_FriendsLookup.Count + 1;
            int endIndex = Mathf.Min(startIndex + TeamplayRoomUI.NUM_PER_INVITATION_PAGE - 1, TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM);
            this.RequestSocialFriends(startIndex, endIndex);
            this.m_NextFriendsPage = false;
        }
    }

    private void OnPlayerInfoChanged()
    {
        // Any player-info change also marks the member slots for a rebuild in the next Update.
        this.m_RoomDirty = true;

        int startIndex = 0;
        int endIndex = 0;
        // First load: friends get their first page (1..7 when empty), fans and union members get
        // the whole 1..100 range, and recent teammates come from local storage.
        if (this.m_InvitationItemPrefab && this.m_FirstLoad)
        {
            startIndex = this.m_FriendsLookup.Count + 1;
            endIndex = Mathf.Min(startIndex + TeamplayRoomUI.NUM_PER_INVITATION_PAGE - 1, TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM);
            this.RequestSocialFriends(startIndex, endIndex);

            startIndex = this.m_FansLookup.Count + 1;
            endIndex = TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM;
            this.RequestSocialFans(startIndex, endIndex);

            if(m_HadUnion)
            {
                startIndex = this.m_UnionMembersLookup.Count + 1;
                endIndex = TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM;
                this.RequestUnionMembers(startIndex, endIndex);
            }

            this.LoadRecentTeammates();

            this.m_FirstLoad = false;
        }

        // The selected tab index uses the same numbering as the tab arrays; that tab is cleared
        // and reloaded from index 1.
        var currentTab = this.m_InvitationPanel.GetSelectedTabIndex();

        startIndex = 1;
        endIndex = Mathf.Min(startIndex + TeamplayRoomUI.NUM_PER_INVITATION_PAGE - 1, TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM);
        switch (currentTab)
        {
            case 0:
                Debugger.Log("Refresh friends tab");
                this.ClearFriendsList();
                this.RequestSocialFriends(startIndex, endIndex);
                break;

            case 1:
                Debugger.Log("Refresh fans tab");
                this.ClearFansList();
                this.RequestSocialFans(startIndex, TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM);
                break;

            case 2:
                Debugger.Log("Refresh recent team mates tab");
                this.ClearRecentTeammatesList();
                this.LoadRecentTeammates();
                break;

            case 3:
                Debugger.Log("Refresh union's members tab");
                this.ClearUnionMemberList();
                if(m_HadUnion)
                    this.RequestUnionMembers(startIndex, TeamplayRoomUI.MAX_INVITATION_DISPLAY_NUM);
                break;

        }
    }

    /// <summary>
    /// Requests a window of friends with onlineFirst set. The reply's ids are appended to the keys
    /// already held, because CreateInvitationList destroys any item whose id is not in the list it
    /// is given; this keeps earlier pages.
    /// </summary>
    private void RequestSocialFriends(int startIndex, int endIndex)
    {
        var request = new GameMessages.HttpRequestFollowDetails();
        request.followType = 3;
        request.startID = startIndex;
        request.endID = endIndex;
        request.onlineFirst = true;

        this.m_RequestingFriends = true;
        GameHttpManager.Inst.Send(request, (GameMessages.HttpResponseFollowDetails response) =>
        {
            // Replies arriving after the page's object is deactivated are dropped.
            if ((object)this == null || false == this.gameObject.activeSelf)
                return;

            var ids = new List<uint>(this.m_FriendsLookup.Keys);
            if (response.roleID != null)
                ids.AddRange(response.roleID);

            this.CreateInvitationList(0, ids.ToArray(), this.m_FriendsLookup, (onlineCount) =>
            {
                if ((object)this == null || false == this.gameObject.activeSelf)
                    return;

                // The paging guard is released only when the list build completes.
                this.m_RequestingFriends = false;
            });
        });
    }

    /// <summary>
    /// Fans are requested as one range with no completion callback, so they never touch the friends
    /// paging flag.
    /// </summary>
    private void RequestSocialFans(int startIndex, int endIndex)
    {
        var request = new GameMessages.HttpRequestFollowDetails();
        request.followType = 2;
        request.startID = startIndex;
        request.endID = endIndex;

        GameHttpManager.Inst.Send(request, (GameMessages.HttpResponseFollowDetails response) =>
        {
            if ((object)this == null || false == this.gameObject.activeSelf)
                return;

            var ids = new List<uint>(this.m_FansLookup.Keys);
            if (response.roleID != null)
                ids.AddRange(response.roleID);

            this.CreateInvitationList(1, ids.ToArray(), this.m_FansLookup);
        });
    }
    /// <summary>
    /// Same pattern as fans; callers request it only when m_HadUnion is set.
    /// </summary>
    private void RequestUnionMembers(int startIndex, int endIndex)
    {
        var request = new GameMessages.HttpRequestFollowDetails();
        request.followType = 4;
        request.startID = startIndex;
        request.endID = endIndex;

        GameHttpManager.Inst.Send(request, (GameMessages.HttpResponseFollowDetails response) =>
        {
            if ((object)this == null || false == this.gameObject.activeSelf)
                return;

            var ids = new List<uint>(this.m_UnionMembersLookup.Keys);
            if (response.roleID != null)
                ids.AddRange(response.roleID);

            this.CreateInvitationList(3, ids.ToArray(), this.m_UnionMembersLookup);
        });
    }

    /// <summary>
    /// Recent teammates come from a local list, not a follow request, but still go through the
    /// batch player-info lookup.
    /// </summary>
    private void LoadRecentTeammates()
    {
        var ids = LocalPlayerDatabase.LoadRecentTeammatesLocal();
        this.CreateInvitationList(2, ids, this.m_RecentTeammatesLookup);
    }

    /// <summary>
    /// Turns role ids into list items for one tab. With null or empty ids, it sets the label to 0,
    /// shows the placeholder and returns without a request. In that case existing items stay and
    /// completeCallback is not invoked.
    /// </summary>
    private void CreateInvitationList(int tabIndex, uint[] roleIDs, IDictionary<uint, TeamInvitationRoleInfo> infoLookup, System.Action<int> completeCallback = null)
    {
        if (roleIDs == null || roleIDs.Length == 0)
        {
            this.m_NumberLabels[tabIndex].text = "0";
            this.m_PlaceHolders[tabIndex].gameObject.SetActive(true);
            return;
        }

        var request = new GameMessages.HttpRequestBatchPlayerInfo();
        request.requestedRoleID = roleIDs;
        GameHttpManager.Inst.Send(request, (GameMessages.HttpResponseBatchPlayerInfo response) =>
        {
            if ((object)this == null || false == this.gameObject.activeSelf)
                return;

            var onlineCount = 0;
            // The response arrays are parallel, indexed by i, so status, info and gameMode all
            // refer to requestedRoleID[i].
            for (int i = 0; i < response.requestedRoleID.Length; i++)
            {
                // Entries with status 0 are skipped entirely: no item is created or updated, and
                // they are not counted.
                if (response.status[i] == 0)
                    continue;

                // Players below the teamplay unlock level or grade are skipped. An item they
                // already have survives, because the removal pass below checks only the requested
                // ids.
                if (response.info[i].levelInfo.level < LocalPlayerDatabase.Settings.teamplayUnlockLevel
                    || response.info[i].grade < LocalPlayerDatabase.Settings.teamplayUnlockGrade)
                    continue;

                TeamplayInvitationItem invitation = null;
                // An existing item is refreshed in place. Otherwise one is instantiated under this
                // tab's content, with InviteOtherPlayer as its invite callback.
                if (infoLookup.ContainsKey(response.requestedRoleID[i]))
                {
                    invitation = infoLookup[response.requestedRoleID[i]].displayItem;
                    invitation.Set(response.requestedRoleID[i], response.info[i]);
                }
                else
                {
                    invitation = this.m_InvitationItemPrefab.Instantiate(response.requestedRoleID[i], response.info[i], this.m_TabViews[tabIndex].content, this.InviteOtherPlayer);
                    infoLookup.Add(response.requestedRoleID[i], new TeamInvitationRoleInfo(response.info[i], invitation));
                }

                // Status 2 maps gameMode to a playing state: 1 gives PlayingTeam, 4 gives
                // PlayingJackpot, 5 or 6 give PlayingMess, and anything else gives PlayingSingle.
                // Otherwise a current room member is shown as Joined, and any other item keeps its
                // state.
                if (response.status[i] == 2)
                {
                    if (response.gameMode[i] == 1)
                    {
                        invitation.inviteState = TeamplayInvitationItem.InviteState.PlayingTeam;
                    }
                    else if (response.gameMode[i] == 4)
                    {
                        invitation.inviteState = TeamplayInvitationItem.InviteState.PlayingJackpot;
                    }
                    else if (response.gameMode[i] == 5 || 
                        response.gameMode[i] == 6)
                    {
                        invitation.inviteState = TeamplayInvitationItem.InviteState.PlayingMess;
                    }
                    else
                    {
                        invitation.inviteState = TeamplayInvitationItem.InviteState.PlayingSingle;
                    }
                }
                else if (TeamplayRoomContext.instance != null && TeamplayRoomContext.instance.memberLookup.ContainsKey(response.requestedRoleID[i]))
                {
                    invitation.inviteState = TeamplayInvitationItem.InviteState.Joined;
                }

                // Counts every entry that passed the status and unlock filters; the friends
                // callback receives it but does not use it.
                onlineCount++;
            }            

            // Removal pass: for example, with lookup keys {5, 9} and requested ids [9, 12], role
            // 5's item is destroyed and removed.
            var oldRoleIDs = new List<uint>(infoLookup.Keys);
            var newRoleIDs = response.requestedRoleID as IList<uint>;
            for(int i = 0; i < oldRoleIDs.Count; i++)
            {
                if(!newRoleIDs.Contains(oldRoleIDs[i]))
                {
                    var displayItem = infoLookup[oldRoleIDs[i]].displayItem;
                    infoLookup.Remove(oldRoleIDs[i]);
                    displayItem.Destroy();
                }
            }
            
            // Showing all invitation (no just the online ones).
            this.m_NumberLabels[tabIndex].text = infoLookup.Count.ToString();

            // The placeholder shows only when the tab ends up with no items.
            this.m_PlaceHolders[tabIndex].gameObject.SetActive(infoLookup.Count == 0);
            
            if (completeCallback != null)
            {
                completeCallback(onlineCount);
            }
        });
    }

    private void ClearFriendsList()
    {
        // Keys are copied to an array first because a Dictionary cannot be changed while its keys
        // are enumerated.
        var ids = new uint[this.m_FriendsLookup.Keys.Count];
        this.m_FriendsLookup.Keys.CopyTo(ids, 0);
        for (int i = 0; i < ids.Length; i++)
        {
            var displayItem = this.m_FriendsLookup[ids[i]].displayItem;
            this.m_FriendsLookup.Remove(ids[i]);
            displayItem.Destroy();
        }
        this.m_FriendsLookup.Clear();
    }

    private void ClearFansList()
    {
        var ids = new uint[this.m_FansLookup.Keys.Count];
        this.m_FansLookup.Keys.CopyTo(ids, 0);
        for (int i = 0; i < ids.Length; i++)
        {
            var displayItem = this.m_FansLookup[ids[i]].displayItem;
            this.m_FansLookup.Remove(ids[i]);
            displayItem.Destroy();
        }
        this.m_FansLookup.Clear();
    }
    private void ClearUnionMemberList()
    {
        var ids = new uint[this.m_UnionMembersLookup.Keys.Count];
        this.m_UnionMembersLookup.Keys.CopyTo(ids, 0);
        for (int i = 0; i < ids.Length; i++)
        {
            var displayItem = this.m_UnionMembersLookup[ids[i]].displayItem;
            this.m_UnionMembersLookup.Remove(ids[i]);
            displayItem.Destroy();
        }
        this.m_UnionMembersLookup.Clear();
    }

    private void ClearRecentTeammatesList()
    {
        var ids = new uint[this.m_RecentTeammatesLookup.Keys.Count];
        this.m_RecentTeammatesLookup.Keys.CopyTo(ids, 0);
        for (int i = 0; i < ids.Length; i++)
        {
            var displayItem = this.m_RecentTeammatesLookup[ids[i]].displayItem;
            this.m_RecentTeammatesLookup.Remove(ids[i]);
            displayItem.Destroy();
        }
        this.m_RecentTeammatesLookup.Clear();
    }

    /// <summary>
    /// Clears all four tabs; used on disable.
    /// </summary>
    private void ClearInvitationList()
    {
        this.ClearFriendsList();
        this.ClearFansList();
        this.ClearRecentTeammatesList();
        this.ClearUnionMemberList();
    }

    private void ClearMember()
    {
        // Blanks every slot and detaches its listeners, so ReloadMembers can attach them again
        // without duplicates.
        for (int i = 0; i < this.m_TeamMembers.Count; i++)
        {
            this.m_TeamMembers[i].SetInfo(0, 0, null, Robot.SummarizingState.OFFLINE);
            this.m_TeamMembers[i].kickoutClicked.RemoveListener(this.RemoveOtherPlayer);
            this.m_TeamMembers[i].exitClicked.RemoveListener(this.OnExitRoomClicked);
        }
        this.m_MemberPositionCursor = 0;
    }

    /// <summary>
    /// Does nothing without a room context. Otherwise each member is placed at the slot given by
    /// its own position, so positions must be valid indices into m_TeamMembers. Each member's role
    /// is then marked Joined in every tab that lists it.
    /// </summary>
    private void ReloadMembers()
    {
        if (TeamplayRoomContext.instance == null)
            return;

        this.ClearMember();
        foreach (var iter in TeamplayRoomContext.instance.memberLookup)
        {
            this.m_MemberPositionCursor = iter.Value.position;
            this.m_TeamMembers[this.m_MemberPositionCursor].SetInfo(TeamplayRoomContext.instance.leaderRoleID, iter.Key, iter.Value.info, iter.Value.summarizingState);
            this.m_TeamMembers[this.m_MemberPositionCursor].kickoutClicked.AddListener(this.RemoveOtherPlayer);
            this.m_TeamMembers[this.m_MemberPositionCursor].exitClicked.AddListener(this.OnExitRoomClicked);

            if (this.m_FriendsLookup.ContainsKey(iter.Key))
                this.m_FriendsLookup[iter.Key].displayItem.inviteState = TeamplayInvitationItem.InviteState.Joined;

            if (this.m_FansLookup.ContainsKey(iter.Key))
                this.m_FansLookup[iter.Key].displayItem.inviteState = TeamplayInvitationItem.InviteState.Joined;

            if (this.m_UnionMembersLookup.ContainsKey(iter.Key))
                this.m_UnionMembersLookup[iter.Key].displayItem.inviteState = TeamplayInvitationItem.InviteState.Joined;

            if (this.m_RecentTeammatesLookup.ContainsKey(iter.Key))
                this.m_RecentTeammatesLookup[iter.Key].displayItem.inviteState = TeamplayInvitationItem.InviteState.Joined;
        }
    }

    private void OnExitRoomClicked()
    {
        var message = Localization.TeamplayExitConfirm;
        // Confirmed exits go through the room context when one exists; without one, the page just
        // navigates back.
        UILobby.Current.ShowMessageBoxYesNo(message, Localization.MsgBoxConfirm, Localization.MsgBoxCancel, Localization.MsgBoxTitle, () =>
        {
            if (TeamplayRoomContext.instance != null)
                TeamplayRoomContext.instance.ExitTeamRoom();
            else
                this.GetComponent<UIPage>().GoBack();
        });
    }

    private void OnStartGameClicked()
    {
        // Leader only, though Update already hides the button from others. The countdown is
        // restarted, networkWait is set, and CmdTeamStartGame goes to the team server;
        // OnTeamStartGame clears the wait.
        if (TeamplayRoomContext.instance.leaderRoleID == LocalPlayerDatabase.LoginInfo.roleID)
        {
            if (this.m_ConfirmCountdownCoroutine != null)
            {
                this.StopCoroutine(this.m_ConfirmCountdownCoroutine);
                this.m_ConfirmCountdownCoroutine = null;
            }
            this.m_ConfirmCountdownCoroutine = this.StartCoroutine(this.WaitAndEnable(this.m_ButtonCountdown, this.m_ConfirmButton));

            if (Debugger.IsNormalLevel)
                Debugger.Log("Start teamplay with team id = " + TeamplayRoomContext.instance.teamID);

            TeamplayRoomContext.instance.networkWait = true;
            var msg = new GameMessages.CmdTeamStartGame();
            GameTeamNetManager.Inst.Send(msg);
        }
        else
        {
            Debug.LogWarning("you are not leader !");
        }
    }

    private void RequestTeamMatch()
    {
        Debug.Log("HttpRequestTeamMatchServer");
        var request = new GameMessages.HttpRequestTeamMatchServer();
        GameHttpManager.Inst.Send(request, this.OnHttpTeamMatch);
    }

    private void OnHttpTeamMatch(GameMessages.HttpResponseTeamMatchServer server)
    {
        // Match-server path: the team connection is dropped and the start button reset before the
        // match popup opens. The popup is fetched through CurrentPopup right after Popup, so that
        // order must stay.
        GameTeamNetManager.Inst.Disconnect();
        this.m_ConfirmButton.GetComponent<UIStateItem>().State = 0;

        UILobby.Current.Popup(m_TeamplayMatchUI);
        var matchUI = UILobby.Current.CurrentPopup().GetComponent<TeamplayMatchUI>();
        matchUI.SetServer(server, TeamplayRoomContext.instance.teamID, TeamplayRoomContext.instance.memberLookup.Count);
    }

    private void OnRefreshClicked()
    {
        // Holds the refresh button for m_RefreshCountdown seconds with a countdown, then asks
        // LocalPlayerDatabase to refresh again.
        this.StartCoroutine(this.WaitAndEnable(this.m_RefreshCountdown, this.m_RefreshButton, this.m_RefreshCountdownLabel));

        LocalPlayerDatabase.RefreshRelationCount();
        LocalPlayerDatabase.RefreshFollowList();
    }

    /// <summary>
    /// Example with seconds = 4: the label shows 4, then 3, 2, 1 and 0 one second apart, and the
    /// state returns to 0. With 4.5 the loop runs five times and ends at -0.5.
    /// </summary>
    private IEnumerator WaitAndEnable(float seconds, Button button, Text countdown = null)
    {
        button.GetComponent<UIStateItem>().State = 1;
        float secondsLeft = seconds;
        if (countdown != null)
            countdown.text = secondsLeft.ToString();
        while (secondsLeft > 0f)
        {
            yield return Yielders.GetWaitForSeconds(1f);
            secondsLeft -= 1f;
            if (countdown != null)
                countdown.text = secondsLeft.ToString();
        }
        button.GetComponent<UIStateItem>().State = 0;
        // Only the confirm button's countdown is tracked, so only it clears the "start pending"
        // reference.
        if (button == this.m_ConfirmButton)
            this.m_ConfirmCountdownCoroutine = null;
    }

    public override void OnTeamStartGame(GameMessages.RpcTeamStartGame msg)
    {
        // Clears the wait set in OnStartGameClicked, then either asks for a match server or starts
        // the team game directly. That path passes the message's team id, team count, auth key and
        // time, and on its callback drops the room instance and disconnects from the team server.
        TeamplayRoomContext.instance.networkWait = false;

        bool isTeamMatchServer = LocalPlayerDatabase.Settings.isTeamplayMatch;
        if (isTeamMatchServer)
        {
            this.RequestTeamMatch();
        }
        else
        {
            Debug.LogFormat("Team room server confirms teamID = {0}", msg.teamID);
            EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.TEAM, () =>
            {
                if (TeamplayRoomContext.instance != null)
                    TeamplayRoomContext.instance.roomInstance = null;
                GameTeamNetManager.Inst.Disconnect();
            }, null, msg.teamID, msg.teamNum, msg.authKey, msg.time);
        }
    }

    /// <summary>
    /// Sends a kick and marks the role Invitable in every tab right away, without waiting for a
    /// reply.
    /// </summary>
    public void RemoveOtherPlayer(uint roleID)
    {
        var msg = new GameMessages.CmdTeamKick();
        msg.roleID = roleID;
        GameTeamNetManager.Inst.Send(msg);

        if (this.m_FriendsLookup.ContainsKey(roleID))
            this.m_FriendsLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Invitable;

        if (this.m_FansLookup.ContainsKey(roleID))
            this.m_FansLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Invitable;

        if (this.m_UnionMembersLookup.ContainsKey(roleID))
            this.m_UnionMembersLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Invitable;

        if (this.m_RecentTeammatesLookup.ContainsKey(roleID))
            this.m_RecentTeammatesLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Invitable;

    }
    /// <summary>
    /// Sends an invite for one role, ignores the reply, and marks the role Inviting in every tab
    /// that lists it.
    /// </summary>
    public void InviteOtherPlayer(uint roleID)
    {
        var request = new GameMessages.HttpRequestInviteFriends();
        request.teamID = TeamplayRoomContext.instance.teamID;
        request.roleIDs = new uint[] { roleID };
        GameHttpManager.Inst.Send(request, (GameMessages.HttpResponseBase response) =>
        {
        });

        if (this.m_FriendsLookup.ContainsKey(roleID))
            this.m_FriendsLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Inviting;

        if (this.m_FansLookup.ContainsKey(roleID))
            this.m_FansLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Inviting;

        if (this.m_UnionMembersLookup.ContainsKey(roleID))
            this.m_UnionMembersLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Inviting;

        if (this.m_RecentTeammatesLookup.ContainsKey(roleID))
            this.m_RecentTeammatesLookup[roleID].displayItem.inviteState = TeamplayInvitationItem.InviteState.Inviting;
        
        Debug.LogFormat("Invite {0} to team {1}", roleID, request.teamID);
    }

    public override void OnTeamMemberSync(GameMessages.RpcTeamMemberSync msg)
    {
        // Ignored while a start-game countdown is pending.
        if (this.m_ConfirmCountdownCoroutine != null)
            return;

        // Any item shown as Joined whose role is missing from the synced ids goes back to
        // Invitable. For example, syncing [3, 7] frees a Joined item for role 5. New joins are
        // marked Joined later by ReloadMembers through the dirty flag.
        var joinedRoleIDs = new List<uint>(msg.roleID);
        var friendsRoleIDs = new List<uint>(this.m_FriendsLookup.Keys);
        for (int i = 0; i < friendsRoleIDs.Count; i++)
        {
            var invitation = this.m_FriendsLookup[friendsRoleIDs[i]].displayItem;
            if (!joinedRoleIDs.Contains(friendsRoleIDs[i]) && invitation.inviteState == TeamplayInvitationItem.InviteState.Joined)
                invitation.inviteState = TeamplayInvitationItem.InviteState.Invitable;
        }

        var fansRoleIDs = new List<uint>(this.m_FansLookup.Keys);
        for (int i = 0; i < fansRoleIDs.Count; i++)
        {
            var invitation = this.m_FansLookup[fansRoleIDs[i]].displayItem;
            if (!joinedRoleIDs.Contains(fansRoleIDs[i]) && invitation.inviteState == TeamplayInvitationItem.InviteState.Joined)
                invitation.inviteState = TeamplayInvitationItem.InviteState.Invitable;
        }

        var unionMembersRoleIDs = new List<uint>(this.m_UnionMembersLookup.Keys);
        for (int i = 0; i < unionMembersRoleIDs.Count; i++)
        {
            var invitation = this.m_UnionMembersLookup[unionMembersRoleIDs[i]].displayItem;
            if (!joinedRoleIDs.Contains(unionMembersRoleIDs[i]) && invitation.inviteState == TeamplayInvitationItem.InviteState.Joined)
                invitation.inviteState = TeamplayInvitationItem.InviteState.Invitable;
        }

        var recentTeammatesRoleIDs = new List<uint>(this.m_RecentTeammatesLookup.Keys);
        for (int i = 0; i < recentTeammatesRoleIDs.Count; i++)
        {
            var invitation = this.m_RecentTeammatesLookup[recentTeammatesRoleIDs[i]].displayItem;
            if (!joinedRoleIDs.Contains(recentTeammatesRoleIDs[i]) && invitation.inviteState == TeamplayInvitationItem.InviteState.Joined)
                invitation.inviteState = TeamplayInvitationItem.InviteState.Invitable;
        }

        this.m_RoomDirty = true;
    }

    public override void OnTeamError(GameMessages.RpcTeamError msg)
    {
        // Only these two error states clear networkWait and show the error table's text; other
        // team errors are not handled here.
        if (msg.errorState == 30 || msg.errorState == 36)
        {
            TeamplayRoomContext.instance.networkWait = false;
            UILobby.Current.ShowTips(LocalResources.ErrorTable.Get(msg.errorState).Error);
        }
    }

    public override void OnReConnected()
    {
        // A reconnect during a pending start cancels the countdown and leaves the page.
        if (this.m_ConfirmCountdownCoroutine != null)
        {// restore retry status triggered by Start Game
            TeamplayRoomContext.instance.networkWait = false;
            this.StopCoroutine(this.m_ConfirmCountdownCoroutine);
            this.m_ConfirmCountdownCoroutine = null;
            this.GetComponent<UIPage>().GoBack();
        }
    }

    public override void OnDisconnected()
    {
        Debug.Log("Team server disconnected");
        // Stops any start countdown and clears networkWait when a room context still exists.
        if (this.m_ConfirmCountdownCoroutine != null)
        {
            this.StopCoroutine(this.m_ConfirmCountdownCoroutine);
            this.m_ConfirmCountdownCoroutine = null;
        }
        if (TeamplayRoomContext.instance)
        {
            TeamplayRoomContext.instance.networkWait = false;
        }
    }
    /// <summary>
    /// Minimum gap between union invites, in the units of UtcTimeStamp.Now.
    /// </summary>
    public int m_RefreshInterval = 5;
    private int m_LastRefreshTime = 0;
    public void OnClickInviteUnionBtn()
    {
        // The gap must strictly exceed the interval: with the last send at 100 and interval 5, a
        // click at 105 shows the other tip and a click at 106 sends. A first click sends once Now
        // exceeds 5.
        if (UtcTimeStamp.Now - m_LastRefreshTime> m_RefreshInterval)
        {
            m_LastRefreshTime = UtcTimeStamp.Now;
            var request = new GameMessages.HttpRequestTeamModeInviteUnion();
            GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseTeamModeInviteUnion>(request);
            UILobby.Current.ShowTips(Localization.TipsTeamInviteUnion);
            Debug.Log("Refresh");
        }
        else
        {
            UILobby.Current.ShowTips(Localization.TipsUnionTeamInvite);
        }

    }
}
