/*
 * Shows the remaining time of the hang-widget gift offer on a lobby button and hides the button
 * once the end time has passed. It refreshes at Start and whenever gift info changes, then
 * reschedules itself with Invoke at a shorter or longer interval depending on how much time is
 * left. Offline mode only hides the time label's parent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HangWidgetGiftButton : MonoBehaviour
{
    public Text m_Time;

    private void Awake()
    {
        LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged += RefreshRemainTime;
    }
    private void OnDestroy()
    {
        LocalPlayerDatabase.OnHangWidgetGiftsInfoChanged -= RefreshRemainTime;
    }


    void Start ()
    {
        RefreshRemainTime();
    }

    void RefreshRemainTime()
    {
        if (OfflineManager.Inst.IsOffline)
        {
            if (m_Time.transform.parent.gameObject.activeSelf)
            {
                m_Time.transform.parent.gameObject.SetActive(false);
            }
            return;
        }

        // Any pending call is cancelled first, so an event-driven refresh does not leave a second
        // scheduled call running alongside the new one.
        CancelInvoke("RefreshRemainTime");
        if (!m_Time.transform.parent.gameObject.activeSelf)
            m_Time.transform.parent.gameObject.SetActive(true);
        DateTime endTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.HangWidgetGiftEndTime, -18000);
        TimeSpan ts = endTime.Subtract(UtcTimeStamp.NowDateTime);
        if (ts.Days > 0)
        {
            m_Time.text = ts.Days.ToString() + Localization.Day;
            Invoke("RefreshRemainTime", 3600);
        }
        else if (ts.Hours > 0)
        {
            m_Time.text = ts.Hours.ToString() + Localization.Hour;
            // With 2 or more hours left it rechecks hourly. At 1 hour 20 minutes it shows 1 hour
            // and rechecks every minute, and the last minute is rechecked every second.
            Invoke("RefreshRemainTime", ts.Hours > 1 ? 3600 : 60);
        }
        else if (ts.Minutes > 0)
        {
            m_Time.text = ts.Minutes.ToString() + Localization.Minute;
            Invoke("RefreshRemainTime", ts.Minutes > 1 ? 60 : 1);
        }
        else if (ts.Seconds > 0)
        {
            m_Time.text = ts.Seconds.ToString() + Localization.Second;
            Invoke("RefreshRemainTime", 1);
        }
        else
        {
            Debug.Log("时间到");
            //按钮消失
            m_Time.text = string.Empty;
            m_Time.transform.parent.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
}
