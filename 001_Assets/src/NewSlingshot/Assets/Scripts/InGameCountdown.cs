/*
 * Shows the time left as mm:ss, refreshed each second. Every half second it flashes the text red
 * and white while under a minute with at most m_RedSeconds left. For players at level 1 or below,
 * it also reports an event every minute.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameCountdown : MonoBehaviour
{
    public int m_RedSeconds = 30;
    public int m_LargeSeconds = 10;
    public int m_LargeFontSize = 50;
    public int m_NormalFontSize = 32;

    int mins;
    int secs;
    bool flag;

    Text m_Text;

    void Start()
    {
        m_Text = GetComponent<Text>();

        CancelInvoke();
        InvokeRepeating("FlushTimer", 0f, 1f);
        InvokeRepeating("ChangeColor", 0f, 0.5f);

        if(LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level <= 1)
        {
            InvokeRepeating("ReportEvent", 60f, 60f);
        }
    }

    void ReportEvent()
    {
        LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 105.ToString(), Application.identifier);
    }

    void FlushTimer()
    {
        // Game over cancels all repeats, but this call still renders the current time.
        if (InGameScene.Inst != null && InGameScene.Inst.IsGameOver)
        {
            CancelInvoke();
        }

        var total = (int)InGameScene.Inst.TimeLeft;
        // A negative time left clears the text.
        if (total >= 0)
        {
            mins = total / 60;
            secs = total % 60;
            m_Text.text = string.Format("{0:D2}:{1:D2}", mins, secs);
        }
        else
        {
            m_Text.text = string.Empty;
        }
    }

    void ChangeColor()
    {
        // For example, 0:25 with 30 red seconds flashes. At exactly 0:00 the condition fails, so
        // the text keeps its last colour.
        if (mins < 1 && 0 < secs && secs <= m_RedSeconds)
        {
            if (!flag)
            {
                flag = true;
                m_Text.color = Color.red;
                m_Text.fontSize = m_LargeFontSize;
            }
            else
            {
                flag = false;
                m_Text.color = Color.white;
            }
            // This overrides the size set above, so at 0:15 with 10 large seconds the red phase
            // uses the normal size.
            m_Text.fontSize = secs <= m_LargeSeconds ? m_LargeFontSize : m_NormalFontSize;
        }
    }
}
