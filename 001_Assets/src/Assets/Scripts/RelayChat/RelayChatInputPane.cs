/*
 * Collects a player's chat input as typed text or voice and hands each finished message to
 * onInputEnter as a ConversationMessageData. A switch button flips between the text controls and a
 * hold-to-record button, and in the world channel it refuses players below grade 70. Sending text
 * or releasing a recording sets m_NextInputTime, which Update uses to show a countdown label and
 * disable the active send control until it passes. Hold-button events record through RelayChatUI,
 * while the separate StartRecoring path uses the SoundRecoder, uploads the clip and sends a
 * message whose text joins the duration and download URL with '#'.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A CanvasGroup is required because the interactable property switches both interactivity and
/// raycast blocking on it.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public sealed class RelayChatInputPane : MonoBehaviour
{
    CanvasGroup m_CanvasGroup;
	/// <summary>
	/// Set when recording fails to start or the user swipes up; read and cleared on release to
	/// choose cancel over finish.
	/// </summary>
	bool m_RecordingCancelled;
	ConversationInputMode m_InputMode;

    public ConversationInputMode mode
    {
        get { return m_InputMode; }
        set { m_InputMode = value; }
    }
	/// <summary>
	/// Setting false also stops raycasts, so the pane neither reacts nor blocks clicks on what lies
	/// behind it.
	/// </summary>
	public bool interactable
	{
		get { return m_CanvasGroup.interactable; }
		set 
		{
            m_CanvasGroup.interactable = value;
            m_CanvasGroup.blocksRaycasts = value;
		}
	}

    // Cooldown timers
    float m_NextInputTime;
    /// <summary>
    /// Uses realtimeSinceStartup, so the cooldown keeps running even when Time.timeScale is zero.
    /// </summary>
    public bool coolingdown { get { return Time.realtimeSinceStartup < m_NextInputTime; } }
	/// <summary>
	/// Seconds added after a text send; the Range attribute limits inspector values to 0 through
	/// 20.
	/// </summary>
	[SerializeField, Range(0, 20)] int m_EnterCooldown = 3;
	[SerializeField, Range(0, 20)] int m_RecordCooldown = 3;

    [SerializeField] ConversationInputMode m_DefaultChatMode;
    [SerializeField] ChannelMode m_ChannelMode;
    [SerializeField] Button m_SwitchModeButton;
    [SerializeField] InputField m_InputField;
    [SerializeField] Button m_EmojiButton;
    [SerializeField] Button m_EnterButton;
	[SerializeField] Text m_EnterCooldownLabel;
	[SerializeField] UIHoldButton m_RecordButton;
	[SerializeField] Text m_RecordCooldownLabel;
	[SerializeField] UIRecordVolumeIndicator m_VolIndicator;

    [SerializeField] SoundRecoder m_Recoder;

	/// <summary>
	/// Receives every outgoing message: typed text, the RelayChatUI voice callback and the
	/// uploaded-clip path alike.
	/// </summary>
	public GameIRCMessageEvent onInputEnter;

	void Awake()
    {
		m_CanvasGroup = GetComponent<CanvasGroup>();
		// Setting the mode does not touch control visibility, so the controls keep their scene
		// state until the first switch.
		this.mode = m_DefaultChatMode;
        //  语音功能的开关
        m_SwitchModeButton.gameObject.SetActive(LocalPlayerDatabase.Settings.enableVoiceMessage);
    }

    void OnEnable()
    {
        // Added on enable and removed on disable, so a re-enabled pane does not register the
        // handlers twice.
        m_SwitchModeButton.onClick.AddListener(OnSwitchModeButtonClicked);
        m_EnterButton.onClick.AddListener(OnEnterButtonClicked);
        m_RecordButton.onPointerDown.AddListener(OnRecordButtonDown);
        m_RecordButton.onPointerUp.AddListener(OnRecordButtonUp);
        m_RecordButton.onPointerHold.AddListener(OnRecordButtonHold);
        m_RecordButton.onPointerSwipeUp.AddListener(OnRecordButtonSwipeUp);
    }

    void OnDisable()
    {
        m_SwitchModeButton.onClick.RemoveListener(OnSwitchModeButtonClicked);
        m_EnterButton.onClick.RemoveListener(OnEnterButtonClicked);
        m_RecordButton.onPointerDown.RemoveListener(OnRecordButtonDown);
        m_RecordButton.onPointerUp.RemoveListener(OnRecordButtonUp);
        m_RecordButton.onPointerHold.RemoveListener(OnRecordButtonHold);
        m_RecordButton.onPointerSwipeUp.RemoveListener(OnRecordButtonSwipeUp);
    }

    /// <summary>
    /// Holds the previous frame's whole-second count so the label text is rebuilt only when that
    /// count changes.
    /// </summary>
    int m_LastSecondsLeft = -1;
    void Update()
    {
        // Rounded up: 2.3 s left shows (3) and 0.2 s shows (1); once the time has passed the label
        // is hidden.
        int secondsLeft = Mathf.CeilToInt(m_NextInputTime - Time.realtimeSinceStartup);
        // Only the label and button of the current mode are refreshed.
        switch (m_InputMode)
        {
            case ConversationInputMode.Verbal:
                m_EnterCooldownLabel.gameObject.SetActive(Time.realtimeSinceStartup < m_NextInputTime);
                if (m_LastSecondsLeft != secondsLeft)
                {
                    m_EnterCooldownLabel.text = string.Format("({0})", secondsLeft);
                }
                m_EnterButton.interactable = Time.realtimeSinceStartup >= m_NextInputTime;
                break;

            case ConversationInputMode.Vocal:
                m_RecordCooldownLabel.gameObject.SetActive(Time.realtimeSinceStartup < m_NextInputTime);
				if(m_LastSecondsLeft != secondsLeft)
				{
					m_RecordCooldownLabel.text = string.Format("({0})", secondsLeft);
				}
				m_RecordButton.interactable = Time.realtimeSinceStartup >= m_NextInputTime;
                break;
        }

        m_LastSecondsLeft = secondsLeft;

        // Shows the placeholder only while the field is unfocused, and calls SetActive only when
        // the state actually changes.
        if (m_InputField && m_InputField.placeholder)
        {
            if(m_InputField.placeholder.gameObject.activeSelf == false && !m_InputField.isFocused)
            {
                m_InputField.placeholder.gameObject.SetActive(true);
            }
            else if(m_InputField.placeholder.gameObject.activeSelf && m_InputField.isFocused)
            {
                m_InputField.placeholder.gameObject.SetActive(false);
            }
        }
    }

    void OnSwitchModeButtonClicked()
    {
        if(m_ChannelMode == ChannelMode.World)
        {
            // The grade check applies only to the world channel; below 70 a tip is shown and the
            // mode stays unchanged.
            int grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
            if (grade < 70)
            {
                UILobby.Current.ShowTips(Localization.VoiceNotOpen);
                return;
            }
        }
        if (this.mode == ConversationInputMode.Verbal)
        {
            this.mode = ConversationInputMode.Vocal;
            m_RecordButton.gameObject.SetActive(true);
            // Hides the input field's parent so its surrounding frame goes with it.
            m_InputField.transform.parent.gameObject.SetActive(false);
            m_EmojiButton.gameObject.SetActive(false);
            m_EnterButton.gameObject.SetActive(false);
            // State 1 is the switch button's look in voice mode, 0 in text mode.
            m_SwitchModeButton.GetComponent<UIStateItem>().State = 1;
        }
        else if (this.mode == ConversationInputMode.Vocal)
        {
            this.mode = ConversationInputMode.Verbal;
            m_RecordButton.gameObject.SetActive(false);
            m_InputField.transform.parent.gameObject.SetActive(true);
            m_EmojiButton.gameObject.SetActive(true);
            m_EnterButton.gameObject.SetActive(true);
            m_SwitchModeButton.GetComponent<UIStateItem>().State = 0;
        }
    }

    void OnEnterButtonClicked()
    {
        // Empty text sends nothing and starts no cooldown.
        if (!m_InputField || string.IsNullOrEmpty(m_InputField.text))
            return;

        var message = new ConversationMessageData();
        message.roleID = LocalPlayerDatabase.LoginInfo.roleID;
        message.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
        message.recording = VoiceRecordingData.Empty;
        message.text = m_InputField.text;
        message.timeStamp = UtcTimeStamp.LocalNow();

        // Attaches the current bubble box only while it still has time left; id 0 is the entry
        // RelayChatMessageItem falls back to when a lookup fails.
        var pInfo = LocalPlayerDatabase.GetMsgInfo(LocalPlayerDatabase.PlayerInfo.currentBubbleBox);
        if (pInfo != null&&pInfo.expiredTimeLeft>0)
        {
            message.bubbleId = pInfo.id;
        }
        else
        {
            message.bubbleId = 0;
        }
        onInputEnter.Invoke(message);

        // Cleared after the invoke, so handlers still see the text in message, and the cooldown
        // starts only after a real send.
        m_InputField.text = string.Empty;

        m_NextInputTime = Time.realtimeSinceStartup + m_EnterCooldown;
    }

    void OnRecordButtonDown()
    {
        // A false return from StartRecordingVoice marks the recording cancelled, so the release
        // cancels instead of finishing.
        m_RecordingCancelled = RelayChatUI.instance.StartRecordingVoice() == false;
    }

    void OnRecordButtonHold()
    {
		m_VolIndicator.volume = RelayChatUI.instance.microphoneInputLevel;
    }

    void OnRecordButtonUp()
    {
        if (m_RecordingCancelled)
        {
            m_RecordingCancelled = false;
            RelayChatUI.instance.CancelRecordingVoice();
        }
        else
        {
            // The callback receives the text and the recording; the cooldown below is set right
            // after this call whether or not the callback has run yet.
            RelayChatUI.instance.FinishRecordingVoice((text, recording) =>
            {
                var message = new ConversationMessageData();
                message.roleID = LocalPlayerDatabase.LoginInfo.roleID;
                message.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
                message.recording = recording;
                message.text = text;
                message.isIsAudio = true;
                message.timeStamp = UtcTimeStamp.LocalNow();
                onInputEnter.Invoke(message);
            });
            
			m_NextInputTime = Time.realtimeSinceStartup + m_RecordCooldown;
        }
    }

	void OnRecordButtonSwipeUp()
	{
		// Swiping up flags the pending recording, so the following pointer-up cancels it.
		m_RecordingCancelled = true;
	}

    /// <summary>
    /// A second recording path that drives the SoundRecoder directly; results arrive in
    /// RecordSuccess or RecordFailure.
    /// </summary>
    public void StartRecoring()
    {
        if (m_Recoder.OnCheckPrepareForRecord())
        {
            // Clears any earlier cancel so the new recording's result is used.
            m_CancelRecoring = false;
            m_Recoder.StartRecord(RecordSuccess, RecordFailure);
        }

    }

    public void StopRecoring()
    {
        if (m_Recoder.OnCheckPrepareForRecord())
        {
            m_Recoder.StopRecord();
        }
    }

    public void CancelRecoring()
    {
        // Does not stop the recorder; the result is dropped when RecordSuccess sees this flag.
        m_CancelRecoring = true;
    }

    private byte[] m_Data;
    private float m_TimeSec;
    private bool m_CancelRecoring;

    private void RecordSuccess(byte[] data, float timeSec)
    {
        if (m_CancelRecoring)
        {
            return;
        }

        // Clips shorter than one second are rejected with a tip and never uploaded.
        if (timeSec < 1f)
        {
            UILobby.Current.ShowTips(Localization.VoiceMessageIsTooShort);
            return;
        }

        m_Data = data;
        m_TimeSec = timeSec;
        // The clip is stored first because Upload, which is also public, reads it from these
        // fields.
        Upload();
    }

    private void RecordFailure()
    {
        m_Data = null;
    }

    public void Upload()
    {
        // There is nothing to send after a failure, which nulls m_Data, or before any clip has
        // arrived.
        if (m_Data == null || m_Data.Length == 0)
        {
            return;
        }
        UploadVoiceManager.Inst.UploadVoice(m_TimeSec, m_Data, GameMessages.AudioTypes.Chat, UploadSucces, UploadFailure);
    }




    private void UploadSucces(GameMessages.AudioUploadInfo info)
    {
        // Registers the uploaded clip and sends the chat message only in the success callback; a
        // failed registration shows an upload error.
        LocalPlayerDatabase.UploadVoiceInfo(info, GameMessages.AudioTypes.Chat, response =>
        {
            var message = new ConversationMessageData();
            message.roleID = LocalPlayerDatabase.LoginInfo.roleID;
            message.playerInfo = LocalPlayerDatabase.PlayerInfo.publicInfo;
			message.recording = VoiceRecordingData.Empty;
            // Packs the duration and download URL as Recoder#seconds#url; RelayChatMessageItem
            // splits on '#' and reads the second and third fields.
            message.text = "Recoder#" + info.timeSec + "#" + response.downloadUrl;
            message.timeStamp = UtcTimeStamp.LocalNow();
			message.isIsAudio = true;

            onInputEnter.Invoke(message);

        }, () =>
        {
            UILobby.Current.ShowTips(Localization.UploadError);
        }
        );
    }

    private void UploadFailure()
    {
        UILobby.Current.ShowTips(Localization.UploadError);
        // A failed upload also calls GoBack on the current lobby after the tip.
        UILobby.Current.GoBack();
    }


}
