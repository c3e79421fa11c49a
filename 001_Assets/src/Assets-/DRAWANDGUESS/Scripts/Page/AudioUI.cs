/*
 * Plays back a player's uploaded voice clip. SetData keeps the URL and length only when the URL
 * contains "http"; OnAuditionClick downloads the clip and plays it through SoundRecoder, or stops
 * it when it is already playing. m_IsAuditionPlaying guards the playback callbacks so the UI is
 * reset only once, and m_AuditionReport limits the play report to once until it is cleared.
 * OnDisable clears both flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioUI : MonoBehaviour
{
    public Text m_AudioTimeText;
    public GameObject m_AuditionBtn;
    private string m_AudioUrl;
    private uint m_TimeSec;
    private bool m_AuditionReport;
    private bool m_IsAuditionPlaying;

    private uint m_ID;

    private void OnDisable()
    {
        m_IsAuditionPlaying = false;
        m_AuditionReport = false;
    }

    public void SetData(uint uid, GameMessages.AudioUploadInfo info)
    {
        m_ID = uid;
        // When info is null or has no http URL, earlier values stay unchanged.
        bool urlFlag = info != null && info.uploadUrl != null && info.uploadUrl.Contains("http");
        if (urlFlag)
        {
            m_AudioUrl = info.uploadUrl;
            m_TimeSec = info.timeSec;
            m_AudioTimeText.text = info.timeSec.ToString();
            if (GetComponent<PlayAudioProgress>() != null)
            {
                GetComponent<PlayAudioProgress>().Init(info.timeSec);
            }
        }
    }

    //判断当前是否可试听
    public void OnAuditionClick()
    {
        if (m_IsAuditionPlaying)
        {
            // A click during playback only stops it and returns, with no download or report.
            m_AuditionBtn.GetComponent<SoundRecoder>().StopPlaying();
            m_IsAuditionPlaying = false;

            return;
        }

        bool urlFlag = m_AudioUrl != null && m_AudioUrl.Contains("http");
        if (urlFlag)
        {
            //下载播放
            UploadVoiceManager.Inst.DownloadVoice(m_AudioUrl, delegate(byte[] data)
            {
                // Marked as playing only after the download succeeds, not at the click.
                m_IsAuditionPlaying = true;

                m_AuditionBtn.GetComponent<PlayAudioProgress>().OnPlay();
                // Both callbacks reset the time text and progress only while still playing; the
                // first also clears m_AuditionReport, so the next play is reported again.
                m_AuditionBtn.GetComponent<SoundRecoder>().PlayRecord(data, true,
                    delegate
                    {
                        if (m_IsAuditionPlaying)
                        {
                            m_AuditionReport = false;
                            m_IsAuditionPlaying = false;

                            m_AudioTimeText.text = m_TimeSec.ToString();
                            m_AuditionBtn.GetComponent<PlayAudioProgress>().OnStop();
                        }
                    }, delegate
                    {
                        if (m_IsAuditionPlaying)
                        {
                            m_AudioTimeText.text = m_TimeSec.ToString();
                            m_AuditionBtn.GetComponent<PlayAudioProgress>().OnStop();
                            m_IsAuditionPlaying = false;
                        }
                    }, m_TimeSec);
            }, delegate
            {
                // On download failure the flag is cleared and a localized tip is shown.
                m_IsAuditionPlaying = false;
                UILobby.Current.ShowTips(Localization.VoiceLoadError);
                m_AudioTimeText.text = m_TimeSec.ToString();
            });

            // The report is sent right after the download starts, without waiting for its result;
            // role ID 0 is never reported.
            if (m_ID != 0 && !m_AuditionReport)
            {
                m_AuditionReport = true;
                GameMessages.HttpRequestReportPlayAudio request = new GameMessages.HttpRequestReportPlayAudio();
                request.audioRoleID = m_ID;
                GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseBase>(request, null);
            }
        }
    }
}
