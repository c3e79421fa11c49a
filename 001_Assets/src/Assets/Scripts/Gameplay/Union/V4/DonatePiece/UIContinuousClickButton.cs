using System;
using UnityEngine;
using UnityEngine.UI;

// A button tapped again and again: each tap counts while canClick allows it (onClick gets the count), and when
// the taps stop for m_FinishDelay seconds onFinal gets the whole count.
[RequireComponent(typeof(Button))]
public class UIContinuousClickButton : MonoBehaviour
{
    public float m_FinishDelay = 0.5f;

    private Func<int, bool> m_CanClick;
    private Action<int> m_OnClick;
    private Action<int> m_OnFinal;
    private int m_Count;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void SetInfo(Func<int, bool> canClick, Action<int> onClick, Action<int> onFinal)
    {
        m_CanClick = canClick;
        m_OnClick = onClick;
        m_OnFinal = onFinal;
    }

    public void OnClick()
    {
        // canClick sees the count before this tap, so returning false at 10 caps a burst at 10
        // taps.
        if (m_CanClick != null && !m_CanClick(m_Count))
            return;
        m_Count++;
        if (m_OnClick != null)
            m_OnClick(m_Count);
        // Restarting the timer on every accepted tap makes onFinal fire once, m_FinishDelay after
        // the last one.
        CancelInvoke("Finish");
        Invoke("Finish", m_FinishDelay);
    }

    private void Finish()
    {
        int count = m_Count;
        // The count is reset before onFinal runs, so a tap made from inside onFinal starts a new
        // burst.
        m_Count = 0;
        if (count > 0 && m_OnFinal != null)
            m_OnFinal(count);
    }
}
