/*
 * Shows one voice message bubble. SetInfo sizes the bubble and labels it with the clip length, or
 * marks it "Damaged" when the upload URL is missing or lacks "http". A click while playing stops
 * the SoundRecoder. Otherwise the clip is downloaded through UploadVoiceManager, and then the
 * PlayAudioProgress and SoundRecoder on the same object are started. m_IsAuditionPlaying is the
 * shared flag that lets only the first of the end or stop callbacks reset the label and the
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using System;
using GameMessages;

public class RecoderDisplay : MonoBehaviour
{
    [SerializeField]
    private Text m_TimesTxt;
    private bool m_IsAuditionPlaying = false;
    private AudioUploadInfo m_Info;
    [SerializeField]
    [Range(120, 1000)]
    private int m_SwipeDistance = 200; 

    [SerializeField]
    [Range(1, 60)]
    private float m_MaxTime = 10;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnPlay);
    }

    void OnDisable()
    {
        m_IsAuditionPlaying = false;
    }

    public void SetInfo(AudioUploadInfo info)
    {
        m_Info = info;
        bool enableAudio = m_Info!=null && m_Info.uploadUrl != null && m_Info.uploadUrl.Contains("http");
        if (enableAudio)
        {
            // The label is clamped to 1..m_MaxTime, so with the default maximum of 10 a 25-second
            // clip shows 10.
            m_TimesTxt.text = Mathf.Clamp(m_Info.timeSec, 1, m_MaxTime).ToString();
            // Width scales with length and is then clamped to 120..m_SwipeDistance. With the
            // defaults 200 and 10, a 5-second clip gives 100, which is raised to 120. A 7-second
            // clip gives 140, and a 15-second clip gives 300, which is capped at 200.
            float swipueDis = m_SwipeDistance * ((float)m_Info.timeSec / m_MaxTime);
            float realDist = Mathf.Clamp(swipueDis, 120, (float)m_SwipeDistance);
            GetComponent<RectTransform>().sizeDelta = new Vector2(realDist, 88f);
        }
        else
        {
            m_TimesTxt.text = "Damaged";
            GetComponent<RectTransform>().sizeDelta = new Vector2(260, 88f);
        }
    }

    void OnPlay()
    {
        // A second click during playback acts as stop instead of starting another download.
        if (m_IsAuditionPlaying)
        {
            GetComponent<SoundRecoder>().StopPlaying();
            m_IsAuditionPlaying = false;
            return;
        }
        bool enableAudio = m_Info != null && m_Info.uploadUrl != null && m_Info.uploadUrl.Contains("http");
        if (enableAudio)
        {
            UploadVoiceManager.Inst.DownloadVoice(m_Info.uploadUrl, delegate (byte[] data)
            {
                // The playing state and the countdown start only after the data arrives. Init
                // comes first so that the countdown starts from this clip's length.
                m_IsAuditionPlaying = true;
                GetComponent<PlayAudioProgress>().Init(m_Info.timeSec);
                GetComponent<PlayAudioProgress>().OnPlay();
                GetComponent<SoundRecoder>().PlayRecord(data, IsCompressed: true, onPlayEnd: delegate ()
                {
                    if (m_IsAuditionPlaying)
                    {
                        m_TimesTxt.text = m_Info.timeSec.ToString();
                        GetComponent<PlayAudioProgress>().OnStop();
                        m_IsAuditionPlaying = false;
                    }
                }, onStopPlaying: delegate ()
                {
                    if (m_IsAuditionPlaying)
                    {
                        m_TimesTxt.text = m_Info.timeSec.ToString();
                        GetComponent<PlayAudioProgress>().OnStop();
                        m_IsAuditionPlaying = false;
                    }
                }, timeSec: Convert.ToUInt32(m_Info.timeSec));
            }, delegate ()
            {
                // On a failed download the flag is cleared and a load-error tip is shown.
                m_IsAuditionPlaying = false;
                UILobby.Current.ShowTips(Localization.VoiceLoadError);
            });
        }
    }
}
