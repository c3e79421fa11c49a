/*
 * Runs a voice-recording panel with three states: idle (0), recording (1) and recorded (2).
 * StartRecoring hands the SoundRecoder success and failure callbacks, and while recording Update
 * advances an on-screen timer capped at ten seconds. RecordSuccess stores the clip bytes and
 * length. Audition plays the clip or stops it, using the same timer logic up to the recorded
 * length. Upload sends the clip and, when that succeeds, registers it with the player database,
 * while OnEnable resets all of this each time the panel is shown.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class SoundRecordingUI : MonoBehaviour
{
    public UIStateItem m_States;
    public Text m_TimeTxt;
    public Image m_Progress;
    public SoundRecoder m_Recoder;

    byte[] m_Data;
    float m_TimeSec;

    /// <summary>
    /// Time of the last timer step; Update only advances a timer when more than LastInterval
    /// seconds have passed since it.
    /// </summary>
    float m_LastTime;
    float LastInterval = 0.091f;

    /// <summary>
    /// Elapsed recording time counted by the timer, also used as the length cap while auditioning.
    /// </summary>
    float m_CurrTimer = 0f;
    float m_CurrPlayTimer = 0f;
    bool m_StartRecoring = false;
    bool m_Playing = false;
    void Start()
    {

    }
    private void OnEnable()
    {
        m_States.State = 0;
        m_CurrTimer = 0f;
        m_CurrPlayTimer = 0f;
        m_StartRecoring = false;
        m_Playing = false;
        m_Data = null;
        m_TimeSec = 0;
        m_Progress.fillAmount = 0f;
        m_TimeTxt.text = "00:00.00";
    }
    void Update()
    {
        if (m_StartRecoring && Time.time - m_LastTime > LastInterval)
        {
            // The recording timer is capped at 10 seconds.
            upateProgress(ref m_CurrTimer, 10f);
        }
        if (m_Playing && Time.time - m_LastTime > LastInterval)
        {
            upateProgress(ref m_CurrPlayTimer, m_CurrTimer);
        }
    }

    /// <summary>
    /// Adds one LastInterval step to timePos, clamps it to maxTime, writes the rounded-up seconds
    /// after a minute prefix and fills the bar relative to ten seconds. At 3.2 seconds the text is
    /// "00:04" and fillAmount is 0.32; at exactly 10 the text is "00:10" and the bar is full.
    /// </summary>
    private void upateProgress(ref float timePos, float maxTime)
    {
        m_LastTime = Time.time;
        timePos += LastInterval;
        timePos = System.Math.Min(timePos, maxTime);
        m_TimeTxt.text = (timePos == 10f) ? "00:" : "00:0";
        string str = System.Math.Ceiling(timePos).ToString();
        m_TimeTxt.text += str;
        m_Progress.fillAmount = timePos / 10f;
    }

    public void ShowConfirmInfo(Delegates.VoidCallback onSuccess = null)
    {

    }

    public void StartRecoring()
    {
        m_StartRecoring = true;
        m_States.State = 1;
        m_Recoder.StartRecord(RecordSuccess, RecordFailure);
    }

    public void StopRecoring()
    {
        m_Recoder.StopRecord();
        m_StartRecoring = false;
    }

    public void Audition()
    {
        if (!m_Playing)
        {
            // Plays m_Data with the recorded length as the last argument; OnAuditionEnd is the end
            // callback.
            m_Recoder.PlayRecord(m_Data, true, OnAuditionEnd, null, m_CurrTimer);
            m_Playing = true;
            m_CurrPlayTimer = 0f;
        }
        else
        {
            m_Recoder.StopPlaying();
            m_Playing = false;
            // A manual stop redraws the display the same way as the end of playback, showing the
            // full recorded length again.
            OnAuditionEnd();
        }
    }

    void OnAuditionEnd()
    {
        m_TimeTxt.text = (m_CurrTimer == 10f) ? "00:" : "00:0";
        m_TimeTxt.text += System.Math.Ceiling(m_CurrTimer).ToString();
        m_Progress.fillAmount = m_CurrTimer / 10f;
    }

    public void Upload()
    {
        // Nothing is sent until a clip has been recorded, and m_Data is cleared on every OnEnable.
        if (m_Data == null || m_Data.Length == 0) return;
        UploadVoiceManager.Inst.UploadVoice(m_TimeSec, m_Data, GameMessages.AudioTypes.Space, UploadSucces, UploadFailure);
    }

    void UploadSucces(GameMessages.AudioUploadInfo info)
    {
        LocalPlayerDatabase.UploadVoiceInfo(info, GameMessages.AudioTypes.Space, delegate 
        {
            LocalPlayerDatabase.RefreshAssetsInfo(null);
            UILobby.Current.ShowTips(Localization.UploadSucces);
        }, delegate
        {
            UILobby.Current.ShowTips(Localization.UploadError);
        });

        // Goes back at once; the registration callbacks only show tips later.
        UILobby.Current.GoBack();
    }

    void UploadFailure()
    {
        UILobby.Current.ShowTips(Localization.UploadError);
        UILobby.Current.GoBack();
    }

    /// <summary>
    /// Replaces the counted timer display with the length the recorder reports.
    /// </summary>
    void RecordSuccess(byte[] data, float timeSec)
    {
        m_Data = data;
        m_TimeSec = timeSec;
        m_StartRecoring = false;
        m_TimeTxt.text = (timeSec == 10f) ? "00:" : "00:0";
        m_TimeTxt.text += System.Math.Ceiling(timeSec).ToString();
        m_Progress.fillAmount = timeSec / 10f;
        m_States.State = 2;
    }

    void RecordFailure()
    {
        m_StartRecoring = false;
        m_States.State = 0;
    }
}
