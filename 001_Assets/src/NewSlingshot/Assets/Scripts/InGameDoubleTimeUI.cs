/*
 * Polls once a second, starting three seconds after start, comparing elapsed match time with the
 * double-time start. Once double time is reached, it shows the content, spawns the effect under
 * m_DoubleTime and stops polling. Exactly m_WarnBeforeDoubleTime + 1 whole seconds before, it
 * posts a system message whose one parameter is that warning count.
 */
using UnityEngine;

public class InGameDoubleTimeUI : MonoBehaviour
{
    public GameObject m_Content;
    public Transform m_DoubleTime;
    public GameObject m_Ground;
    public GameObject m_EffectPrefab;

    public int m_OnTimeWordId;

    public int m_WarnBeforeDoubleTime = 10;

    void Start()
    {
        m_Content.SetActive(false);
        InvokeRepeating("CheckDoubleTime", 3f, 1f);
    }

    void CheckDoubleTime()
    {
        if(!m_Content.activeSelf)
        {
            float lastTime = GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft;
            if (lastTime >= GameRuntimeMP.SceneInitialize.doubleTimeFromStart)
            {
                m_Content.SetActive(true);

                var go = Instantiate(m_EffectPrefab);
                // Reparenting keeps the world position, so the local position is zeroed afterwards
                // to centre the effect on m_DoubleTime.
                go.transform.SetParent(m_DoubleTime, true);
                go.transform.localPosition = Vector3.zero;

                CancelInvoke("CheckDoubleTime");
            }
            else if (GameRuntimeMP.SceneInitialize.doubleTimeFromStart - (int)lastTime == m_WarnBeforeDoubleTime + 1)
            {
                var msg = new GameMessages.RpcSysInfoWords();
                msg.type = 0;
                msg.wordID = m_OnTimeWordId;
                msg.paramList = new string[] { m_WarnBeforeDoubleTime.ToString() };

                InGameSysInfo.Inst.OnRpcSysInfoWords(msg);
            }
        }
    }
}
