/*
 * Drives a playback indicator. While playing, Update cycles an image through states 1, 2 and 3,
 * three steps per interval, and counts a text label down once per interval from the duration given
 * to Init. OnPlay starts the countdown and OnStop resets it to the full length with state 0.
 * Disabling the component also stops it, and Init must come before OnPlay or the countdown starts
 * from 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PlayAudioProgress : MonoBehaviour {

    public Text m_TimeTxt;

    public UIStateImage uIStateImage;
    private float m_LastTime;
    private float m_LastStateTime;
    private float m_LastInterval = 1f;

    private bool m_Playing = false;
    private float m_CurrPlayTimer;
    private float m_MaxTime;
    private int state = 1;
    void Start () {
        uIStateImage.State = 0;
    }

    private void OnEnable()
    {
        m_Playing = false;
    }

    private void OnDisable()
    {
        OnStop();
    }

    void Update () {
        // With the 1-second interval the image advances every third of a second, in the order 1,
        // 2, 3, 1.
        if (m_Playing && (Time.time - m_LastStateTime > m_LastInterval/3f))
        {
            m_LastStateTime = Time.time;
            uIStateImage.State = state;
            state++;
            state = (state > 3) ? 1 : state;
        }
        if (m_Playing && (Time.time - m_LastTime > m_LastInterval))
        {
            m_LastTime = Time.time;
            // One interval is subtracted per tick and the result is clamped at zero, so a 3-second
            // clip shows 2, 1, 0 and stays at 0 until OnStop.
            m_CurrPlayTimer = m_CurrPlayTimer - m_LastInterval;
            m_CurrPlayTimer = Math.Max(m_CurrPlayTimer, 0);
            m_TimeTxt.text = m_CurrPlayTimer.ToString();
        }
	}

    public void Init(float maxTime)
    {
        m_MaxTime = maxTime;
    }

    public void OnPlay()
    {
        m_Playing = true;
        m_CurrPlayTimer = m_MaxTime;
    }

    public void OnStop()
    {
        m_CurrPlayTimer = m_MaxTime;
        m_Playing = false;
        uIStateImage.State = 0;
        m_TimeTxt.text = m_CurrPlayTimer.ToString();
    }

}
