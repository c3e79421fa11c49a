/*
 * Runs a voice-message panel where clips go through an IGameVoiceMessageService and only a file ID
 * and duration cross the game network. A record click checks microphone, permission and gold, then
 * asks the server. An allowed RpcWantVoiceChat charges coins, fades BGM and starts a coroutine
 * that records for m_MessageLength seconds with a countdown. The clip is then uploaded and
 * announced in two CmdVoiceChat messages, and the slot is released after the clip's length.
 * Listeners decode the payload and either download and play it, or run a timed dummy playback for
 * muted players or opponents in team mode. m_SpeakingPlayerRoleID, the muted list and
 * m_DummyPlayback drive the buttons and the playback pane.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using GameVoice;

public sealed class InGameVoiceMessageUI : GameNetBehaviour
{
    [SerializeField]
    Transform m_RecordPane = null;

    [SerializeField]
    Button m_RecordButton = null;

    [SerializeField]
    Button m_MutePlayerButton = null;

    [SerializeField]
    Image m_VolumeBar = null;

    [SerializeField]
    Transform m_CoinsParent = null;

    [SerializeField]
    Animator m_CostFX = null;

    /// <summary>
    /// Recording length in seconds, sent as durationSec and counted down by WaitAndFinishRecording.
    /// </summary>
    [SerializeField]
    [Range(1f, 10f)]
    int m_MessageLength = 3;

    [SerializeField]
    Text m_CountdownLabel = null;

    /// <summary>
    /// The microphone level must exceed this before the meter shows anything.
    /// </summary>
    [SerializeField]
    [Range(0, 500)]
    int m_VolumeBarThreshold = 100;

    [SerializeField]
    Transform m_PlaybackPane = null;

    [SerializeField]
    Text m_PlayerNameLabel = null;

    [SerializeField]
    FollowStateItem m_FollowItem = null;

    [SerializeField]
    Animation m_Speaker = null;

    /// <summary>
    /// Write-only switch: sets the button's state item to 1 or 0 and its interactable flag
    /// together.
    /// </summary>
    bool recordButtonEnable { set { UIStateItem item = m_RecordButton.GetComponent<UIStateItem>(); item.State = value ? 1 : 0; m_RecordButton.interactable = value; } }
    /// <summary>
    /// While dummy playback runs the button stays clickable even when the speaker is muted, so a
    /// muted speaker can be unmuted.
    /// </summary>
    bool muteButtonEnable { set { UIStateItem item = m_MutePlayerButton.GetComponent<UIStateItem>(); item.State = value ? 1 : 0; m_MutePlayerButton.interactable = value || m_DummyPlayback; } }
    /// <summary>
    /// Converts a raw level into a count of lit bars, dividing by 100 above 100 and by 10 above 10,
    /// then clamping to childCount - 1. E.g. 350 gives 3 and 45 gives 4; children below the count
    /// are lit, and the whole bar hides at 0.
    /// </summary>
    int volumeIndicatorLevel
    {
        set
        {
            int recordedVolume = 0;
            if (value > 100)
            {
                recordedVolume = Mathf.Clamp(value / 100, 0, m_VolumeBar.transform.childCount - 1);
            }
            else if (value > 10)
            {
                recordedVolume = Mathf.Clamp(value / 10, 0, m_VolumeBar.transform.childCount - 1);
            }
            else
            {
                recordedVolume = Mathf.Clamp(value, 0, m_VolumeBar.transform.childCount - 1);
            }

            for (int child = 0; child < m_VolumeBar.transform.childCount; ++child)
            {
                m_VolumeBar.transform.GetChild(child).gameObject.SetActive(child < recordedVolume);
            }

            m_VolumeBar.gameObject.SetActive(recordedVolume > 0);
        }
    }

    /// <summary>
    /// The service is the shared GameVoiceService instance cast to the message interface; it is
    /// null if the cast fails, which every handler checks.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_MutedPlayersRoleID = new List<uint>();

        m_VoiceMessageService = GameVoiceService.instance as IGameVoiceMessageService;
    }

    void OnEnable()
    {
        m_RecordButton.onClick.AddListener(OnRecordButtonClicked);
        m_MutePlayerButton.onClick.AddListener(OnMutePlayerButtonClicked);
    }

    /// <summary>
    /// Disabling the panel mid-recording cancels the recording, which also releases the slot on the
    /// server.
    /// </summary>
    void OnDisable()
    {
        m_RecordButton.onClick.RemoveListener(OnRecordButtonClicked);
        m_MutePlayerButton.onClick.RemoveListener(OnMutePlayerButtonClicked);

        if (m_VoiceMessageService != null && m_VoiceMessageService.isRecording)
        {
            CancelRecording();
        }
    }

    /// <summary>
    /// The role ID is set only for a logged-in player; otherwise it stays 0, which IsPlayerSpeaking
    /// and IsOtherSpeaking treat as nobody.
    /// </summary>
    void Start ()
    {
        if (LocalPlayerDatabase.IsLogined)
        {
            if (GameRuntimeMP.WitnessMode)
            {
                m_PlayerRoleID = 1; // Fake witness is mainland player id.
            }
            else
            {
                m_PlayerRoleID = LocalPlayerDatabase.LoginInfo.roleID;
            }
        }
	}

	/// <summary>
	/// The record pane shows only with an initialized service, outside witness mode, while the game
	/// is running. The button is enabled only when nobody holds the slot and the service is neither
	/// recording nor playing.
	/// </summary>
	void Update ()
    {
        if (m_RecordPane)
        {
            m_RecordPane.gameObject.SetActive(m_VoiceMessageService != null
                                              &&
                                              m_VoiceMessageService.initialized
                                              &&
                                              !GameRuntimeMP.WitnessMode
                                              &&
                                              InGameSceneMP.Inst != null
                                              &&
                                              !InGameSceneMP.Inst.IsGameOver);   

            if (m_RecordButton && m_RecordButton.gameObject.activeSelf)
            {
                recordButtonEnable = (m_VoiceMessageService != null
                                      &&
                                      !IsOtherSpeaking
                                      &&
                                      !IsPlayerSpeaking
                                      &&
                                      !m_VoiceMessageService.isRecording
                                      &&
                                      !m_VoiceMessageService.isPlaying);
            }
        }

        if (m_VoiceMessageService != null && m_VoiceMessageService.initialized)
        {
            // The meter follows the microphone only while the countdown label is visible, which is
            // during recording.
            if (m_CountdownLabel.gameObject.activeSelf && m_VoiceMessageService.microphoneInputLevel > m_VolumeBarThreshold)
            {
                volumeIndicatorLevel = m_VoiceMessageService.microphoneInputLevel;                
            }
            else
            {
                volumeIndicatorLevel = 0;
            }
        }
	}

    /// <summary>
    /// The pane is visible while the service plays another player's clip or a dummy playback runs.
    /// The mute toggle and the speaker's name are refreshed each time.
    /// </summary>
    void UpdatePlaybackPane()
    {
        m_PlaybackPane.gameObject.SetActive((m_VoiceMessageService.isPlaying && IsOtherSpeaking) || m_DummyPlayback);
        muteButtonEnable = !m_MutedPlayersRoleID.Contains(m_SpeakingPlayerRoleID);
        var npcNameInfo = InGameSceneMP.Inst.GetNameInfo(m_SpeakingPlayerRoleID);
        m_PlayerNameLabel.text = npcNameInfo != null ? npcNameInfo.name : string.Empty;
        m_FollowItem.SetFollowInfo(m_SpeakingPlayerRoleID, (npcNameInfo != null ? npcNameInfo.name : string.Empty), false);
    }

    /// <summary>
    /// Checks run in order: microphone present, audio permission, enough gold. Then the configured
    /// length is sent; coins are charged only after the server allows it.
    /// </summary>
    void OnRecordButtonClicked()
    {
        if (Microphone.devices.Length == 0)
        {
            Debugger.LogWarning("Microphone not available");
            UILobby.Current.ShowTips(Localization.MicrophoneNotAvailble);
            return;
        }
        
        if (PermissionListener.Instance.AudioPermissionGranted == false)
        {
            Debugger.LogWarning("Audio not user authorized");
            UILobby.Current.ShowTips(Localization.TipsAudioPermissionNeed);
            return;
        }
        
        if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.voiceChatCostCoin)
        {
            Debug.LogFormat("{0} has not enough coins", m_PlayerRoleID);
            UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
            return;
        }
        
        var msg = new GameMessages.CmdWantVoiceChat();
        msg.durationSec = m_MessageLength;
        GameNetManager.Inst.Send(msg);
    }

    /// <summary>
    /// Toggles mute for whoever currently holds the slot, then refreshes the pane.
    /// </summary>
    void OnMutePlayerButtonClicked()
    {
        if (!IsMuted(m_SpeakingPlayerRoleID))
        {
            Mute(m_SpeakingPlayerRoleID);
        }
        else
        {
            UnMute(m_SpeakingPlayerRoleID);
        }

        UpdatePlaybackPane();
    }

    /// <summary>
    /// Only non-end messages carry the payload; the end marker is ignored. The sender must hold the
    /// slot and the payload must decode to a file ID before it is routed to real or dummy playback.
    /// </summary>
    public override void OnRpcVoiceData(GameMessages.RpcVoiceData response)
    {
        if (!enabled)
            return;
        
        if (m_VoiceMessageService == null || !m_VoiceMessageService.initialized)
        {
            return;
        }

        if (!response.end)
        {
            if (response.id != m_SpeakingPlayerRoleID)
            {
                Debug.LogErrorFormat("{0}'s voice message has been ignored because {1} is speaking", response.id, m_SpeakingPlayerRoleID);
                return;
            }

            if (response.data.Length == 0)
            {
                Debug.LogErrorFormat("Received empty voice message from {0}", response.id);
                return;
            }

            string fileID;
            float length;
            DecodeVoiceMessageData(response.data, out fileID, out length);

            if (string.IsNullOrEmpty(fileID))
            {
                Debugger.LogError("Invalid voice message data");
                return;
            }

            // In team mode, clips from a player with a different teamOrderID are not downloaded;
            // the pane shows a dummy playback of the announced length instead.
            if (GameRuntimeMP.PlayMode == GameMessages.GamePlayMode.TEAM && InGameSceneMP.Inst != null)
            {
                GameMessages.NameInfo npcNameInfo = InGameSceneMP.Inst.GetNameInfo(response.id);
                if (npcNameInfo != null && npcNameInfo.teamOrderID != InGameSceneMP.Inst.PlayerNameInfo.teamOrderID)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogFormat("Voice message from other team player {0} will not be played", response.id);
                    }

                    StartPlayingDummyRecord(response.id, length);
                    return;
                }
            }

            if (IsMuted(response.id))
            {
                StartPlayingDummyRecord(response.id, length);
                return;
            }
            
            // Downloads into the service's default download file and plays it once the download
            // callback fires.
            m_VoiceMessageService.StartDownloadingRecord(fileID, m_VoiceMessageService.defaultDownloadFile, (string filePath) =>
            {
                StartPlayingRecord(response.id, filePath);
            });
        }
    }

    /// <summary>
    /// Denied requests only show a tip. Allowed ones show the cost effect, report the spend, fade
    /// BGM at once and start recording.
    /// </summary>
    public override void OnRpcWantVoiceChat(GameMessages.RpcWantVoiceChat response)
    {
        if (!enabled)
            return;

        if (m_VoiceMessageService == null || !m_VoiceMessageService.initialized)
        {
            return;
        }

        if (response.isAllow == false)
        {
            UILobby.Current.ShowTips(Localization.VoiceNotAllow);
            return;
        }

        var coinGO = Instantiate(m_CostFX);
        coinGO.transform.SetParent(m_CoinsParent, false);
        coinGO.GetComponentInChildren<Text>().text = "-" + LocalPlayerDatabase.Settings.voiceChatCostCoin.ToString();
        
        LocalPlayerDatabase.SendVoiceChat();
        InGameUI.Inst.FadeBGM(true, 0);
        StartRecording();
    }

    /// <summary>
    /// Stores the slot holder (0 when released) and refreshes the pane.
    /// </summary>
    public override void OnRpcVoiceChatStatus(GameMessages.RpcVoiceChatStatus response)
    {
        if (!enabled)
            return;

        if (m_VoiceMessageService == null || !m_VoiceMessageService.initialized)
        {
            return;
        }

        m_SpeakingPlayerRoleID = response.roldID;
        UpdatePlaybackPane();
    }

    /// <summary>
    /// Both properties are false when the slot is free (0).
    /// </summary>
    public bool IsPlayerSpeaking { get { return m_SpeakingPlayerRoleID != 0 && m_SpeakingPlayerRoleID == m_PlayerRoleID; } }
    public bool IsOtherSpeaking { get { return m_SpeakingPlayerRoleID != 0 && m_SpeakingPlayerRoleID != m_PlayerRoleID; } }
    uint m_SpeakingPlayerRoleID;
    uint m_PlayerRoleID;

    public bool IsMuted(uint roleID)
    {
        return m_MutedPlayersRoleID.Contains(roleID);
    }

    /// <summary>
    /// Adds the current speaker to the muted list once and stops any playback in progress, which
    /// also restores BGM.
    /// </summary>
    public void Mute(uint roleID)
    {
        if (!IsMuted(m_SpeakingPlayerRoleID))
        {
            m_MutedPlayersRoleID.Add(m_SpeakingPlayerRoleID);
            StopPlayingRecord();
        }
    }

    public void UnMute(uint roleID)
    {
        if (IsMuted(m_SpeakingPlayerRoleID))
        {
            m_MutedPlayersRoleID.Remove(m_SpeakingPlayerRoleID);
        }
    }
    /// <summary>
    /// Role IDs muted on this client; created in Awake.
    /// </summary>
    List<uint> m_MutedPlayersRoleID;

    /// <summary>
    /// Keeps the coroutine handle so CancelRecording can stop it.
    /// </summary>
    public void StartRecording()
    {
        if (!enabled)
            return;
        m_RecordingCoroutine = StartCoroutine(WaitAndFinishRecording(m_MessageLength));
    }

    /// <summary>
    /// If the service refuses to start, the slot is cleared locally and released on the server.
    /// Otherwise the label counts down once per second, e.g. 3, 2, 1 for three seconds, before
    /// finishing.
    /// </summary>
    IEnumerator WaitAndFinishRecording(float seconds)
    {
        if (m_VoiceMessageService.StartRecording(m_VoiceMessageService.defaultRecordFile))
        {
            m_CountdownLabel.gameObject.SetActive(true);
            for (int secondsElapsed = 0; secondsElapsed < seconds; ++secondsElapsed)
            {
                m_CountdownLabel.text = string.Format(Localization.YouAreSpeaking, seconds - secondsElapsed);
                yield return Yielders.GetWaitForSeconds(1f);
            }

            m_CountdownLabel.gameObject.SetActive(false);

            FinishRecording();
        }
        else
        {
            m_SpeakingPlayerRoleID = 0;
            var msg = new GameMessages.CmdEndVoiceChat();
            GameNetManager.Inst.Send(msg);
        }

        m_RecordingCoroutine = null;
    }

    public void FinishRecording()
    {
        if (!enabled)
            return;

        m_VoiceMessageService.FinishRecording(OnRecordingFinished);
    }

    /// <summary>
    /// Converts milliseconds to seconds (2500 becomes 2.5f) and uploads the default record file.
    /// After the upload it sends the payload as seq 0 and a one-byte seq 1 end marker, reusing one
    /// message object, then ends the chat after the clip's length.
    /// </summary>
    void OnRecordingFinished(uint lengthInMilliseconds)
    {
        float length = lengthInMilliseconds / 1000f;

        m_VoiceMessageService.StartUploadingRecord(m_VoiceMessageService.defaultRecordFile, (string fileID, string filePath) =>
        {
            var msg = new GameMessages.CmdVoiceChat();
            msg.id = m_PlayerRoleID;
            msg.end = false;
            msg.data = EncodeVoiceMessageData(length, fileID);
            msg.seq = 0;
            
            GameNetManager.Inst.Send(msg);

            msg.id = m_PlayerRoleID;
            msg.end = true;
            msg.data = new byte[1];
            msg.seq = 1;
            
            GameNetManager.Inst.Send(msg);

            UILobby.Current.ShowTips(Localization.VoiceSend);
            Debug.LogFormat("Voice message from {0} has been sent", m_PlayerRoleID);

            StartCoroutine(WaitAndEndVoice(length));
        });
    }

    /// <summary>
    /// Layout is a 4-byte float length in BitConverter's platform byte order, followed by the file
    /// ID in Encoding.Default bytes; DecodeVoiceMessageData reverses it.
    /// </summary>
    byte[] EncodeVoiceMessageData(float length, string fileID)
    {
        byte[] lengthData = System.BitConverter.GetBytes(length);
        byte[] fileIDData = Encoding.Default.GetBytes(fileID);
        byte[] buffer = new byte[lengthData.Length + fileIDData.Length];
        lengthData.CopyTo(buffer, 0);
        fileIDData.CopyTo(buffer, lengthData.Length);
        return buffer;
    }

    /// <summary>
    /// Requires at least 4 bytes: the first 4 are the float length and the rest is the file ID,
    /// e.g. 14 bytes give a 10-byte ID.
    /// </summary>
    void DecodeVoiceMessageData(byte[] data, out string fileID, out float length)
    {
        byte[] lengthData = new byte[4];
        byte[] fileIDData = new byte[data.Length - lengthData.Length];
        System.Array.Copy(data, 0, lengthData, 0, lengthData.Length);
        System.Array.Copy(data, lengthData.Length, fileIDData, 0, fileIDData.Length);    
        length = System.BitConverter.ToSingle(lengthData, 0);
        fileID = Encoding.Default.GetString(fileIDData);
    }

    /// <summary>
    /// Waits for the clip's length so listeners can hear it before the slot is released and BGM
    /// restored.
    /// </summary>
    IEnumerator WaitAndEndVoice(float seconds)
    {
        yield return Yielders.GetWaitForSeconds(seconds);

        var msg = new GameMessages.CmdEndVoiceChat();
        GameNetManager.Inst.Send(msg);

        InGameUI.Inst.FadeBGM(false);
    }

    /// <summary>
    /// Finishes the service recording with no callback, so no upload is triggered. It then stops
    /// the countdown coroutine, hides the label and releases the slot on the server.
    /// </summary>
    public void CancelRecording()
    {
        m_VoiceMessageService.FinishRecording(null);

        if (m_RecordingCoroutine != null)
        {
            StopCoroutine(m_RecordingCoroutine);
            m_RecordingCoroutine = null;
        }

        m_CountdownLabel.gameObject.SetActive(false);

        var msg = new GameMessages.CmdEndVoiceChat();
        GameNetManager.Inst.Send(msg);
    }

    /// <summary>
    /// Shows the pane and fades BGM for the given length without audio; FinishPlayingDummyRecord
    /// clears the flag afterwards.
    /// </summary>
    public void StartPlayingDummyRecord(uint otherRoleID, float length)
    {
        if (!enabled)
            return;

        InGameUI.Inst.FadeBGM(true, 0);
        m_DummyPlayback = true;
        Invoke("FinishPlayingDummyRecord", length);
        UpdatePlaybackPane();
    }

    /// <summary>
    /// FinishPlayingRecord runs when the service reports that playback has completed.
    /// </summary>
    public void StartPlayingRecord(uint otherRoleID, string filePath)
    {
        if (!enabled)
            return;

        InGameUI.Inst.FadeBGM(true, 0);

        m_VoiceMessageService.StartPlayingRecord(filePath, () =>
        {
            Debug.LogFormat("Voice message from {0} has been played", otherRoleID);
            FinishPlayingRecord();
        });

        UpdatePlaybackPane();
    }

    void FinishPlayingRecord()
    {   
        InGameUI.Inst.FadeBGM(false);

        UpdatePlaybackPane();
    }

    void FinishPlayingDummyRecord()
    {
        m_DummyPlayback = false;
        FinishPlayingRecord();
    }

    /// <summary>
    /// Stops the service only if it is playing, but always restores BGM and refreshes the pane.
    /// </summary>
    public void StopPlayingRecord()
    {
        if (m_VoiceMessageService.isPlaying)
        {
            m_VoiceMessageService.StopPlayingRecord();
        }
        FinishPlayingRecord();
    }

    /// <summary>
    /// Set while a fake playback runs; keeps the pane visible and the mute button clickable.
    /// </summary>
    bool m_DummyPlayback = false;
    Coroutine m_RecordingCoroutine;
    IGameVoiceMessageService m_VoiceMessageService;
}
