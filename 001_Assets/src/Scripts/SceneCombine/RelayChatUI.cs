/*
 * Drives the lobby chat popup. One instance tracks which of the channel, peer and union tabs is
 * current, and lights a tab's unread dot when a message arrives for another tab. It also fronts
 * the game voice service for recording, uploading, translating and playing voice messages. Awake
 * enforces a single instance and builds the bubble and emoji lists once. Start looks up services,
 * refreshes chat data and subscribes to the message and data events that OnDestroy later removes.
 * Voice calls share m_Recording, m_PlaySuccess and m_TranslateSuccess, so each holds only the
 * latest recording or callback; background music is muted while recording or playing.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using GameMessages;

public sealed class RelayChatUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself in Awake, so instance
    /// returns the first one.
    /// </summary>
    private static RelayChatUI m_Instance = null;

    [SerializeField]
    private ConversationType m_Type;

    [SerializeField]
    private Button m_RetractButton;

    [SerializeField]
    private CanvasGroup m_ChannelUI;
    [SerializeField]
    private Image m_ChannelTabDot;

    [SerializeField]
    private CanvasGroup m_PeerUI;
    [SerializeField]
    private Image m_PeerTabDot;

    [SerializeField]
    private CanvasGroup m_UnionUI;
    [SerializeField]
    private Image m_UnionTabDot;

    [SerializeField]
    private Sprite m_SelectedSprite;

    [SerializeField]
    private Sprite m_NormalSprite;

    [SerializeField]
    private RectTransform m_BubbleContent;

    [SerializeField]
    private BubbleItem m_BubbleItem;

    [SerializeField]
    private GameObject m_BubblePanel;

    [SerializeField]
    private ChannelItem m_ChannelItem;

    [SerializeField]
    private GameObject m_ChannelPanel;

    [SerializeField]
    private RectTransform m_ChannelContent;
      
    [SerializeField]
    private EmojiItem m_EmojiItem;

    [SerializeField]
    private GameObject m_EmojiPanel;

    [SerializeField]
    private RectTransform m_EmojiContent;    

    [SerializeField]
    private GameObject m_UnionButton;

    [SerializeField]
    private Image m_NewBubbleBoxDot;

    public UITabPage m_TabPage;
	
	/// <summary>
	/// Channel rows, kept in step with the server list by ResizeChancelItems.
	/// </summary>
	private List<ChannelItem> m_Items = new List<ChannelItem>();
    private List<BubbleItem> m_BubbleItems = new List<BubbleItem>();
    private BGMCtrl m_BGM;    
    /// <summary>
    /// The recording currently being made. Its path is set when recording starts, its length when
    /// recording finishes, and its id when an upload completes.
    /// </summary>
    private VoiceRecordingData m_Recording;
    /// <summary>
    /// Completion callback of the latest playback request; a new request first calls the old one if
    /// playback is still running.
    /// </summary>
    private UnityAction m_PlaySuccess;
    private UnityAction<string, string> m_TranslateSuccess;
    private GameVoice.IGameVoiceMessageService m_VoiceMessageService;

    public static RelayChatUI instance
    {
        get
        {
            return m_Instance;
        }
    }

    private void Awake()
    {
        if (m_Instance != null)
        {
            // A second copy removes itself before touching any shared state.
            Destroy(gameObject);
            return;
        }       

        m_Instance = this;
        
        // Panels start hidden, and the item templates are hidden so that only their clones show.
        m_BubblePanel.SetActive(false);
        m_BubbleItem.gameObject.SetActive(false);
        m_ChannelPanel.SetActive(false);
        m_ChannelItem.gameObject.SetActive(false);
        m_EmojiPanel.SetActive(false);
        m_EmojiItem.gameObject.SetActive(false);
        m_UnionButton.SetActive(false);


        InitBubblePanel();
        InitEmojiPanel();

    }

    private void Start()
    {
        // The cast yields null if the service does not implement the message interface; each voice
        // method checks for that and stops.
        m_VoiceMessageService = GameVoice.GameVoiceService.instance as GameVoice.IGameVoiceMessageService;
        m_BGM = UILobby.Current.GetComponent<BGMCtrl>();               

        LocalPlayerDatabase.RefreshRelationCount(null);
        LocalPlayerDatabase.RefreshFollowList(null);
        LocalPlayerDatabase.RefreshChatChannel();
        
        GameIRCPeerManager.onPrivateMessagesRecieve.AddListener(OnPrivateMessageReceived);
        GameIRCChannelManager.onPublicMessageRecieve.AddListener(OnPublicMessageReceived);
        GameIRCUnionManager.onUnionMessageRecieve.AddListener(OnUnionMessageReceived);
        LocalPlayerDatabase.OnRefreshChatChannelChanged += UpdateChangeChancelPanel;
        LocalPlayerDatabase.OnPlayerUnionInfoChanged += UpdateUnionButtonState;
        ModuleStatusTip.OnModuleStatusRefreshed += UpdateRedPoint;
    }
    
    private void OnDestroy()
    {
        ModuleStatusTip.OnModuleStatusRefreshed -= UpdateRedPoint;
        GameIRCPeerManager.onPrivateMessagesRecieve.RemoveListener(OnPrivateMessageReceived);
        GameIRCChannelManager.onPublicMessageRecieve.RemoveListener(OnPublicMessageReceived);
        GameIRCUnionManager.onUnionMessageRecieve.RemoveListener(OnUnionMessageReceived);
        LocalPlayerDatabase.OnRefreshChatChannelChanged -= UpdateChangeChancelPanel;
        LocalPlayerDatabase.OnPlayerUnionInfoChanged -= UpdateUnionButtonState;
    }

    private void OnEnable()
    {
        m_RetractButton.onClick.AddListener(OnRetractButtonClicked);

        // Re-applies the tab whose UI is active when the popup is shown again, restoring m_Type
        // and clearing that tab's dot.
        if (m_ChannelUI.gameObject.activeSelf == true)
        {
            OnChannelTabButtonClicked();
        }
        else if (m_PeerUI.gameObject.activeSelf == true)
        {
            OnPeerTabButtonClicked();
        }
        else if (m_UnionUI.gameObject.activeSelf == true)
        {
            OnUnionTabButtonClicked();
        }

        UpdateUnionButtonState();
        UpdateRedPoint();
    }

    private void OnDisable()
    {
        m_RetractButton.onClick.RemoveListener(OnRetractButtonClicked);

        // Closing the popup also closes the bubble and channel pickers; the emoji panel keeps its
        // state.
        m_BubblePanel.SetActive(false);
        m_ChannelPanel.SetActive(false);
        
    }

    private void OnRetractButtonClicked()
    {
        // Peer and union conversations are saved before the popup goes back.
        GameIRCPeerManager.instance.SaveData();
        GameIRCUnionManager.instance.SaveData();
        GetComponent<UIPopup>().GoBack();
    }

    public void OnChannelTabButtonClicked()
    {
        m_Type = ConversationType.Channel;
        
        if (m_ChannelTabDot.gameObject.activeSelf)
        {
            m_ChannelTabDot.gameObject.SetActive(false);
        }
    }

    public void OnPeerTabButtonClicked()
    {
        m_Type = ConversationType.Peer;
        
        if (m_PeerTabDot.gameObject.activeSelf)
        {
            m_PeerTabDot.gameObject.SetActive(false);
        }
    }

    public void OnUnionTabButtonClicked()
    {
        m_Type = ConversationType.Union;
        
        if (m_UnionTabDot.gameObject.activeSelf)
        {
            m_UnionTabDot.gameObject.SetActive(false);
        }
    }

    public void OnPublicMessageReceived(ConversationMessageData messageData)
    {
        // Messages for the tab already open need no dot.
        if (m_Type != ConversationType.Channel)
        {
            m_ChannelTabDot.gameObject.SetActive(true);
        }
    }

    public void OnPrivateMessageReceived(ConversationMessageData messagesData)
    {
        if (m_Type != ConversationType.Peer)
        {
            m_PeerTabDot.gameObject.SetActive(true);
        }
    }

    public void OnUnionMessageReceived(ConversationMessageData messagesData)
    {
        if (m_Type != ConversationType.Union)
        {
            m_UnionTabDot.gameObject.SetActive(true);
        }
    }

    public int microphoneInputLevel
    {
        // Reads 0 when no voice service is available.
        get { return m_VoiceMessageService == null ? 0 : m_VoiceMessageService.microphoneInputLevel; }
    }

    public Image peerUnreadDot
    {
        get { return m_PeerTabDot; }
    }

    public Image channelUnreadDot
    {
        get { return m_ChannelTabDot; }
    }

    public Image unionUnreadDot
    {
        get { return m_UnionTabDot; }
    }

    public CanvasGroup unionUI
    {
        get { return m_UnionUI; }
    }

    public ConversationType conversationType
    {
        get { return m_Type; }
    }

    public bool StartRecordingVoice()
    {
        if (m_VoiceMessageService == null)
        {
            Debugger.LogWarning("Game voice service is not available");
            return false;
        }

        // Checks run in order: service, then microphone device, then audio permission. Each
        // failure logs a warning and returns false without muting; the last two also show a tip.
        if (Microphone.devices.Length == 0)
        {
            Debugger.LogWarning("Microphone not available");
            UILobby.Current.ShowTips(Localization.MicrophoneNotAvailble);
            return false;
        }

        if (!PermissionListener.Instance.AudioPermissionGranted)
        {
            Debugger.LogWarning("Audio not user authorized");
            UILobby.Current.ShowTips(Localization.TipsAudioPermissionNeed);
            return false;
        }

        // The file name is the current local time as a file time, so each recording gets a new
        // file under voiceDataPath.
        m_Recording.path = VoiceRecordingData.voiceDataPath + DateTime.Now.ToFileTime() + ".dat";

        m_BGM.Mute();
        
        m_VoiceMessageService.StartRecording(m_Recording.path);

        return true;
    }

    public void FinishRecordingVoice(UnityAction<string, VoiceRecordingData> finishRecordingSuccess)
    {
        if (m_VoiceMessageService == null)
        {
            Debugger.LogWarning("Game voice service is not available");
            return;
        }

        m_BGM.UnMute();

        // The length reported by the service is truncated to int before the callback receives an
        // empty string and the recording.
        m_VoiceMessageService.FinishRecording(length =>
            {
                m_Recording.length = (int)length;

                if (finishRecordingSuccess != null)
                {
                    finishRecordingSuccess(string.Empty, m_Recording);
                }
            });
    }

    public void StartTranslatingRecordedVoice(VoiceRecordingData recording, UnityAction<string, string> translateSuccess)
    {
        if (m_VoiceMessageService == null)
        {
            Debugger.LogWarning("Game voice service is not available");
            return;
        }

        // Only one translate callback is held, so a second call before the first finishes replaces
        // it.
        m_TranslateSuccess = translateSuccess;

        m_VoiceMessageService.StartUploadingRecord(recording.path, OnRecordingUploaded);
    }

    private void OnRecordingUploaded(string fileID, string filePath)
    {
        // The uploaded id is stored on m_Recording, the recording made in this class, not on the
        // recording passed to StartTranslatingRecordedVoice. The callback gets the file id and the
        // translated text.
        m_Recording.id = fileID;

        m_VoiceMessageService.StartTranslatingRecord(fileID, text =>
            {
                if (m_TranslateSuccess != null)
                {
                    m_TranslateSuccess(fileID, text);
                }
            });
    }

    public void CancelRecordingVoice()
    {
        if (m_VoiceMessageService == null)
        {
            Debugger.LogWarning("Game voice service is not available");
            return;
        }

        m_BGM.UnMute();

        // Recording is stopped with no callback, so no length is set, and the partial file is
        // deleted if present.
        m_VoiceMessageService.FinishRecording(null);

        if (System.IO.File.Exists(m_Recording.path))
        {
            System.IO.File.Delete(m_Recording.path);
        }
    }

    public void StartPlayingRecordedVoice(ref VoiceRecordingData recording, UnityAction playSuccess)
    {
        if (m_VoiceMessageService == null)
        {
            Debugger.LogWarning("Game voice service is not available");
            return;
        }

        if (recording.isEmpty)
        {
            Debugger.LogError("Failed to play recorded voice data");
            return;
        }

        // Stopping a running playback calls the previous caller's callback, so that caller can
        // reset its own state before m_PlaySuccess is replaced.
        if (m_VoiceMessageService.isPlaying)
        {
            m_VoiceMessageService.StopPlayingRecord();

            if (m_PlaySuccess != null)
            {
                m_PlaySuccess();
            }
        }

        m_BGM.Mute();

        m_PlaySuccess = playSuccess;

        // Persistent recordings play from their local path; others are downloaded first and played
        // in OnRecordingDownloaded.
        if (recording.isPersistent)
        {
            m_VoiceMessageService.StartPlayingRecord(recording.path, () =>
            {
                // Music returns only if nothing else has started playing in the meantime.
                if (!m_VoiceMessageService.isPlaying)
                {
                    m_BGM.UnMute();
                }

                if (m_PlaySuccess != null)
                {
                    m_PlaySuccess();
                }
            });
        }
        else
        {
            // recording is passed by ref, so the new download path is written back to the caller's
            // data.
            recording.path = VoiceRecordingData.voiceDataPath + DateTime.Now.ToFileTime() + ".dat";

            m_VoiceMessageService.StartDownloadingRecord(recording.id, recording.path, OnRecordingDownloaded);
        }
    }

    private void OnRecordingDownloaded(string filePath)
    {
        m_VoiceMessageService.StartPlayingRecord(filePath, () =>
        {
            if (!m_VoiceMessageService.isPlaying)
            {
                m_BGM.UnMute();
            }

            if (m_PlaySuccess != null)
            {
                m_PlaySuccess();
            }
        });
    }

    public void OnClickSelectBubble()
    {
        // The red point lookup happens only when opening the panel; the panel toggles either way.
        if (m_BubblePanel.activeSelf == false)
        {
            ModuleType moduleType = ModuleType.NEW_BUBBLE_BOX;
            if (ModuleStatusTip.Inst.GetRedPoint(moduleType))
            {
                LocalDataCenter.RefreshRedPointModuleInfo(moduleType, 0, delegate(HttpResponseRedPointModuleInfo res)
                {
                    if (res.items == null)
                    {
                        return;
                    }

                    int firstRedPointItemIndex = -1;

                    // Marks each bubble whose ItemId appears in the response and keeps the first
                    // such index. For example, matches at 2 and 5 light both items and scroll to
                    // 2.
                    for (int i = 0; i < m_BubbleItems.Count; i++)
                    {
                        BubbleItem item = m_BubbleItems[i];
                        if (ArrayUtility.Find(res.items, p => p.itemID == item.ItemId) != null)
                        {
                            item.ShowRedPoint();

                            if (firstRedPointItemIndex < 0)
                            {
                                firstRedPointItemIndex = i;
                            }
                        }
                    }

                    UIScrollRect scrollRect = m_BubblePanel.GetComponentInChildren<UIScrollRect>(true);
                    if (scrollRect != null && firstRedPointItemIndex >= 0)
                    {
                        scrollRect.ScrollToItem(firstRedPointItemIndex, false, false);
                    }
                });
            }
        }

        m_BubblePanel.SetActive(!(m_BubblePanel.activeSelf));
    }

    public void OnClickSelectChannel()
    {
        m_ChannelPanel.SetActive(!(m_ChannelPanel.activeSelf));

        // Row data is refreshed on both open and close.
        UpdateChangeChancelPanel();
    }

    public void OnClickSelectEmoji()
    {
        m_EmojiPanel.SetActive(!(m_EmojiPanel.activeSelf));
    }
               
    private void InitBubblePanel()
    {
        List<BubbleBoxInfo> bubbleBoxList = LocalResources.GetAllBubbleBoxList();

        foreach (BubbleBoxInfo bubbleBoxInfo in bubbleBoxList)
        {
            BubbleItem bubbleItem = Instantiate<BubbleItem>(m_BubbleItem);
            bubbleItem.gameObject.SetActive(true);
            bubbleItem.transform.SetParent(m_BubbleContent, false);

            bubbleItem.SetData(bubbleBoxInfo);

            m_BubbleItems.Add(bubbleItem);
        } 
    }

    private void InitEmojiPanel()
    {
        TextAsset textData = Resources.Load<TextAsset>("emoji");

        // The first line is skipped as a header. Every other non-empty line needs at least two
        // tab-separated columns, and the second column is passed to the item.
        string[] data = textData.text.Split('\n');

        for (int i = 1; i < data.Length; i++)
        {
            if (!string.IsNullOrEmpty(data[i]))
            {
                string[] tmpStr = data[i].Split("\t"[0]);

                EmojiItem emojiItem = Instantiate<EmojiItem>(m_EmojiItem);
                emojiItem.gameObject.SetActive(true);
                emojiItem.transform.SetParent(m_EmojiContent, false);

                emojiItem.SetData(tmpStr[1]);
            }
        }
    }


    private void UpdateChangeChancelPanel()
    {
        // Makes one row per server, then fills row i from server i; after the resize the counts
        // match, so the index stays in range.
        ResizeChancelItems(LocalPlayerDatabase.ChatChannelInfos.servers.Length);

        for (int i = 0; i < m_Items.Count; ++i)
        {
            m_Items[i].SetData(LocalPlayerDatabase.ChatChannelInfos.servers[i]);
        }
    }

    private void ResizeChancelItems(int count)
    {
        // Grows by cloning the template and shrinks by destroying from the end. For example, 3
        // rows and 5 servers add 2, while 3 rows and 2 servers remove 1.
        while(m_Items.Count < count)
        {
            ChannelItem item = Instantiate<ChannelItem>(m_ChannelItem);
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_ChannelContent, false);

            m_Items.Add(item);
        }

        while(m_Items.Count > count)
        {
            int index = m_Items.Count - 1;
            Destroy(m_Items[index].gameObject);
            m_Items.RemoveAt(index);
        }
    }

    private void UpdateUnionButtonState()
    {
        // Shown only when curUnionID is above 0.
        m_UnionButton.SetActive(LocalPlayerDatabase.PlayerInfo.curUnionID > 0);
    }
  
    void UpdateRedPoint()
    {
        // The dot is optional in the scene; without it the red point state is ignored.
        if (m_NewBubbleBoxDot != null)
        {
            m_NewBubbleBoxDot.gameObject.SetActive(ModuleStatusTip.Inst.GetRedPoint(ModuleType.NEW_BUBBLE_BOX));
        }
    }
    
}
