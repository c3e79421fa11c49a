/*
 * Pages a union's member list in from the server as the user scrolls, reusing row objects. Update
 * asks for the next m_PullCount members when the content nears its end, provided Reset has marked
 * the page entered, no request is in flight and no short page has arrived; ShowInfo appends the
 * rows and clears the in-flight flag. OnListVauleChange shows only the rows inside the viewport.
 * The page also handles quitting and impeaching, showing the impeach button only for the player's
 * own union while impeach is positive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UnionMembersPage : UIEventListener
{
    public UnionMemberItem m_MemberItemTemp;
    public Transform m_Content;
    public Transform m_ViewPort;
    public float m_PullThreshold = 0.5f; // in viewport's height percentage
    public int m_PullCount = 10;

    private RectTransform m_ContentRect;
    private RectTransform m_ViewRect;

    private List<RectTransform> m_Items = new List<RectTransform>();
    /// <summary>
    /// Rows released by ClearItems wait here and ShowInfo reuses them before cloning new ones.
    /// </summary>
    private Queue<RectTransform> m_FreeItem = new Queue<RectTransform>();

    /// <summary>
    /// m_Pulling blocks overlapping requests, m_PullAll stops paging after a short page, and
    /// m_Entered keeps Update from paging before the first Reset.
    /// </summary>
    private bool m_Pulling;
    private bool m_PullAll;
    private bool m_Entered;
    public UIPage m_SearchUnionUI;
    public Text m_MembersNum;
    public string m_QuitUnionTitle;
    [SerializeField]private UnionUI m_UnionUI;
    public UIScrollRect m_ScrollView;
    private UIMessageBox.MessageBoxInfo m_ImpeachMsgBoxInfo = new UIMessageBox.MessageBoxInfo();

    public GameObject m_ImpeachBtn;
    public UIMessageBox m_MessageBox;

    public GameObject m_QuitUnionBtn;
    private void Awake()
    {
        InitializeComponents();
        m_MemberItemTemp.gameObject.SetActive(false);
        m_UnionUI = GetComponentInParent<UnionUI>();
        m_ImpeachBtn.gameObject.SetActive(false);
        SetImpeachMsgBoxInfo();
        // Subscribed in Awake and removed in OnDestroy, so the button follows union-info changes
        // even while the page is disabled.
        LocalPlayerDatabase.OnPlayerUnionInfoChanged += SetImpleachBtn;
    }
    void OnEnable()
    {       
        SetImpleachBtn();
        m_QuitUnionBtn.SetActive(m_UnionUI.IsMyUnion);
    }
    void Update()
    {
        // With threshold 0.5, content height 2000 and viewport 400, a pull starts once
        // anchoredPosition.y passes 2000 - 400 * 1.5 = 1400.
        if (m_ContentRect.anchoredPosition.y > (m_ContentRect.rect.height - m_ViewRect.rect.height * (1.0f + m_PullThreshold))
            && m_Entered
            && !m_Pulling && !m_PullAll)
        {
            // With 10 rows and m_PullCount 10 this asks for indexes 10 to 19, which is m_PullCount
            // entries.
            RequestUnionMembersList(m_Items.Count, m_Items.Count + m_PullCount - 1);
        }
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= SetImpleachBtn;
    } 

    public void SetImpleachBtn()
    {
        m_ImpeachBtn.SetActive(m_UnionUI.IsMyUnion && LocalPlayerDatabase.PlayerUnionInfo.impeach > 0);
    }

    public void OnListVauleChange()
    {
        float viewHeight = m_ViewRect.rect.height;
        for (int i = 0; i < m_Items.Count; ++i)
        {
            // Offsets are shifted by the scroll position into viewport space, top edge 0 and
            // bottom -viewHeight; a row wholly above or wholly below counts as outside.
            float min = m_Items[i].offsetMin.y + m_ContentRect.anchoredPosition.y;
            float max = m_Items[i].offsetMax.y + m_ContentRect.anchoredPosition.y;
            bool active = min > 0 || max < -viewHeight;
            ActiveItem(m_Items[i].gameObject, !active);
        }
    }
    void ActiveItem(GameObject go, bool active)
    {
        // Only the first child is toggled, so the row root stays active and keeps its place in the
        // layout.
        GameObject selfOpenFlag = go.transform.GetChild(0).gameObject;
        if (selfOpenFlag.activeSelf != active)
        {
            selfOpenFlag.SetActive(active);
        }
    }
    void RequestUnionMembersList(int startID, int endID)
    {
        var msg = new GameMessages.HttpRequestUnionMembersList();
        // Another player's union is requested by id; for the player's own union requestUnionID
        // keeps its default.
        if (!m_UnionUI.IsMyUnion)
        {
            msg.requestUnionID = LocalPlayerDatabase.OtherPlayerUnionID;
        }
        msg.startID = startID;
        msg.endID = endID;

        // Stays set until ShowInfo or ClearItems resets it, which keeps Update from sending again
        // meanwhile.
        m_Pulling = true;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionMembersList>(msg, ResponseUnoinMembersList );
    }
    void ResponseUnoinMembersList(GameMessages.HttpResponseUnionMembersList msg)
    {
        if (msg.unionMembersList.Length > 0)
        {
            ShowInfo(msg);
        }
        int _length = msg.unionMembersList.Length;
        
        // A short page means the list is exhausted: 7 members back for a page of 10 stops pulling
        // until ClearItems.
        if (_length < m_PullCount)
            m_PullAll = true;

            

    }

    void ShowInfo(GameMessages.HttpResponseUnionMembersList msg)
    {
        var memberList = msg;

        int length = memberList.unionMembersList.Length;

        GameMessages.HttpResponsePlayerUnionInfo unionInfo = m_UnionUI.CurUnionInfo;
        // Online count comes from this response, the total from the cached union info.
        m_MembersNum.text = memberList.onlineMembers + "/" + unionInfo.unionPublicinfo.members;
        for (int i = 0; i < length; i++)
        {
            GameMessages.UnionMemberInfo itemData = memberList.unionMembersList[i];
            // When the server reports a different job for the local player, the cached union info
            // is updated in place.
            if (itemData.player.roleID == LocalPlayerDatabase.LoginInfo.roleID&&itemData.curUnionJob!=unionInfo.curUnionJob)
            {
                unionInfo.curUnionJob = itemData.curUnionJob;  
            }

            UnionMemberItem newItem = null;
            if (m_FreeItem.Count > 0)
            {
                newItem = m_FreeItem.Dequeue().GetComponent<UnionMemberItem>();
                // Reused rows move to the end so sibling order matches m_Items.
                newItem.transform.SetAsLastSibling();
            }
            else
            {
                newItem = GameObject.Instantiate(m_MemberItemTemp, m_Content, false);
            }
            newItem.SetInfo(itemData, m_UnionUI.IsMyUnion);            
            newItem.gameObject.SetActive(true);
            m_Items.Add(newItem.GetComponent<RectTransform>()); 
        }

        m_Pulling = false;
    }

    void InitializeComponents()
    {
        if (m_ContentRect == null)
        {
            m_ContentRect = m_Content.GetComponent<RectTransform>();
        }
        if (m_ViewRect == null)
        {
            m_ViewRect = m_ViewPort.parent.GetComponent<RectTransform>();
        }
    }

    void MarkEntered()
    {
        m_Entered = true;
    }

    /// <summary>
    /// With the pool refilled and m_Items empty, the next pull starts again from index 0.
    /// </summary>
    public void Reset()
    {
        ClearItems();
        MarkEntered();
    }

    public void ClearItems()
    {
        m_PullAll = false;
        m_Pulling = false;
        if (m_ContentRect != null)
        {
            m_ContentRect.anchoredPosition = Vector2.zero;
        }
        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].gameObject.SetActive(false);
            m_FreeItem.Enqueue(m_Items[i]);
        }
        m_Items.Clear();

    }

    public void OnTabChanged()
    {
        Reset();
        m_ScrollView.ScrollToItem(0);
    }
    public void OnClickQiutUnion()
    {

        GameMessages.UnionJob _unionJob = LocalPlayerDatabase.PlayerUnionInfo.curUnionJob;
        int _members = LocalPlayerDatabase.PlayerUnionInfo.unionPublicinfo.members;
        // A leader can't quit while others remain: with 2 members the TipsQuitUnionChangeElder tip
        // shows, while a lone leader or any non-leader gets the yes/no confirm.
        if (_unionJob == GameMessages.UnionJob.Leader &&_members>1)
        {
            UILobby.Current.ShowTips(Localization.TipsQuitUnionChangeElder);
        }
        else
        {
            UILobby.Current.ShowMessageBoxYesNo(Localization.TipsQuitUnion, Localization.MsgBoxOK, Localization.MsgBoxCancel, m_QuitUnionTitle, QuitUnion);
        }
    }
    private void QuitUnion() {
        SendQuitUnionInfo(OnCompeleteQuitUnion);
    }
    private GameMessages.GameAsyncCallback SendQuitUnionInfo(Delegates.VoidCallback onSuccess = null) { 
        var quitMsg = new GameMessages.HttpRequestQuitUnion();
        return GameHttpManager.Inst.Send<GameMessages.HttpResponseQuitUnion>(quitMsg, null, onSuccess);
    }
    void OnCompeleteQuitUnion()
    {
        UILobby.Current.ShowTips(Localization.TipsUnionQuitSuccess);
        // After quitting, player info is refreshed, the current lobby page closes and the cached
        // member role IDs are cleared.
        LocalPlayerDatabase.RefreshPlayerInfo(null, null, true);
        UILobby.Current.CloseCurrent();
        LocalDataCenter.ClearUnionMemberRoleIDs();
    }

    void SetImpeachMsgBoxInfo()
    {
        // Built once in Awake and reused each time the box opens; confirming sends the impeach
        // request.
        m_ImpeachMsgBoxInfo.ShowMode = UIMessageBox.Mode.ShowYesNo;
        m_ImpeachMsgBoxInfo.Title = Localization.MsgBoxTitle;
        m_ImpeachMsgBoxInfo.OK = string.Empty;
        m_ImpeachMsgBoxInfo.Yes = Localization.MsgBoxOK;
        m_ImpeachMsgBoxInfo.No = Localization.MsgBoxCancel;
        m_ImpeachMsgBoxInfo.ShowCloseButton = true;
        m_ImpeachMsgBoxInfo.OnConfirm = OnClickImpeach;
    }
    public void OnClickImpeachBtn()
    {
        m_MessageBox.Show(m_ImpeachMsgBoxInfo);
    }
    void OnClickImpeach()
    {
        var msg = new GameMessages.HttpRequestUnionImpeach();
        GameHttpManager.Inst.Send<GameMessages.HttpresponseUnionImpeach>(msg, null, OnImpeachSuccess);
    }
    private void OnImpeachSuccess()
    {
        // Members reload from scratch; the button reads PlayerUnionInfo right after the refresh
        // starts.
        Reset();
        LocalPlayerDatabase.RefreshPlayerUnionInfo();
        m_ImpeachBtn.SetActive(LocalPlayerDatabase.PlayerUnionInfo.impeach > 0);
    }
}
