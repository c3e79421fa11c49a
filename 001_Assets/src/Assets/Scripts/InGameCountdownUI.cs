/*
 * Counts down a displayed number on a fixed repeat. OnEnable schedules Tick every m_TickRate
 * seconds. Each tick advances the count and rewrites the text as "(n)". Once the count is reached,
 * or a lobby popup is open, the tick hides the text, cancels the repeat, and fires m_OnComplete
 * unless a popup caused the stop.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using DG.Tweening;

public class InGameCountdownUI : MonoBehaviour
{
    public Text m_CountdownText;
    public int m_Countdown = 10;

    private float m_SecCnt;
    public float m_TickRate = 1f;
    public UnityEvent m_OnComplete;

    void Start()
    {
        m_SecCnt = 0f;
    }

    bool ShouldStop
    {
        get
        {
            return UILobby.Current.CurrentPopup() != null && UILobby.Current.CurrentPopup().gameObject.activeSelf;
        }
    }

    void Tick()
    {
        m_SecCnt += m_TickRate;
        // With a countdown of 10 and a tick rate of 1, the ticks show (9) down to (1), and the
        // tenth tick completes.
        if (m_SecCnt >= m_Countdown || ShouldStop)
        {
            StopCountDown();
            if(!ShouldStop && m_OnComplete != null)
            {
                m_OnComplete.Invoke();
            }
        }
        else
        {
            m_CountdownText.text = string.Format("({0})", (int)(m_Countdown - m_SecCnt));
        }
    }

    void OnEnable()
    {
        if (m_CountdownText.gameObject.activeInHierarchy)
        {
            InvokeRepeating("Tick", m_TickRate, m_TickRate);
        }
    }

    void OnDisable()
    {
        StopCountDown();
    }

    public void StopCountDown()
    {
        // The text's active state acts as the guard: once the text is hidden, later calls do
        // nothing. OnEnable also needs the text active in the hierarchy before it schedules ticks.
        if (m_CountdownText.gameObject.activeSelf)
        {
            m_CountdownText.gameObject.SetActive(false);
            CancelInvoke();
        }
    }
}
