/*
 * Page listing suggested players to follow. It has a fixed pool of item slots that Add, or the Set
 * extension, fills in order, and each added player starts ticked. Tick and untick events keep
 * m_TickedFriends and the count and bonus labels in step. Confirm sends one batch follow request
 * for the ticked IDs and shows a reward popup whose closing goes back; with nothing ticked it goes
 * straight back. Closing the page destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (UIPage))]
public sealed class ProposedFriendsUI : MonoBehaviour
{
    //每次关注的奖励数量
    const int REWARD_AMOUNT_PER_FOLLOW = 20;

    [SerializeField]
    private ProposedFriendItem[] m_FriendItems;

    [SerializeField]
    private Button m_ConfirmButton;

    [SerializeField]
    private Text m_FollowCountLabel;

    [SerializeField]
    private Text m_FollowBonusLabel;

    [SerializeField]
    private CommonRewardPopupUI m_RewardPopupPrefab;

    UIPage m_Page;
    System.Collections.Generic.List<uint> m_TickedFriends;//选中的关注的玩家ID
    /// <summary>
    /// Index of the next free slot; it only increases.
    /// </summary>
    int m_Cursor;

    public UIPage page
    {
        get
        {
            if (m_Page == null)
                m_Page = GetComponent<UIPage>();
            return m_Page;
        }
    }

    //推荐关注的玩家数量上限
    public int capacity
    {
        get
        {
            return m_FriendItems.Length;
        }
    }

    void Awake()
    {
        if (m_FriendItems.Length == 0)
        {
            Debugger.LogError("Friends items can not be zero");
            return;
        }
        m_TickedFriends = new System.Collections.Generic.List<uint>();
        for (int i = 0; i < m_FriendItems.Length; i++)
        {
            ProposedFriendItem friend = m_FriendItems[i];
            friend.onTick.AddListener(OnFriendItemTicked);
            friend.onUntick.AddListener(OnFriendItemUnticked);
            // Slots stay hidden until Add fills them.
            friend.gameObject.SetActive(false);
        }

        page.OnCloseOnce += Dismiss;
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_FriendItems.Length; i++)
        {
            ProposedFriendItem friend = m_FriendItems[i];
            friend.onTick.RemoveListener(OnFriendItemTicked);
            friend.onUntick.RemoveListener(OnFriendItemUnticked);
        }

        page.OnCloseOnce -= Dismiss;
    }

    void OnEnable()
    {
        // Adding the listener on enable and removing it on disable keeps exactly one registration.
        m_ConfirmButton.onClick.AddListener(OnConfirmClicked);
    }

    void OnDisable()
    {
        m_ConfirmButton.onClick.RemoveListener(OnConfirmClicked);
    }

    void OnConfirmClicked()
    {
        //有角色被选中，才发送关注请求
        if (m_TickedFriends.Count > 0)
        {
            var request = new GameMessages.HttpRequestBatchFollow();
            request.followRoleID = m_TickedFriends.ToArray();
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBatchFollow>(request, response => {
                //打开奖励界面，退回是关注界面的上一级页面：大厅或者好友界面
                var popup = CommonRewardPopupUI.Show(m_RewardPopupPrefab, null);
                // The reward amount uses the ticked count when the response arrives.
                popup.AddDropItem(1, m_TickedFriends.Count * REWARD_AMOUNT_PER_FOLLOW, 0, 0, null, null);
                // The popup shown just above is now the current popup, and closing it sends this
                // page back.
                UILobby.Current.CurrentPopup().OnCloseOnce += page.GoBack;
                //刷新关注列表
                LocalPlayerDatabase.RefreshFollowList();
            }, null, () => UILobby.Current.GoBack());
        }
        else
        {
            UILobby.Current.GoBack();
        }
    }

    /// <summary>
    /// 添加一个新的推荐关注玩家界面
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="playerInfo"></param>
    /// <returns></returns>
    public bool Add(uint roleID, GameMessages.PlayerPublicInfo playerInfo)
    {
        // Precondition: a free slot must remain, so callers stop once Add has returned false.
        m_FriendItems[m_Cursor].gameObject.SetActive(true);
        m_FriendItems[m_Cursor].Set(roleID, playerInfo);
        m_Cursor++;

        // Each new player starts ticked, exactly as if the user had ticked it.
        OnFriendItemTicked(roleID);

        // Returns whether another slot is left; with 3 slots, the third Add returns false.
        return m_Cursor < m_FriendItems.Length;
    }

    void OnFriendItemTicked(uint roleID)
    {
        m_TickedFriends.Add(roleID);
        UpdateContent();
    }

    void OnFriendItemUnticked(uint roleID)
    {
        m_TickedFriends.Remove(roleID);
        UpdateContent();
    }

    void UpdateContent()
    {
        m_FollowCountLabel.text = m_TickedFriends.Count.ToString();
        m_FollowBonusLabel.text = (m_TickedFriends.Count * REWARD_AMOUNT_PER_FOLLOW).ToString();
        // Both state components are optional; state 1 means at least one player is ticked.
        var state = m_ConfirmButton.GetComponent<UIStateItem>();
        if (state)
        {
            state.State = m_TickedFriends.Count > 0 ? 1 : 0;
        }
        var state1 = m_ConfirmButton.targetGraphic.GetComponent<UIStateImage>();
        if(state1)
        {
            state1.State = m_TickedFriends.Count > 0 ? 1 : 0;
        }
    }

    void Dismiss()
    {
        GameObject.Destroy(gameObject);
    }
}

public static class ProposedFriendsUIExtentions
{
    /// <summary>
    /// 批量设置推荐关注玩家
    /// </summary>
    /// <param name="page"></param>
    /// <param name="playersRoleID"></param>
    /// <param name="playersInfo"></param>
    public static void Set(this ProposedFriendsUI page, uint[] playersRoleID, GameMessages.PlayerPublicInfo[] playersInfo)
    {
        // playersInfo is indexed in parallel with playersRoleID. Players beyond the free slots are
        // dropped.
        for (int i = 0; i < playersRoleID.Length; i++)
        {
            bool remain = page.Add(playersRoleID[i], playersInfo[i]);
            if (remain == false)
                break;

        }
    }
}
