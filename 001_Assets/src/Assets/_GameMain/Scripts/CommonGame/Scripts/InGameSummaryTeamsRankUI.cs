/*
 * Plays the team-over sound and the effect sound once at start. After 5 seconds it plays the
 * effect sound a second time, unless the object was disabled before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryTeamsRankUI : MonoBehaviour
{
    public AudioItem m_TeamOverAudio;
    public AudioItem m_EffectAudio;

    bool m_EffectAudioPlayed;

    void Start()
    {
        SoundManager.PlayOnce(m_TeamOverAudio);
        SoundManager.PlayOnce(m_EffectAudio);
        Invoke("PlayEffectAudioTwice", 5);
    }

    void OnDisable()
    {
        // Once set, the flag is never cleared, so a disable cancels the second playback even if
        // the object is enabled again.
        m_EffectAudioPlayed = true;
    }

    void PlayEffectAudioTwice()
    {
        if (!m_EffectAudioPlayed)
        {
            SoundManager.PlayOnce(m_EffectAudio);
        }
    }
}
