/*
 * Drives an in-game push-to-talk panel where one player at a time holds a voice slot and
 * broadcasts a recorded clip to the match. The local player asks the server for the slot
 * (OnClickStartRecord, then RequestRecord). An allowed RpcWantVoiceChat shows the coin cost and
 * starts recording after a short delay. OnRecordStop compresses the clip with QuickLZ, sends it as
 * numbered fragments, and releases the slot after the clip's duration. Listeners rebuild the clip
 * in OnRpcVoiceData by sequence number, then decompress and play it unless the speaker is banned
 * locally. The speaker ID, the recording/playing flags and the ban list are shared state, and
 * UpdateRecordStateItem redraws the panel from them after each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameVoiceChatUI : GameNetBehaviour
{
    /// <summary>
    /// Largest payload of one outgoing fragment in bytes (40 × 1024 = 40960); a 100000-byte
    /// compressed clip goes out as 40960, 40960 and 18080 bytes.
    /// </summary>
    const int MAX_VOICE_FRAG_LEN = 40 * 1024;//40k

    public UIStateItem m_RecordStateItem;
    public Text m_CountDown;
    public GameObject m_CountDownGO;
    public GameObject m_PlayGO;
    public Text m_SpokesManName;
    public UIStateItem m_BanStateitem;
    public FollowStateItem m_FollowStatus;
    public InGameVolume m_Volume;
    public GameObject m_StartRecordGO;

    public GameObject m_CoinCost;
    public Transform m_CoinAnchor;

    public GameObject m_Trumpet_1;
    public GameObject m_Trumpet_2;

    public string m_NeedPermissionTip;

    /// <summary>
    /// Last fully reassembled compressed clip, set when an end fragment arrives.
    /// </summary>
    byte[] m_RecvDatas;
    /// <summary>
    /// Bytes of the clip currently being received; cleared on a seq 0 fragment, on a sequence
    /// mismatch and after the end fragment is consumed.
    /// </summary>
    List<byte> m_RecvBuff = new List<byte>(5000);
    /// <summary>
    /// Sequence number the next incoming fragment must carry to be appended.
    /// </summary>
    int m_RecvSeqNext;

    /// <summary>
    /// Role ID of the player holding the voice slot as last reported by RpcVoiceChatStatus; 0 means
    /// the slot is free.
    /// </summary>
    uint m_SpokesManID;
    bool m_RecordIng = false;
    bool m_PlayIng = false;

    /// <summary>
    /// ID compared with m_SpokesManID to tell the player's own voice from others'; replaced by 1 in
    /// witness mode.
    /// </summary>
    uint m_PlayerID;

    void Start()
    {
        m_PlayerID = InGameSceneMP.Inst.PlayerID;
        if (GameRuntimeMP.WitnessMode)
        {
            //fake witness is mainland player id.
            m_PlayerID = 1;
        }
        UpdateRecordStateItem();
        // Animation ticks every half second after a one-second delay, but TrumpetTimer only
        // changes the icons while m_PlayIng is set.
        InvokeRepeating("TrumpetTimer", 1, 0.5f);
    }

    /// <summary>
    /// Tick counter for the speaker icons, advanced only during playback.
    /// </summary>
    private int m_Count;
    /// <summary>
    /// Cycles three frames: both icons hidden, first shown, both shown; e.g. count 4 gives 4 % 3 =
    /// 1, so only m_Trumpet_1 is visible. Icons keep their last frame when playback ends.
    /// </summary>
    void TrumpetTimer()
    {
        if (m_PlayIng)
        {
            m_Count++;
            if (m_Count%3 == 0)
            {
                m_Trumpet_1.SetActive(false);
                m_Trumpet_2.SetActive(false);
            }
            if (m_Count%3 == 1)
            {
                m_Trumpet_1.SetActive(true);
                m_Trumpet_2.SetActive(false);
            }
            if (m_Count%3 == 2)
            {
                m_Trumpet_1.SetActive(true);
                m_Trumpet_2.SetActive(true);
            }
        }
    }

    void Update()
    {
        // Record button is visible only while voice chat is enabled in settings and nothing is
        // being recorded; witness mode hides it regardless.
        m_StartRecordGO.SetActive(GameSettings.Inst.VoiceChatStatus && !m_RecordIng);

        if (GameRuntimeMP.WitnessMode)
        {
            m_StartRecordGO.SetActive(false);
        }
        else
        {
            // Left Control is a keyboard shortcut for the record button and goes through the same
            // checks.
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                OnClickStartRecord();
                return;
            }
        }



    }
    /// <summary>
    /// Runs 0.3 s after OnRpcWantVoiceChat allows the request, and starts polling the recorder's
    /// level every 0.2 s for the meter until OnRecordStop cancels it.
    /// </summary>
    void StartRecord()
    {
        //record 
        m_RecordIng = true;
        UpdateRecordStateItem();

        GetComponent<SoundRecoder>().StartRecord(null, null);
        InvokeRepeating("UpdateVolume", 0.3f, 0.2f);
    }

    void UpdateVolume()
    {
        m_Volume.SetVolume(GetComponent<SoundRecoder>().Volume);
    }

    /// <summary>
    /// Bans the current speaker on this client only: adds the ID once and calls SetMute(true) on
    /// the recorder. Later clips from a banned ID are shown but not played, through IsBan in
    /// OnRpcVoiceData.
    /// </summary>
    public void OnClickBan()
    {
        if (!m_BanIDList.Contains(m_SpokesManID))
        {
            m_BanIDList.Add(m_SpokesManID);
        }
        UpdateRecordStateItem();

        GetComponent<SoundRecoder>().SetMute(true);
    }

    /// <summary>
    /// Role IDs whose clips are received but not played on this client.
    /// </summary>
    private List<uint> m_BanIDList = new List<uint>();
    bool IsBan(uint roleID)
    {
        return m_BanIDList.Contains(roleID);
    }

    /// <summary>
    /// Removing an ID that is not in the list leaves it unchanged.
    /// </summary>
    public void OnClickUnBan()
    {
        m_BanIDList.Remove(m_SpokesManID);

        GetComponent<SoundRecoder>().SetMute(false);

        UpdateRecordStateItem();
    }

    /// <summary>
    /// Checks run in order: game not over, a microphone exists, no other player holds the slot,
    /// voice chat enabled, enough gold, audio permission granted. The server is asked only when all
    /// pass; coins are charged later in OnRpcWantVoiceChat.
    /// </summary>
    public void OnClickStartRecord()
    {
        if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver)
            return;

        if (Microphone.devices.Length == 0)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("what the fuck...");
            }

            UILobby.Current.ShowTips(Localization.MicrophoneNotAvailble);
            return;
        }

        // The request goes ahead only when the slot is free (0) or already held by this player.
        if (m_SpokesManID != 0 && m_SpokesManID != m_PlayerID)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("not allow  m_SpokesManID" + m_SpokesManID + ", my:" + m_PlayerID);
            }
            return;
        }

        //check 语音是否关闭了
        if (!GameSettings.Inst.VoiceChatStatus)
        {
            Debugger.LogError("语音已关闭，怎么还能点？");
            return;
        }

        //check 金币有没有
        if (LocalPlayerDatabase.PlayerInfo.gold < LocalPlayerDatabase.Settings.voiceChatCostCoin)
        {
            UILobby.Current.ShowTips(string.Format(Localization.TipsNoEnoughMoney, Localization.Coin));
            return;
        }

        if (PermissionListener.Instance.AudioPermissionGranted)
        {
            RequestRecord();
        }
        else
            UILobby.Current.ShowTips(Localization.TipsAudioPermissionNeed);

    }

    /// <summary>
    /// Sends the recorder's record duration with the request; the server's answer arrives in
    /// OnRpcWantVoiceChat.
    /// </summary>
    private void RequestRecord()
    {
        var msg = new GameMessages.CmdWantVoiceChat();
        msg.durationSec = GetComponent<SoundRecoder>().GetRecordTimeSec();
        GameNetManager.Inst.Send(msg);
    }

    /// <summary>
    /// Scheduled by the simulated playback path in OnRpcVoiceData when voice is off; clears playing
    /// and runs the end-of-chat steps.
    /// </summary>
    void OnPlayStop()
    {
        m_PlayIng = false;
        UpdateRecordStateItem();

        SendEndVoiceChat();
    }

    /// <summary>
    /// Only the slot holder tells the server the slot is free, but every client restores the
    /// background music.
    /// </summary>
    void SendEndVoiceChat()
    {
        if (m_SpokesManID == m_PlayerID)
        {
            var msg0 = new GameMessages.CmdEndVoiceChat();
            GameNetManager.Inst.Send(msg0);
        }

        InGameUI.Inst.FadeBGM(false);
    }

    /// <summary>
    /// Rebuilds the panel from the flags. The record button is inactive while recording, while
    /// playing, or while anyone holds the slot. The countdown shows only while recording. The
    /// speaker panel with its ban toggle and name shows only while another player's clip is
    /// playing.
    /// </summary>
    void UpdateRecordStateItem()
    {
        m_RecordStateItem.State = (int)UIState.ACTIVE;

        if (m_RecordIng || m_PlayIng || m_SpokesManID != 0)
        {
            m_RecordStateItem.State = (int)UIState.IN_ACTIVE;
        }

        m_CountDownGO.gameObject.SetActive(m_RecordIng);

        m_PlayGO.gameObject.SetActive(false);

        if (m_PlayIng && m_SpokesManID != m_PlayerID)
        {
            m_PlayGO.gameObject.SetActive(true);
            // The ban toggle offers the opposite action: UN_BAN when the speaker is already
            // banned.
            if (m_BanIDList.Contains(m_SpokesManID))
            {
                m_BanStateitem.State = (int)UIStateBan.UN_BAN;
            }
            else
            {
                m_BanStateitem.State = (int)UIStateBan.BAN;
            }

            var npcNameInfo = InGameSceneMP.Inst.GetNameInfo(m_SpokesManID);
            // The name falls back to empty when the scene has no name info for the ID.
            m_SpokesManName.text = npcNameInfo != null ? npcNameInfo.name : String.Empty;
            m_FollowStatus.SetFollowInfo(m_SpokesManID,
                npcNameInfo != null ? npcNameInfo.name : String.Empty, false);
        }
    }

    /// <summary>
    /// Clears the recording flag so the button becomes usable again, and shows the configured
    /// permission tip.
    /// </summary>
    public void OnRecordCancel()
    {
        m_RecordIng = false;
        UpdateRecordStateItem();
        UILobby.Current.ShowTips(m_NeedPermissionTip);
    }

    /// <summary>
    /// Server broadcast of the slot holder. An ID of 0 releases the slot and also resets both
    /// flags, so the record button re-enables.
    /// </summary>
    public override void OnRpcVoiceChatStatus(GameMessages.RpcVoiceChatStatus msg)
    {
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log("OnRpcVoiceChatStatus role:" + msg.roldID);
        }

        m_SpokesManID = msg.roldID;
        if (m_SpokesManID == 0)
        {
            m_PlayIng = false;
            m_RecordIng = false;
        }
        UpdateRecordStateItem();
    }

    /// <summary>
    /// Stops volume polling and takes the recorded bytes. An empty clip sends nothing. Otherwise
    /// the bytes are compressed with QuickLZ level 3 and sent as fragments with seq counting from 0
    /// and end set on the last one. SendEndVoiceChat is then scheduled after the clip's duration.
    /// </summary>
    public void OnRecordStop()
    {
        m_RecordIng = false;
        UpdateRecordStateItem();

        CancelInvoke("UpdateVolume");

        byte[] bs = GetComponent<SoundRecoder>().GetClipData();
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log("bs len:" + bs.Length);
        }

        if (bs.Length == 0)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("voice record is empty!");
            }
            return;
        }

        {
            var data = QuickLZ.compress(bs, 3);
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("bs len:" + bs.Length + ",bs_compressed len:" + data.Length);
            }
            int totalSend = 0;
            int seqNext = 0;
            for (int i = 0; i < data.Length; i += MAX_VOICE_FRAG_LEN)
            {
                var start = i;
                // end is inclusive and clamped to the last byte; e.g. i = 40960 with 50000 bytes
                // total gives end = 49999 and a 9040-byte fragment.
                var end = i + MAX_VOICE_FRAG_LEN - 1;
                if (end >= data.Length)
                {
                    end = data.Length - 1;
                }

                GameMessages.CmdVoiceChat frag = new GameMessages.CmdVoiceChat();
                frag.id = InGameSceneMP.Inst.PlayerID;
                frag.data = new byte[end - start + 1];
                frag.seq = seqNext++;
                frag.end = false;

                // Only the fragment reaching the last byte is flagged end, which is what makes
                // receivers decompress and play.
                if (end == data.Length - 1)
                {
                    frag.end = true;
                }

                for (int j = start; j <= end; j++)
                {
                    frag.data[j - start] = data[j];
                }

                if (frag.data.Length == 0)
                {
                    Debugger.LogError("SendRecord zeor lengh");
                }

                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("SendRecord " + frag.data.Length);
                }
                totalSend += frag.data.Length;

                GameNetManager.Inst.Send(frag);
            }

            // Consistency check: the fragment sizes must add up to the compressed length.
            if (totalSend != data.Length)
            {
                Debugger.LogError("SendCount != bs_compressed.Length");
            }

            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("send totol len:" + data.Length + ", duration:" +
                             GetComponent<SoundRecoder>().GetRecordTimeSec() + ", sample rate:" +
                             GetComponent<SoundRecoder>().SampleRate);
            }
        }


        // Confirms locally that the clip was sent; releasing the slot is delayed by the clip's
        // duration so listeners can finish hearing it.
        UILobby.Current.ShowTips(Localization.VoiceSend);

        //倒计时结束，给服务器发结束信号
        this.Invoke("SendEndVoiceChat", GetComponent<SoundRecoder>().GetRecordTimeSec());
    }


    /// <summary>
    /// Accepts only the current speaker's data and ignores the player's own. With voice disabled,
    /// only an empty end fragment is used, to fake playback. Otherwise fragments are appended in
    /// order and, on end, decompressed and played.
    /// </summary>
    public override void OnRpcVoiceData(GameMessages.RpcVoiceData msg)
    {
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log(string.Format("id:{0} seq:{1} end:{2}, byte_len:{3}", msg.id, msg.seq, msg.end, msg.data.Length));
        }

        if (msg.id != m_SpokesManID)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log(String.Format("msg.id {0} != m_SpokesManID {1}, ignore", msg.id, m_SpokesManID));
            }
            return;
        }

        if (m_SpokesManID == m_PlayerID)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log(String.Format("m_SpokesManID is self, ignore Voice Data"));
            }

            return;
        }

        if (!GameSettings.Inst.VoiceChatStatus)
        {
            if (msg.data.Length != 0)
            {
                Debugger.LogError(string.Format("although have disable voice chat, but still reiv voice data. data len:{0}, seq:{1}", msg.data.Length, msg.seq));
                return;
            }

            // With voice off, an empty end fragment shows the speaker panel for the recorder's
            // record time without any audio, then OnPlayStop clears it.
            if (msg.data.Length == 0 && msg.end)
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("although have disable voice chat, simulate play record");
                }
                m_PlayIng = true;
                UpdateRecordStateItem();
                this.Invoke("OnPlayStop", GetComponent<SoundRecoder>().GetRecordTimeSec());
            }

            return;
        }

        if (GameSettings.Inst.VoiceChatStatus && msg.data.Length == 0)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("use voice chat, bug receive zero msg data. end:" + msg.end);
            }
            return;
        }

        // seq 0 starts a new clip and discards leftovers from any unfinished one.
        if (msg.seq == 0)
        {
            m_RecvSeqNext = 0;
            m_RecvBuff.Clear();
        }

        // A gap or repeat drops everything received; e.g. expecting 2 but getting 3 clears the
        // buffer, and later fragments of that clip keep mismatching until a new seq 0 arrives.
        if (m_RecvSeqNext != msg.seq)
        {
            Debugger.LogError(string.Format("m_RecvSeqNext {0} != msg.seq {1}", m_RecvSeqNext, msg.seq));
            m_RecvSeqNext = 0;
            m_RecvBuff.Clear();
            return;
        }

        for (int i = 0; i < msg.data.Length; i++)
        {
            m_RecvBuff.Add(msg.data[i]);
        }

        m_RecvSeqNext = msg.seq + 1;

        if (!msg.end)
            return;

        // The bytes are copied out before clearing so the buffer is ready for the next clip.
        m_RecvDatas = m_RecvBuff.ToArray();
        m_RecvBuff.Clear();

        {
            byte[] bs = QuickLZ.decompress(m_RecvDatas);
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log(" OnRpcVoiceChat recv total len" + m_RecvDatas.Length);
                Debugger.Log(" OnRpcVoiceChat total len(decompressed)" + bs.Length);
            }

            // Playing is marked even for a banned speaker so the panel and its unban button still
            // show; only the audio and the BGM fade are skipped.
            m_PlayIng = true;
            UpdateRecordStateItem();

            if (!IsBan(m_SpokesManID))
            {
                InGameUI.Inst.FadeBGM(true);
                GetComponent<SoundRecoder>().PlayRecord(bs);
            }
        }
    }

    /// <summary>
    /// Server answer to RequestRecord. When allowed, it spawns the coin-cost effect, reports the
    /// spend via LocalPlayerDatabase.SendVoiceChat, fades BGM at once and starts recording 0.3 s
    /// later. m_RecordIng is set immediately, so a second answer during the delay hits the
    /// duplicate check.
    /// </summary>
    public override void OnRpcWantVoiceChat(GameMessages.RpcWantVoiceChat msg)
    {
        if (!msg.isAllow)
        {
            UILobby.Current.ShowTips("not allow");
            return;
        }

        if (m_PlayIng || m_RecordIng)
        {
            UILobby.Current.ShowTips("duplicated click record button");
            return;
        }

        var coinGO = Instantiate(m_CoinCost);
        coinGO.transform.SetParent(m_CoinAnchor, false);
        coinGO.GetComponentInChildren<Text>().text = "-" + LocalPlayerDatabase.Settings.voiceChatCostCoin.ToString();


        LocalPlayerDatabase.SendVoiceChat();


        InGameUI.Inst.FadeBGM(true, 0);
        this.Invoke("StartRecord", 0.3f); //给吹哨动画时间
        m_RecordIng = true;

    }

    /// <summary>
    /// Fills the localized speaking label with the recorder's remaining seconds.
    /// </summary>
    public void OnCountDown()
    {
        int time = GetComponent<SoundRecoder>().GetRemainTime();
        m_CountDown.text = string.Format(Localization.YouAreSpeaking, time);
    }

    /// <summary>
    /// Values written into m_RecordStateItem.State.
    /// </summary>
    public enum UIState
    {
        ACTIVE = 0,
        IN_ACTIVE = 1,
    }

    /// <summary>
    /// Values written into m_BanStateitem.State; each names the action the button offers.
    /// </summary>
    public enum UIStateBan
    {
        BAN = 0,
        UN_BAN = 1,
    }
}
