/*
 * One row in the mail list, showing a shortened title, an icon for the mail's kind and claim
 * state, a red dot while unread, and a countdown to expiry. Toggling the row on fetches the body
 * if it has not been loaded. It then hands the mail to the shared MailContentUI, with this row's
 * UpdateStatus as the refresh callback. The countdown reschedules itself with Invoke at a step
 * that shrinks as expiry nears. At zero it removes the mail from the local parcel and destroys the
 * row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件条目
/// </summary>
[RequireComponent(typeof(UIStateItem))]
public class MailEntry : UIMaskItem
{
    public Text m_Title;
    public Text m_RemainTime;
    public Image m_Icon;

    public Color m_Normal;
    public Color m_Active;

    public Sprite m_UnclaimedIcon;
    public Sprite m_ClaimedIcon;
    public Sprite m_TextIcon;

    public GameObject m_RedPoint;
    public GameObject m_ActiveImage;
    public MailContentUI m_MailContent;

    private GameMessages.MailInfo m_MailInfo;

    void Awake()
    {
        m_ActiveImage.SetActive(false);
    }

    void OnDisable()
    {
        // The pending countdown stops with the row; Initialize starts it again.
        CancelInvoke("RefreshRemainTime");
    }

    public void Initialize(GameMessages.MailInfo info)
    {
        gameObject.SetActive(true);
        m_MailInfo = info;
        UpdateStatus();
        RefreshRemainTime();
    }

    private void UpdateStatus()
    {
        RefreshIcon();
        RefreshText();
        RefreshRedPoint();
    }

    private void RefreshIcon()
    {
        if (m_MailInfo.mailType == GameMessages.MailType.Text)
        {
            m_Icon.sprite = m_TextIcon;
        }
        else if (m_MailInfo.mailType == GameMessages.MailType.Enclosure)
        {
            // Enclosure mails show the unclaimed icon until their status becomes ReadClaimed; any
            // other status leaves the icon unchanged.
            if (m_MailInfo.status == GameMessages.MailStatus.ReadUnclaimed || m_MailInfo.status == GameMessages.MailStatus.Unread)
            {
                m_Icon.sprite = m_UnclaimedIcon;
            }
            else if (m_MailInfo.status == GameMessages.MailStatus.ReadClaimed)
            {
                m_Icon.sprite = m_ClaimedIcon;
            }
        }
    }

    private void RefreshText()
    {
        string tempStr = m_MailInfo.title;
        // Titles over 8 characters keep their first 7 and gain dots: a 12-character title shows 7
        // characters plus "...".
        if (tempStr.Length > 8)
        {
            tempStr = tempStr.Substring(0, 7) + "...";
        }
        m_Title.text = tempStr;
    }

    private void RefreshRedPoint()
    {
        m_RedPoint.SetActive(m_MailInfo.status == GameMessages.MailStatus.Unread);
    }

    private void RequestMailContent()
    {
        LocalPlayerDatabase.RequestMailContent(m_MailInfo.mailID, m_MailInfo.typeID, UpdateStatus);
    }

    public void OnToggleValueChanged(bool arg)
    {
        m_ActiveImage.SetActive(arg);
        if (arg)
        {
            // Empty content means the body has not been fetched yet; when the request finishes,
            // UpdateStatus refreshes the row. The content view opens at once with the mail as it
            // stands.
            if (m_MailInfo.content == string.Empty)
            {
                RequestMailContent();
            }
            m_MailContent.OpenMailContentView(m_MailInfo, UpdateStatus);
        }
    }

    private void RefreshRemainTime()
    {
        // Cleared first, so a call from Initialize and a call already scheduled never both keep
        // running.
        CancelInvoke("RefreshRemainTime");
        
        DateTime expireTime = UtcTimeStamp.GetDate(m_MailInfo.expireTime, -18000);
        TimeSpan ts =  expireTime.Subtract(UtcTimeStamp.NowDateTime);

        string remainTime=string.Empty;
        // Shows only the largest non-zero unit. For example, 2 days 5 hours shows 2 days and
        // checks again in 24 hours, and 1 hour 20 minutes shows 1 hour and checks every 60 seconds
        // until it drops to minutes.
        if (ts.Days > 0)
        {
            remainTime = string.Format(Localization.MailRemainTime + Localization.Day, ts.Days);
            m_RemainTime.text = remainTime;
            Invoke("RefreshRemainTime", 24*60*60);
        }
        else if (ts.Hours > 0)
        {
            remainTime = string.Format(Localization.MailRemainTime + Localization.Hour, ts.Hours);
            m_RemainTime.text = remainTime;
            Invoke("RefreshRemainTime", ts.Hours > 1 ? 60 * 60 : 60);
        }
        else if (ts.Minutes > 0)
        {
            remainTime = string.Format(Localization.MailRemainTime + Localization.Minute, ts.Minutes);
            m_RemainTime.text = remainTime;
            // Under 2 minutes it checks every second, so the switch to seconds is not missed.
            Invoke("RefreshRemainTime", ts.Minutes > 1 ? 60 : 1);
        }
        else if (ts.Seconds > 0)
        {
            remainTime = string.Format(Localization.MailRemainTime + Localization.Second, ts.Seconds);
            m_RemainTime.text = remainTime;
            Invoke("RefreshRemainTime", 1);

        }
        else
        {
            Debugger.Log("时间到,本地删除邮件 : "+m_MailInfo.mailID);
            // Expired: clears the content view if it shows this mail, then removes the mail from
            // the system parcel (typeID 0) or from the private one, and destroys the row.
            m_MailContent.RefreshEmptyView(m_MailInfo);
            if (m_MailInfo.typeID == 0)
                LocalPlayerDatabase.MailParcel.systemParcel.Remove(m_MailInfo.mailID);
            else
                LocalPlayerDatabase.MailParcel.privateParcel.Remove(m_MailInfo.mailID);
            Destroy(this.gameObject);
        }
    }
}
