/*
 * In team mode, polls once a second, starting three seconds after start, for the moment the boss
 * is m_WarnBefore + 1 seconds away. It then shows the warning and steps a countdown image through
 * states 2, 1 and 0, with a sound each second, before hiding it. Polling stops when the warning
 * starts, so the warning plays at most once.
 */
using UnityEngine;

public class InGameBossWarningUI : MonoBehaviour
{
    public GameObject m_Content;

    public UIStateImage m_CountDown;

    public AudioItem m_Audio;

    private int m_Step;

    public int m_WarnBefore = 3;

    void Start()
    {
        m_Content.SetActive(false);
        if (GameRuntimeMP.TeamMode)
        {
            InvokeRepeating("Check", 3f, 1f);
        }
    }

    void Check()
    {
        if(!m_Content.activeSelf)
        {
            float lastTime = GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft;
            // Elapsed time is truncated. With the boss at 60 s and a warning of 3, this fires
            // while 56 whole seconds have passed.
            if (GameRuntimeMP.SceneInitialize.bossFromStart - (int)lastTime == m_WarnBefore + 1)
            {
                m_Content.SetActive(true);
                CancelInvoke("Check");

                m_Step = 3;
                InvokeRepeating("WarnStep", 0f, 1f);
            }
        }
    }

    void WarnStep()
    {
        m_Step--;
        if (m_Step < 0)
        {
            CancelInvoke("WarnStep");
            m_Content.SetActive(false);
        }
        else
        {
            m_CountDown.gameObject.SetActive(false);
            m_CountDown.State = m_Step;
            m_CountDown.gameObject.SetActive(true);
            SoundManager.PlayOnce(m_Audio);
        }
    }

}
