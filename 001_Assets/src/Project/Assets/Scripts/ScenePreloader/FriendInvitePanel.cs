/*
 * Poller that turns server status replies into lobby notices: friend and team invitations,
 * sugar-bean gifts, union invites, union status notices and marquee syncing. StartPollingQuery
 * starts it once, first after one second and then every ten seconds. Each reply may reschedule it
 * to the server's interval, but never below ten seconds. Items are cloned from templates into
 * m_Container, and each union-related item is added only when none of its kind is already active
 * there.
 */
using UnityEngine;
using UnityEngine.Events;

public class FriendInvitePanel : MonoBehaviour
{
    public FriendInviteItem m_ItemTemplate;
    public UnionInviteItem m_UnionInviteItemTemp;
    public UnionBeQuitTipsItem m_UnionBeKickedItemTemp;
    public UnionPassJoinReviewItem m_UnionPassJoinReviewItem;
    public Transform m_Container;

    /// <summary>
    /// This flag guards StartPollingQuery so that repeated calls never stack a second
    /// InvokeRepeating.
    /// </summary>
    bool m_StartedPolling;
    float m_LastInterval = 10f;

    void Start()
    {
        m_ItemTemplate.gameObject.SetActive(false);
        m_UnionInviteItemTemp.gameObject.SetActive(false);
        m_UnionBeKickedItemTemp.gameObject.SetActive(false);
        m_UnionPassJoinReviewItem.gameObject.SetActive(false);
    }

    void RequestBeInvitedStatus()
    {
        // Unity's overloaded null check is true once the component is destroyed, so a pending
        // Invoke that still fires does nothing.
        if (this == null)
        {
            return;
        }

        GameMessages.HttpRequestBeInvitedStatus request = new GameMessages.HttpRequestBeInvitedStatus();
        GameHttpManager.Inst.SendNoWait(request,
            OnHttpRequestBeInvitedStatus,
            null
            );
    }

    void OnHttpRequestBeInvitedStatus(GameMessages.HttpResponseBeInvitedStatus msg)
    {
        // The same destroyed-object check covers replies that arrive after the panel is gone.
        if (this == null)
        {
            return;
        }

        if (msg.inviters != null && msg.inviters.Length > 0)
        {
            for (int i = 0; i < msg.inviters.Length; i++)
            {
                // Team invitations are dropped when the player is below either the team unlock
                // level or the unlock grade; friend invitations (teamID 0) pass this check.
                if (msg.inviters[i].teamID != 0 && // is team invitation
                    (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level < LocalPlayerDatabase.Settings.teamplayUnlockLevel ||
                    LocalPlayerDatabase.PlayerInfo.publicInfo.grade < LocalPlayerDatabase.Settings.teamplayUnlockGrade// self does not meet team level requirement
                    ))
                {
                    // skip. we can't attend team button
                    continue;
                }

                // if TeamplayRoomUI, skip. should not accept new team invitation
                UIPage uiPage = UILobby.Current.CurrentPage();
                TeamplayRoomUI teamplayRoomUI = null == uiPage ? null : uiPage.GetComponent<TeamplayRoomUI>();
                // Every invitation, not only team ones, is skipped while the current page carries
                // TeamplayRoomUI.
                if (((bool)teamplayRoomUI))
                {
                    continue;
                }

                FriendInviteItem item = (FriendInviteItem)Instantiate(m_ItemTemplate);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Container, false);
                if (msg.inviters[i].teamID != 0) // is team invitation
                {
                    // Team invitations get a fixed 30-second countdown in place of the item's
                    // default.
                    item.SetInfo(msg.inviters[i], msg.selfRoomGradeId, 30);
                }
                else
                {
                    item.SetInfo(msg.inviters[i], msg.selfRoomGradeId);
                }
            }
            // This runs whenever the reply lists inviters, even if every one of them was skipped
            // above.
            LocalPlayerDatabase.RefreshFollowList();
        }

        if (msg.jackpotSugarBeanGiver != null && msg.jackpotSugarBeanGiver.Length > 0)
        {
            // Assets are refreshed before the gift rows are shown.
            LocalPlayerDatabase.RefreshAssetsInfo(null);
            Debugger.Log("Get sugarbean length = " + msg.jackpotSugarBeanGiver.Length);
            for (int i = 0; i < msg.jackpotSugarBeanGiver.Length; i++)
            {
                GameMessages.PlayerRoleInfo info = msg.jackpotSugarBeanGiver[i];
                FriendInviteItem item = (FriendInviteItem)Instantiate(m_ItemTemplate);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Container, false);
                item.SetGetSugarBeanInfo(info);
            }
        }

        if (msg.unionInviteInfo != null && msg.unionInviteInfo.Length > 0)
        {
            // includeInactive is false, so only an active union invite row blocks the new batch,
            // and the batch is then skipped whole.
            if (m_Container.GetComponentInChildren<UnionInviteItem>(false) == null)
            {
                for (int i = 0; i < msg.unionInviteInfo.Length; i++)
                {
                    UnionInviteItem item = (UnionInviteItem)Instantiate(m_UnionInviteItemTemp);
                    item.gameObject.SetActive(true);
                    item.transform.SetParent(m_Container, false);
                    item.SetUnionInviteInfo(msg.unionInviteInfo[i]);
                }
            }
        }

        if (msg.unionInfoType.type == 1)
        {
            if (m_Container.GetComponentInChildren<UnionBeQuitTipsItem>(false) == null)
            {
                UnionBeQuitTipsItem item = (UnionBeQuitTipsItem)Instantiate(m_UnionBeKickedItemTemp);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Container, false);

                // Type 1 also drops the union chat connection and sets curUnionID to 0, but only
                // when the notice row is newly created.
                if (GameIRCUnionManager.instance != null)
                {
                    GameIRCUnionManager.instance.InvalidateChannelConnection();
                }
                if (LocalPlayerDatabase.PlayerInfo != null)
                {
                    LocalPlayerDatabase.PlayerInfo.curUnionID = 0;
                }
            }
        }
        if (msg.unionInfoType.type == 2)
        {
            if (m_Container.GetComponentInChildren<UnionPassJoinReviewItem>(false) == null)
            {
                UnionPassJoinReviewItem item = (UnionPassJoinReviewItem)Instantiate(m_UnionPassJoinReviewItem);
                // param is handed to the row before the row is activated.
                item.SetInfo(msg.unionInfoType.param);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Container, false);
            }
        }

        if (MarqueeManager.Instance != null)
        {
            MarqueeManager.Instance.SyncMarqueeIds(msg.marqueeIDs);
            MarqueeManager.Instance.SyncSpecialChannel(msg.specialID);
        }

        // Example: a server interval of 30 reschedules polling to every 30 seconds, while 5 is
        // raised to 10, which matches the starting interval and changes nothing.
        float interval = Mathf.Max(msg.pollingInterval, 10f);
        if(interval != m_LastInterval)
        {
            m_LastInterval = interval;
            CancelInvoke("RequestBeInvitedStatus");
            // Rescheduling only when the value changes keeps the repeating timer from restarting
            // its wait on every poll.
            InvokeRepeating("RequestBeInvitedStatus", m_LastInterval, m_LastInterval);
            
        }
    }

    public void StartPollingQuery()
    {
        if(!m_StartedPolling)
        {
            m_StartedPolling = true;
            m_LastInterval = 10;
            InvokeRepeating("RequestBeInvitedStatus", 1f, 10f);
            Debugger.Log("StartPollingQuery");
        }
    }

    public void RefuseInvitation()
    {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.RefuseInvitation, null);
    }
}
