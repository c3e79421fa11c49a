/*
 * Shows one selected mail's title, body, send date and attached items, and runs its collect and
 * delete actions. MailEntry calls OpenMailContentView with the mail and a refresh callback; this
 * swaps the placeholder for the full view and fills it through UpdateStatus. UpdateStatus also
 * runs whenever LocalPlayerDatabase raises OnMailOpened while the view is enabled. Collecting and
 * deleting both go through LocalPlayerDatabase.ChangeMailStatus, and collect-then-delete is
 * chained by the isDelete flag and a short coroutine delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 邮件内容界面
/// </summary>
public class MailContentUI : MonoBehaviour
{
    public Text m_Title;
    public Text m_MailContent;
    public Text m_SendTime;
    public Text m_GreenDialog;
    public RectTransform m_ContentFrame;

    /// <summary>
    /// 完整界面
    /// </summary>
    public GameObject m_Full;
    /// <summary>
    /// 空白界面
    /// </summary>
    public GameObject m_Empty;

    public GameObject m_StaticItemPre;
    public GameObject m_ItemsGroup;
    public Transform m_ItemsGroupContent;

    public Button m_CollectButton;
    public Button m_DeleteButton;
    public Button m_URLButton;

    public CommonRewardPopupUI m_RewardPopup;

    /// <summary>
    /// Pools the item widgets under m_ItemsGroupContent; it is cleared on disable.
    /// </summary>
    private UIBlockBatching m_BlockBatching;
    /// <summary>
    /// Copy of the shown mail's items, kept so OnCollectSuccess can list them in the reward popup.
    /// </summary>
    private List<GameMessages.MailItemInfo> m_TempItems = new List<GameMessages.MailItemInfo>();
    private GameMessages.MailInfo m_MailInfo;
    //是否在领取后删除（自动）
    private bool isDelete = false;
    /// <summary>
    /// Callback from whoever opened the mail, run after a successful collect; it is dropped on
    /// disable.
    /// </summary>
    private Action m_RefreshFun;

    #region Unity API

    void Awake()
    {
        InitializeComponents();
    }

    void OnEnable()
    {
        LocalPlayerDatabase.OnMailOpened += UpdateStatus;
        // Each enable starts from the placeholder until a mail is opened.
        OpenEmptyView();
    }

    void OnDisable()
    {
        LocalPlayerDatabase.OnMailOpened -= UpdateStatus;
        m_BlockBatching.Clear();
        m_RefreshFun = null;
    }

    #endregion

    #region 初始化

    private void InitializeComponents()
    {
        // Done in Awake so the button listeners are added only once in the component's life.
        m_BlockBatching = m_ItemsGroupContent.GetComponent<UIBlockBatching>();
        m_StaticItemPre.gameObject.SetActive(false);

        m_CollectButton.onClick.AddListener(OnCollectButtonClick);
        m_DeleteButton.onClick.AddListener(OnDeleteButtonClick);
        m_URLButton.onClick.AddListener(OnURLButtonClick);
        m_URLButton.gameObject.SetActive(false);
    }

    #endregion

    #region button events

    private void OnCollectButtonClick()
    {
        RequestCollectMail();
    }
    private void OnDeleteButtonClick()
    {
        // A mail whose items are still unclaimed asks for confirmation first, and confirming
        // collects the items before deleting the mail.
        if (m_MailInfo.status == GameMessages.MailStatus.ReadUnclaimed)
        {
            UILobby.Current.ShowMessageBoxYesNo(Localization.TipsMailCollect, Localization.MsgBoxConfirm, Localization.MsgBoxCancel,
                                                Localization.MsgBoxTitle, CollectAndDelete);
        }
        else
            RequestDeleteMail();
    }
    private void OnURLButtonClick()
    {
        if (!string.IsNullOrEmpty(m_MailInfo.url))
        {
            Application.OpenURL(m_MailInfo.url);
        }
        else
        {
            Debug.LogWarning("url is null !");
        }
    }
    #endregion

    #region View

    /// <summary>
    /// 打开内容窗口
    /// </summary>
    /// <param name="info"></param>
    /// <param name="refreshFun"></param>
    public void OpenMailContentView(GameMessages.MailInfo info = null, Action refreshFun = null)
    {
        // A null info shows the placeholder and leaves the previous mail and callback stored.
        if (info != null)
        {
            m_MailInfo = info;
            m_RefreshFun = refreshFun;
            OpenFullView();
        }
        else
            OpenEmptyView();
    }

    private void OpenFullView()
    {
        m_Empty.SetActive(false);
        m_Full.SetActive(true);
        UpdateStatus();
    }

    public void RefreshEmptyView(GameMessages.MailInfo mailInfo)
    {
        // Clears the view only when the mail passed in is the one on display; a match needs both
        // mailID and typeID.
        if (m_MailInfo != null && m_MailInfo.mailID == mailInfo.mailID && m_MailInfo.typeID == mailInfo.typeID)
        {
            OpenEmptyView();
        }
    }

    private void OpenEmptyView()
    {
        m_Empty.SetActive(true);
        m_Full.SetActive(false);
        // The hint reads as select-a-mail or no-mail depending on whether either parcel holds any
        // mail. Without loaded mail data, the text is left as it was.
        if (LocalPlayerDatabase.MailParcel != null)
        {
            if (LocalPlayerDatabase.MailParcel.systemParcel.mails.Length > 0 || LocalPlayerDatabase.MailParcel.privateParcel.mails.Length > 0)
                m_GreenDialog.text = Localization.MailSelectDialog;
            else
                m_GreenDialog.text = Localization.MailEmptyDialog;
        }
    }

    //刷新内容且显示
    private void UpdateStatus()
    {
        RefreshText();
        SetStyle();
        RefreshItems();
    }

    private void RefreshText()
    {
        string title = m_MailInfo.title;
        // The body's <br> tags become newlines for the Text component.
        string mailContent = m_MailInfo.content.Replace("<br>", "\n");

        m_Title.text = title;
        m_MailContent.text = mailContent;
        m_SendTime.text = GetDateTimeBySeconds(m_MailInfo.sendTime).ToString("yyyy/MM/dd");
    }
    private void SetStyle()
    {
        if (m_MailInfo.mailType == GameMessages.MailType.Text)
        {
            m_CollectButton.gameObject.SetActive(false);
            m_ItemsGroup.SetActive(false);
            // Text-only mail has no item row, so its body frame is taller (520 against 310).
            m_ContentFrame.sizeDelta= new Vector2(835,520);
        }
        else if (m_MailInfo.mailType == GameMessages.MailType.Enclosure)
        {
            m_ItemsGroup.SetActive(true);
            m_CollectButton.gameObject.SetActive(true);
            // Collect stays enabled while the items are unclaimed, whether or not the mail has
            // been read.
            if (m_MailInfo.status == GameMessages.MailStatus.ReadUnclaimed || m_MailInfo.status == GameMessages.MailStatus.Unread)
            {
                m_CollectButton.interactable = true;
                m_CollectButton.GetComponent<UIStateItem>().State = 0;
            }
            else
            {
                m_CollectButton.interactable = false;
                m_CollectButton.GetComponent<UIStateItem>().State = 1;
            }
            m_ContentFrame.sizeDelta = new Vector2(835, 310);
        }
    }

    private void RefreshItems()
    {
        m_TempItems.Clear();
        // A mail without items gives an empty list, and then nothing is arranged.
        if (m_MailInfo.items != null)
        {
            m_TempItems.AddRange(m_MailInfo.items);
        }

        if (m_TempItems.Count > 0)
        {
            // After Arrange, m_ActiveObjects is read at indexes 0 to Count-1, one widget per item.
            m_BlockBatching.Arrange(m_TempItems.Count, m_StaticItemPre);
            for (int i = 0; i < m_TempItems.Count; i++)
            {
                MailStaticItem item = m_BlockBatching.m_ActiveObjects[i].GetComponent<MailStaticItem>();
                item.transform.Find("Elements").gameObject.SetActive(true);
                item.Initialize(m_TempItems[i]);
            }
        }
    }

    #endregion

    #region 收集道具并删除邮件

    private void CollectAndDelete()
    {
        // The flag is read once in OnCollectSuccess to chain the delete.
        isDelete = true;
        RequestCollectMail();
    }

    private void RequestCollectMail()
    {
        LocalPlayerDatabase.ChangeMailStatus(GameMessages.MailStatus.ReadClaimed, m_MailInfo.mailID, m_MailInfo.typeID, OnCollectSuccess);
    }

    private void OnCollectSuccess()
    {
        Debugger.Log("OnCollectSuccess");
        // Re-applies the collect button's state from m_MailInfo.status.
        SetStyle();
        CommonRewardPopupUI commonRewardUI = CommonRewardPopupUI.Show(m_RewardPopup);

        foreach (GameMessages.MailItemInfo itemInfo in m_TempItems)
        {
            commonRewardUI.AddDropItem(itemInfo.itemID, itemInfo.itemCount);
        }

        if (m_RefreshFun != null)
        {
            m_RefreshFun();
        }

        if (isDelete)
        {
            // Reset before the delete starts, so a later plain collect does not delete the mail.
            isDelete = false;
            StartCoroutine(WiteDeleteMail());
        }
    }

    //给0.1秒钟给道具发放和邮件刷新的时间
    private IEnumerator WiteDeleteMail()
    {
        yield return Yielders.GetWaitForSeconds(0.1f);

        RequestDeleteMail();
    }

    #endregion

    #region 删除

    private void RequestDeleteMail()
    {
        LocalPlayerDatabase.ChangeMailStatus(GameMessages.MailStatus.Deleted, m_MailInfo.mailID, m_MailInfo.typeID, null);
    }

    #endregion

    #region 辅助方法
    /// <summary>
    /// 根据秒数返回时间
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public DateTime GetDateTimeBySeconds(double seconds)
    {
        // The format string contains no date fields, so the parsed base is the same fixed moment
        // whatever the current time is; the seconds are added to that base.
        DateTime dt = DateTime.Parse(DateTime.Now.ToString("1970-01-01 08:00:00")).AddSeconds(seconds);
        return dt;
    }

    /// <summary>
    /// Orders items by itemID with nulls first: (null, item) gives -1, and two nulls give 0.
    /// </summary>
    public static int DefaultSort(GameMessages.MailItemInfo left, GameMessages.MailItemInfo right)
    {
        if (left == null && right == null)
        {
            return 0;
        }
        if (left == null)
        {
            return -1;
        }
        if (right == null)
        {
            return 1;
        }
        return left.itemID.CompareTo(right.itemID);
    }

    #endregion
}
