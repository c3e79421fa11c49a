using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Calls its event once m_WaitTime seconds have passed after StartWait.
/// </summary>
public class WaitCallback : MonoBehaviour
{
    public float m_WaitTime;
    public UnityEvent m_Callback = new UnityEvent();

    public void StartWait()
    {
        // Calling StartWait again restarts the wait; the event fires once, m_WaitTime after the
        // last call.
        CancelInvoke("OnWaitEnd");
        Invoke("OnWaitEnd", m_WaitTime);
    }

    private void OnWaitEnd()
    {
        m_Callback.Invoke();
    }
}
