/*
 * Raises a bool event with the voice chat setting once in Start, and again whenever Update sees
 * the setting change. Listeners wired in the inspector therefore only hear about changes and do
 * not have to poll.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class VoiceChatStatusEvent : UnityEvent<bool> { }

public sealed class VoiceChatStatusChangeTrigger : MonoBehaviour
{
    private bool m_VoiceChatEnabled;

    public VoiceChatStatusEvent voiceChatStatusChange;

    void Start()
    {
        m_VoiceChatEnabled = GameSettings.Inst.VoiceChatStatus;
        voiceChatStatusChange.Invoke(m_VoiceChatEnabled);
    }

    void Update()
    {
        if (m_VoiceChatEnabled != GameSettings.Inst.VoiceChatStatus)
        {
            m_VoiceChatEnabled = GameSettings.Inst.VoiceChatStatus;
            voiceChatStatusChange.Invoke(m_VoiceChatEnabled);
        }
    }
}
