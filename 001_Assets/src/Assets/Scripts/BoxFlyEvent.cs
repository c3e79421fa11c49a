/*
 * Stores one callback through InitEvent and runs it from PlayEnd when set; a later InitEvent
 * replaces the earlier one.
 */
using UnityEngine;

public class BoxFlyEvent : MonoBehaviour
{
    private Delegates.VoidCallback m_OnSuccess;

    public void PlayEnd()
    {
        if (this.m_OnSuccess != null)
        {
            this.m_OnSuccess();
        }
    }

    public void InitEvent(Delegates.VoidCallback onEnd)
    {
        this.m_OnSuccess = onEnd;
    }
}
