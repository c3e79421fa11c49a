/*
 * An activity panel holding three offer items. Start requests the activity info, and the response
 * gives entries 0, 1 and 2 to the three items before the hidden container is shown. After data
 * arrives, Update refreshes the countdown label about once a second. Enabling the panel clears its
 * red-point marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MicroPaymentActivityUI : UIEventListener
{
    public Text m_TimerLabel;

    public MicroPaymentActivityItem m_Item1;
    public MicroPaymentActivityItem m_Item2;
    public MicroPaymentActivityItem m_Item3;

    public GameObject m_Container;
    
    private float m_LastTime;
    /// <summary>
    /// Seconds between countdown refreshes.
    /// </summary>
    private float m_LastInterval = 1f;

    private GameMessages.HttpResponseMicroPaymentActivityInfos m_Info;

    private void Awake()
    {
        m_Container.SetActive(false);
    }

    private void Start()
    {
        GameMessages.HttpRequestMicroPaymentActivityInfos request = new GameMessages.HttpRequestMicroPaymentActivityInfos();
        GameHttpManager.Inst.Send<GameMessages.HttpResponseMicroPaymentActivityInfos>(request, OnHttpResponse);
    }

    private void OnEnable()
    {
        ClearRedPoint();
    }

    private void Update()
    {
        if (m_Info != null && Time.time - m_LastTime > m_LastInterval)
        {
            UpdateTimer();
            m_LastTime = Time.time;
        }
    }

    private void UpdateTimer()
    {
        // Zero still shows the timer; only negative time shows the too-late text.
        if (m_Info.expiredTimeLeft >= 0)
        {
            m_TimerLabel.text = UITimeText.GetFormatTimeShort2(m_Info.expiredTimeLeft);
        }
        else
        {
            m_TimerLabel.text = Localization.ActivityTooLate;
        }
    }


    private void OnHttpResponse(GameMessages.HttpResponseMicroPaymentActivityInfos msg)
    {
        m_Info = msg;

        // The response must contain at least three entries.
        m_Item1.SetData(m_Info, 0);
        m_Item2.SetData(m_Info, 1);
        m_Item3.SetData(m_Info, 2);

        m_Container.SetActive(true);
    }

    private void ClearRedPoint()
    {
        ModuleStatusTip.Inst.SetValue(GameMessages.ModuleType.MICROPAYMENT_REDPOINT, 0);
        // Stores the activity's begin date under a key specific to the role, and saves it
        // immediately.
        PlayerPrefs.SetInt("MICROPAYMENT_REDPOINT" + LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.Settings.microPaymentTime.beginDate);
        PlayerPrefs.Save();
    }
}
