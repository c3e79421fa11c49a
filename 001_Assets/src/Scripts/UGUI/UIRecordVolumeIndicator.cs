/*
 * Shows the voice recording indicator. Each frame, m_State selects UIStateItem state 0 for
 * Activated or 1 for Cancelled. While recording, a progress bar fills over about ten seconds.
 * Activate starts the fill, Cancel stops it where it is, and OnEnable resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public sealed class UIRecordVolumeIndicator : MonoBehaviour
{
    public enum State
    {
        Activated,
        Cancelled,
    }

	Image m_Image;

    private float m_OneOverMaxThreshold;

    [SerializeField]
    private State m_State;

    private float m_Volume;

    [SerializeField]
    private UIStateItem m_UIStateItem;

    [SerializeField]
    private Image m_Progress;
    
    private float m_LastTime;
    private float m_CurrTimer;
    private float m_LastInterval = 0.09f;

    private bool m_StartRecoring;

    void Start() 
	{
	}

    void OnEnable()
    {
        m_StartRecoring = false;
        m_CurrTimer = 0;
    }

    void Update()
    {
        switch (m_State)
        {
            case State.Activated:
                m_UIStateItem.State = 0;
                break;

            case State.Cancelled:
                m_UIStateItem.State = 1;
                break;
        }

        // Steps at most once per 0.09 s, adding 0.09 capped at 10. The fill is 9.99 of 10 after
        // 111 steps and full after 112.
        if (m_StartRecoring && Time.time - m_LastTime > m_LastInterval)
        {
            m_LastTime = Time.time;
            m_CurrTimer += m_LastInterval;
            m_CurrTimer = Math.Min(10, m_CurrTimer);
            m_Progress.fillAmount = m_CurrTimer / 10;
        }
    }

    public float volume
    {
        get
        {
            return m_Volume;
        }

        set
        {
            // The input is scaled by m_OneOverMaxThreshold and clamped to the range 0 to 1.
            float volume = value * m_OneOverMaxThreshold;
            m_Volume = Mathf.Clamp(volume, 0.0f, 1.0f);
        }
    }

    public void Activate()
    {
        m_State = State.Activated;
        m_StartRecoring = true;
    }

    public void Cancel()
    {
        m_State = State.Cancelled;
        m_StartRecoring = false;
    }
}
