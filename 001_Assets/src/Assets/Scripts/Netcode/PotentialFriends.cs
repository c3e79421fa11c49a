/*
 * Collects the role IDs of other human players met in a match so the lobby can offer them as
 * friend suggestions afterwards. Name-sync messages feed the list, skipping NPCs, the local player
 * and anyone already followed or befriended, and follow-list changes prune it. On game over a
 * non-empty list sets gameOver and keeps this object alive across scene loads, so lobby code can
 * read count and call OpenPage. OpenPage picks up to the prefab's capacity of IDs, opens the page
 * and fills it from a batch player-info request; closing the page destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;
using GameMessages;

public sealed class PotentialFriends : GameNetBehaviour
{
    #region SerializeField

    /// <summary>
    /// Players above this level make Awake destroy the component, so only low-level players gather
    /// suggestions.
    /// </summary>
    [SerializeField, Range(0, 99)]
    private int m_MaxApplicableLevel = 6;

    #endregion

    #region properties

    /// <summary>
    /// Set true in OnGameOver, and only when at least one candidate was collected.
    /// </summary>
    public bool gameOver;

    #endregion

    #region Private

    /// <summary>
    /// Candidate IDs, kept unique because OnNameSync checks Contains before adding.
    /// </summary>
    private List<uint> m_RoleIDList;

    private UIPage m_Page;

    /// <summary>
    /// The subset actually shown and requested, never longer than the prefab capacity.
    /// </summary>
    private uint[] m_RandomPlayersRoleID;

    [SerializeField]
    private ProposedFriendsUI m_PagePrefab;

    #endregion
    #region Unity Event

    protected override void Awake()
    {
        if (!m_PagePrefab) Debugger.LogError("Missing page prefab");
        if (!LocalPlayerDatabase.IsLogined)
            return;

        // The level check comes before base.Awake, so a dismissed instance skips base.Awake, the
        // list creation and the event subscription.
        if (LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level > m_MaxApplicableLevel)
        {
            Dismiss();
            return;
        }

        base.Awake();
        this.m_RoleIDList = new List<uint>();
        LocalPlayerDatabase.OnFollowListChanged += OnFollowListChanged;
    }

    private void OnDestroy()
    {
        // m_Page is only set once OpenPage has run, so before that there is no handler to remove.
        if (m_Page)
        {
            m_Page.OnCloseOnce -= Dismiss;
        }

        LocalPlayerDatabase.OnFollowListChanged -= OnFollowListChanged;
    }

    #endregion

    public void Dismiss()
    {
        Destroy(this.gameObject);
    }

    void OnFollowListChanged()
    {
        for(int count = 0; count < this.m_RoleIDList.Count; count++)
        {
            if(LocalPlayerDatabase.IsInFollowList(this.m_RoleIDList[count]) || LocalPlayerDatabase.IsInFriendList(this.m_RoleIDList[count]))
            {
                // Stepping count back after RemoveAt makes the element that shifted into this slot
                // get checked next; e.g. with [5, 7] and 5 followed, 5 is removed, count goes to
                // -1 and the next pass checks 7 at index 0.
                this.m_RoleIDList.RemoveAt(count);
                count--;
            }
        }
    }

    public override void OnNameSync(RpcNameSync msg)
    {
        // Names are only collected while the multiplayer in-game scene instance exists.
        if (!InGameSceneMP.Inst)
        {
            return;
        }

        for (int count = 0; count < msg.names.Length; count++)
        {
            uint id = msg.names[count].id;
            bool isNpc = msg.names[count].npc;
            if
            (
                !this.m_RoleIDList.Contains(id)
                && !isNpc
                && id != LocalPlayerDatabase.LoginInfo.roleID
                && !LocalPlayerDatabase.IsInFollowList(id)
                && !LocalPlayerDatabase.IsInFriendList(id)
            )
            {
                this.m_RoleIDList.Add(id);
            }
        }
    }

    public override void OnGameOver(RpcGameOver msg)
    {
        // With no candidates nothing is kept, and the object goes away with the scene as usual.
        if(this.m_RoleIDList.Count > 0)
        {
            gameOver = true;
            DontDestroyOnLoad(gameObject);
        }
    }

    public int count { get { return this.m_RoleIDList.Count; } }

    public void OpenPage(Delegates.VoidCallback pageClose)
    {
        // Pruned again right before display, so nobody already followed or befriended is
        // suggested.
        for(int count = 0; count < this.m_RoleIDList.Count; count++)
        {
            if(LocalPlayerDatabase.IsInFollowList(this.m_RoleIDList[count]) || LocalPlayerDatabase.IsInFriendList(this.m_RoleIDList[count]))
            {
                Debugger.LogWarning("Remove followed player from potential friends");
                this.m_RoleIDList.RemoveAt(count);
                count--;
            }
        }

        // Example: capacity 4 and 10 candidates draws 4 random entries, removing each from
        // m_RoleIDList so none repeats and 6 remain; at or below capacity all are shown and the
        // list is untouched.
        if (this.m_RoleIDList.Count <= m_PagePrefab.capacity)
            this.m_RandomPlayersRoleID = this.m_RoleIDList.ToArray();
        else
        {
            this.m_RandomPlayersRoleID = new uint[this.m_PagePrefab.capacity];
            for (int count = 0; count < this.m_RandomPlayersRoleID.Length; count++)
            {
                var index = Random.Range(0, this.m_RoleIDList.Count);
                this.m_RandomPlayersRoleID[count] = this.m_RoleIDList[index];
                this.m_RoleIDList.RemoveAt(index);
            }
        }

        UILobby.Current.GoToPage(m_PagePrefab.page);
        m_Page = UILobby.Current.CurrentPage();
        if (m_Page)
        {
            // Closing the page first destroys this object and then runs the caller's callback.
            m_Page.OnCloseOnce += Dismiss;
            m_Page.OnCloseOnce += pageClose;
        }

        HttpRequestBatchPlayerInfo request = new HttpRequestBatchPlayerInfo();
        request.requestedRoleID = this.m_RandomPlayersRoleID;
        GameHttpManager.Inst.Send(request, (HttpResponseBatchPlayerInfo response) =>
        {
            // The reply can arrive after the page was closed; the null checks skip filling in that
            // case.
            if (m_Page != null)
            {
                var proposedFriendsUI = m_Page.GetComponent<ProposedFriendsUI>();
                if (proposedFriendsUI != null)
                {
                    proposedFriendsUI.Set(response.requestedRoleID, response.info);
                }
            }
        });
    }

    /// <summary>
    /// Empties the candidates without touching gameOver or the page.
    /// </summary>
    public void Clear()
    {
        this.m_RoleIDList.Clear();
    }
}
