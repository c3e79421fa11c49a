/*
 * Fills one row of a follow list from a HttpResponseFollowDetails response and handles the row's
 * buttons: playing a player's voice clip, toggling a tips panel, watching the player's game and
 * setting a label. SetInfo reads the response's arrays at the same index i, and UpdateSpaceState
 * keeps the clip URL and length that OnAuditionClick later downloads and plays. The friend marker
 * is refreshed by SetInfo and again whenever LocalPlayerDatabase raises OnFollowListChanged, which
 * Start subscribes to and OnDestroy removes. A static field shared by every row remembers the tips
 * panel opened last, so that opening one row's tips closes another's.
 */
using GameMessages;

using UnityEngine;
using UnityEngine.UI;

public class FollowItem : MonoBehaviour
{
    /// <summary>
    /// Shared by all rows so ShowTips can hide the panel another row opened; null until the first
    /// ShowTips call.
    /// </summary>
    public static GameObject m_StaticTips = null;
    public BlueDiamondIcon m_BlueVipIcon;
    public ShowVipInfo m_ShowVipInfo;
    public Text m_AccountName;
    public RemoteTexture m_Icon;
    public UIStateItem m_ButtonStatus;
    public Text m_StateText;
    public GradeItem m_Grade;
    public UIStateImage m_Sex;
    public GameObject m_FriendFlag;
    public UIStateItem m_SpaceStatus;
    public PlayerSpaceButton m_PlayerSpaceButton;
    public FollowStateItem m_FollowStatus;
    public GameObject m_Tips;

    public Text m_AudioTimeText;
    public GameObject m_AuditionBtn;
	public Text m_LabelTxt;
    public PlayerSpaceButton m_NewPhotoPlayerSpaceButton;
    public PlayerSpaceButton m_NewMoodPlayerSpaceButton;

    public Text m_AreaText;
    public Image m_AreaImg;

    private PlayerPublicInfo m_publicInfo;
	private uint m_ID;

    /// <summary>
    /// Written by UpdateSpaceState only when the status carries a URL containing "http";
    /// OnAuditionClick does nothing while it is null.
    /// </summary>
    private string m_AudioUrl = null;
    private uint m_TimeSec = 0;

    /// <summary>
    /// Becomes true once the play report for this player has been sent, so further clicks do not
    /// send it again; cleared when playback ends through the first PlayRecord callback and on
    /// disable.
    /// </summary>
    private bool m_AuditionReport = false;
    /// <summary>
    /// While true, a click stops playback instead of starting a new download.
    /// </summary>
    private bool m_IsAuditionPlaying = false;

    private void Start()
    {
        // Tips start hidden; ShowTips toggles them.
        m_Tips.SetActive(false);
        LocalPlayerDatabase.OnFollowListChanged += UpdateFriendFlag;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnFollowListChanged -= UpdateFriendFlag;
    }

    private void OnDisable()
    {
        // Resetting on disable makes a re-enabled row start idle and able to report again.
        m_IsAuditionPlaying = false;
        m_AuditionReport = false;
    }

    public void SetInfo(HttpResponseFollowDetails msg, int i, int idxInPage, FollowType followType)
    {
        // Every array in msg is indexed by the same i, so i must be valid for each of them.
        m_ID = msg.roleID[i];
        m_publicInfo = msg.publicInfos[i];
        m_FollowStatus.SetFollowInfo(m_ID, m_publicInfo.name);

        m_AccountName.text = m_publicInfo.name;
        // The local player's own row takes its icon from local player data instead of from the
        // response.
        m_Icon.SetTexture(m_ID == LocalPlayerDatabase.LoginInfo.roleID ? LocalPlayerDatabase.PlayerInfo.publicInfo.icon : m_publicInfo.icon);
        m_Grade.SetGrade(m_publicInfo.grade);
        m_Sex.State = m_publicInfo.sex;
        m_PlayerSpaceButton.SetPlayerID(m_ID, idxInPage);
        m_NewPhotoPlayerSpaceButton.SetPlayerID(m_ID, idxInPage);
        m_NewMoodPlayerSpaceButton.SetPlayerID(m_ID, idxInPage);

	    // An empty label hides the text object; the parentheses are still written but not shown. A
	    // label "abc" shows as "(abc)".
	    m_LabelTxt.gameObject.SetActive(msg.labels[i].Length != 0);
	    m_LabelTxt.text = "(" + msg.labels[i] + ")";

        if (m_ButtonStatus != null)
        {
            // The game mode is shifted by one to pick the state, so gameMode 0 selects state 1.
            m_ButtonStatus.State = msg.gameMode[i] + 1;
            m_StateText.text = msg.statusDesc[i];
        }

        if (m_BlueVipIcon != null)
        {
            m_BlueVipIcon.SetRoleID(m_ID);
        }

        if (m_ShowVipInfo != null)
        {
            m_ShowVipInfo.UpdateVipInfo(m_ID, m_publicInfo);
            m_ShowVipInfo.SetIconBox(m_publicInfo.curHeadBox);
        }

        // The name text may carry its own ShowVipInfo, which is fed the same data.
        if (m_AccountName.GetComponent<ShowVipInfo>() != null)
        {
            m_AccountName.GetComponent<ShowVipInfo>().UpdateVipInfo(m_ID, m_publicInfo);
            m_AccountName.GetComponent<ShowVipInfo>().SetIconBox(m_publicInfo.curHeadBox);
        }

        UpdateFriendFlag();
        UpdateSpaceState(msg.spaceStatus[i]);

        if (m_AreaText != null)
        {
            m_AreaText.text = m_publicInfo.area;

            HeadIcons.Inst.ShowCountryIcon(m_AreaText, m_AreaImg);
        }
    }

    private void UpdateSpaceState(SpaceStatus spaceStatus)
    {
        m_SpaceStatus.State = spaceStatus.key;

        // Only an info whose uploadUrl contains "http" replaces the stored clip; any other status
        // keeps the previous URL and length.
        if (spaceStatus.info != null && spaceStatus.info.uploadUrl != null && spaceStatus.info.uploadUrl.Contains("http"))
        {
            m_AudioUrl = spaceStatus.info.uploadUrl;
            m_TimeSec = spaceStatus.info.timeSec;
            m_AudioTimeText.text = spaceStatus.info.timeSec.ToString();
        }
    }

    void UpdateFriendFlag()
    {
        if (m_FriendFlag != null)
        {
            // Uses the m_ID from the last SetInfo, so it is also correct when raised by the
            // follow-list event.
            m_FriendFlag.gameObject.SetActive(LocalPlayerDatabase.IsInFriendList(m_ID));
        }
        
    }

    public void OnClickWitness()
    {
        EnterMainGame.Inst.StartGame(m_ID, JoinType.JOIN_WITNESS);
    }

    public void ShowTips()
    {
        // Close the panel another row opened before toggling this one.
        if (m_StaticTips != null && m_StaticTips != m_Tips)
        {
            m_StaticTips.SetActive(false);
        }

        // Toggling means a second click on the same row closes its tips.
        m_Tips.SetActive(!m_Tips.activeSelf);

        m_StaticTips = m_Tips;
    }

    public void OnAuditionClick()
    {
        if (m_IsAuditionPlaying)
        {
            m_AuditionBtn.GetComponent<SoundRecoder>().StopPlaying();
            m_IsAuditionPlaying = false;
            return;
        }

        

        if (m_AudioUrl != null && m_AudioUrl.Contains("http"))
        {
            // The download is asynchronous: the first delegate gets the bytes and plays them, and
            // the second shows an error and restores the length text.
            UploadVoiceManager.Inst.DownloadVoice(m_AudioUrl,
                delegate (byte[] data)
                {
                    // The row counts as playing only once the data has arrived.
                    m_IsAuditionPlaying = true;
                   
                    // The progress display is given the clip length before it starts.
                    m_AuditionBtn.GetComponent<PlayAudioProgress>().Init(m_TimeSec);
                    m_AuditionBtn.GetComponent<PlayAudioProgress>().OnPlay();

                    // Both callbacks act only while the row is still marked playing, so a stop
                    // made by a click is not handled twice; only the first one also clears
                    // m_AuditionReport so a later play reports again.
                    m_AuditionBtn.GetComponent<SoundRecoder>().PlayRecord(data, true, delegate ()
                    {
                        if (m_IsAuditionPlaying)
                        {
                            m_AuditionReport = false;
                            m_IsAuditionPlaying = false;
                            m_AudioTimeText.text = m_TimeSec.ToString();
                            m_AuditionBtn.GetComponent<PlayAudioProgress>().OnStop();
                        }
                    }, delegate ()
                    {
                        if (m_IsAuditionPlaying)
                        {
                            m_AudioTimeText.text = m_TimeSec.ToString();
                            m_AuditionBtn.GetComponent<PlayAudioProgress>().OnStop();
                            m_IsAuditionPlaying = false;
                        }
                    }, m_TimeSec);
                },
                delegate ()
                {
                    m_IsAuditionPlaying = false;
                    UILobby.Current.ShowTips(Localization.VoiceLoadError);
                    m_AudioTimeText.text = m_TimeSec.ToString();
                });

            // The report is sent right after the download starts, without waiting for it; role ID
            // 0 and an already reported row are skipped.
            if (m_ID != 0 && !m_AuditionReport)
            {
                m_AuditionReport = true;

                HttpRequestReportPlayAudio reportAudio = new HttpRequestReportPlayAudio();
                reportAudio.audioRoleID = m_ID;
                // Sent with SendNoWait; nothing here reads the response.
                GameHttpManager.Inst.SendNoWait<HttpResponseBase>(reportAudio);
            }
        }
    }

    /// <summary>
    /// 设置标签
    /// </summary>
	public void SetLabel()
	{
		// On confirmation, OnRefFollowList is raised; SocialViewUI listens to it with ClearItems,
		// which empties the list and marks the page to be fetched again.
		ConfirmCtrl.Inst.ShowConfirmUI(ConfirmType.SetingLabel, m_ID, delegate ()
		{
			if (LocalPlayerDatabase.OnRefFollowList != null)
			{
				LocalPlayerDatabase.OnRefFollowList();
			}
		});
    }

}
