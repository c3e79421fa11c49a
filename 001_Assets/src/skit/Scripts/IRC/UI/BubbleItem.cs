/*
 * Shows one chat bubble frame in a list and keeps its state and in-use icon in line with player
 * data. The state is recomputed whenever bubble or player info changes, or when any item raises
 * the shared static OnChanged. While the state is 2, Update refreshes the countdown about once a
 * second. When the bubble in use is no longer valid, Update clears the current bubble and notifies
 * every item. Using an item clears its red point and asks for a bubble switch when the item has
 * time left.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleItem : UIMaskItem
{
    /// <summary>
    /// A static event shared by all items; each instance subscribes in Awake, so one item can make
    /// every item recompute.
    /// </summary>
    public static Delegates.VoidCallback OnChanged;
    public Image m_BubbleImage;
    public GameObject m_UsingIcon;
    public Text m_NameTxt;
    public UIStateItem m_States;
    public Text m_TimeLimit;
    public Text m_Desc;
    public Text m_CharmTxt;
    public GameObject m_RedPoint;
    GameMessages.BubbleBoxMsgInfo m_Msg;
    BubbleBoxInfo m_Info;
    /// <summary>
    /// Time.time of the last countdown refresh; with an interval of 1, the label updates at most
    /// about once a second.
    /// </summary>
    float m_LastTime = 0f;
    float m_LastInterval = 1;
    void Awake()
    {
        LocalPlayerDatabase.OnBubbleChanged += SetStates;
        LocalPlayerDatabase.OnPlayerInfoChanged += SetStates;
        OnChanged += SetStates;
    }
    void OnDestroy()
    {
        LocalPlayerDatabase.OnBubbleChanged -= SetStates;
        LocalPlayerDatabase.OnPlayerInfoChanged -= SetStates;
        OnChanged -= SetStates;
    }
    void Update()
    {
        // Only state 2, positive time left, shows a countdown.
        if (m_Msg != null && m_States.State == 2 && Time.time - m_LastTime > m_LastInterval)
        {
            m_TimeLimit.text = UITimeText.GetFormatTimeShort2(m_Msg.expiredTimeLeft, false);
            m_LastTime = Time.time;
            if (m_Msg.id == LocalPlayerDatabase.PlayerInfo.currentBubbleBox && !m_Msg.isValid)
            {
                LocalPlayerDatabase.PlayerInfo.currentBubbleBox = 0;
                OnChanged();
            }
        }
    }
    public void SetData(BubbleBoxInfo info)
    {
        m_Info = info;
        m_BubbleImage.sprite = SpriteSource.Inst.FindSprite(info.Sprite);
        m_NameTxt.text = info.Name;
        m_NameTxt.color = info.Color;
        m_Desc.text = info.Desc;
        // SetStates reads m_Info, so m_Info must be set before any state update runs.
        SetStates();
        m_RedPoint.SetActive(false);
    }
    public void ShowRedPoint()
    {
        if (m_RedPoint)
            m_RedPoint.SetActive(true);
    }
    public int ItemId { get { return m_Info == null ? 0 : m_Info.Id; } }
    void SetStates()
    {
        m_States.State = GetStates();
        if (m_Info.Id == LocalPlayerDatabase.PlayerInfo.currentBubbleBox)
        {
            m_UsingIcon.SetActive(true);
        }
        else
        {
            m_UsingIcon.SetActive(false);
        }
    }
    int GetStates()
    {
        // Also caches the message for Update. No info or 0 time left gives 0, negative time gives
        // 1 and positive time gives 2; e.g. 3600 left gives 2.
        m_Msg = LocalPlayerDatabase.GetMsgInfo(m_Info.Id);
        if (m_Msg == null || m_Msg.expiredTimeLeft == 0)
        {
            return 0;
        }
        else if (m_Msg.expiredTimeLeft < 0)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }
    public void OnUsing()
    {
        RemoveRedPoint();
        // The bubble is already in use, so nothing needs to change.
        if (m_Info.Id == LocalPlayerDatabase.PlayerInfo.currentBubbleBox)
        {
            return;
        }
        GameMessages.BubbleBoxMsgInfo info = LocalPlayerDatabase.GetMsgInfo(m_Info.Id);
        // Only a bubble whose info exists with nonzero time left can be switched to.
        if (info != null && info.expiredTimeLeft != 0)
        {
            LocalPlayerDatabase.ChangeBubble(m_Info.Id);
        }
    }
    void RemoveRedPoint()
    {
        // Only the first use after the red point appeared reports it, as a one-entry record with
        // param 1 for this bubble's ID.
        if (m_RedPoint.activeSelf)
        {
            m_RedPoint.SetActive(false);
            GameMessages.RedPointItemInfo info = new GameMessages.RedPointItemInfo();
            info.itemID = m_Info.Id;
            info.itemParam = 1;
            GameMessages.RedPointItemInfo[] ids = new GameMessages.RedPointItemInfo[1] { info };
            LocalDataCenter.SetRedPointModuleInfo(GameMessages.ModuleType.NEW_BUBBLE_BOX, 0, ids);
        }
    }
}
