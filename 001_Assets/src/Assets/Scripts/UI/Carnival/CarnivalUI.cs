/*
 * Runs the carnival wheel screen, showing the event window and remaining spins from
 * LocalPlayerDatabase.CarnivalInfo. A spin goes from OnLottery to the server response, then the
 * turntable spin, a delayed reward popup, and finally OnRewardShowComplete. Reward history pages
 * stop polling while a spin is in flight and resume once the popup closes. A full-screen block
 * button is shown from the response until the popup appears, and the idle and start effects swap
 * while the wheel turns. When a physical prize (Entity == 1) is won with no address stored, the
 * address popup opens and a red dot marks the need.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CarnivalUI : UIEventListener
{
    public AudioItem m_ClickLotteryAudio;

    public Text m_OpenTimeText;
    public Text m_LotteryTimesText;
    public Button m_BlockButton;
    public TurnTable m_TurnTable;
    public RawImage m_HeadImage;
    public CommonRewardPopupUI m_RewardPopupUI;
    public UIPopup m_RewardAddressUI;
    public UIPage m_WitnessPrefab;
    public UIPage m_MatchPrefab;
    public RewardPageUI[] m_Pages;
    public UITabPage m_TabPage;

    public GameObject m_EffectIdle;
    public GameObject m_EffectStart;

    public GameObject m_NeedRewardAddressRedDot;

    private GameMessages.HttpResponseWheelInfo m_WheelInfo;
    private GameMessages.HttpResponseWheelClick m_WheelResponse;

    private RewardPageUI ActivePage
    {
        get { return m_Pages[m_TabPage.GetSelectedTabIndex()]; }
    }

    private void Start()
    {
        SetCarnivalState(true);
        LocalPlayerDatabase.RefreshRewardAddress(() =>
        {
            for (int index = 0; index < m_Pages.Length; index++)
            {
                if (m_Pages[index].m_Type == RewardPageUI.Type.MyReward)
                {
                    m_Pages[index].m_OnNeedRewardAddress = OnNeedRewardAddress;
                    break;
                }
            }
            // This hook is static, so this screen replaces whatever handler was set before; once
            // an address is sent, the red dot is cleared.
            RewardAddressUI.OnRewardAddressSended = OnRewardAddressSended;
        });
        LocalPlayerDatabase.OnCarnivalInfoChanged += OnCarnivalInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnCarnivalInfoChanged -= OnCarnivalInfoChanged;
    }

    public override void OnEnterUI(int param = 0)
    {
        EnableBlockButton(false);
        // Resets to the first tab, then re-reads carnival info so the texts are current on every
        // entry.
        m_TabPage.SetSelectedTabIndex(0);
        OnCarnivalInfoChanged();
    }

    public void OnTabChanged()
    {
        int selectedIndex = m_TabPage.GetSelectedTabIndex();
        int total = m_TabPage.m_Buttons.Count;
        for (int i = 0; i < total; i++)
        {
            // The selected tab is moved to the end of the sibling list so it draws above the
            // others. The rest are placed in reverse order, so lower-index tabs draw on top of
            // higher ones.
            m_TabPage.m_Buttons[i].transform.SetSiblingIndex(i == selectedIndex ? total : total - i - 1);
        }
    }

    private void OnNeedRewardAddress()
    {
        if (LocalPlayerDatabase.IsRewardAddressEmpty)
        {
            m_NeedRewardAddressRedDot.SetActive(true);
            UILobby.Current.ShowTips(Localization.TipsNeedRewardAddress);
        }
    }

    private void OnRewardAddressSended()
    {
        m_NeedRewardAddressRedDot.SetActive(false);
    }

    private void OnCarnivalInfoChanged()
    {
        m_WheelInfo = LocalPlayerDatabase.CarnivalInfo;
        m_LotteryTimesText.text = m_WheelInfo.remainTimes.ToString();
        m_OpenTimeText.text = string.Format("{0}-{1}", FormatDate(m_WheelInfo.startTime), FormatDate(m_WheelInfo.endTime));
        Debugger.Log("OnCarnivalInfoChanged");
    }

    public void OnLottery()
    {
        // Spinning is allowed only when startTime <= now <= endTime and remainTimes is above zero.
        if (UtcTimeStamp.Now < m_WheelInfo.startTime)
        {
            UILobby.Current.ShowTips(Localization.ActivityTooEarly);
            return;
        }

        if (UtcTimeStamp.Now > m_WheelInfo.endTime)
        {
            UILobby.Current.ShowTips(Localization.ActivityTooLate);
            return;
        }

        if (m_WheelInfo.remainTimes <= 0)
        {
            UILobby.Current.ShowTips(Localization.LotteryTimesEmptyTips);
            return;
        }

        GameHttpManager.Inst.Send<GameMessages.HttpResponseWheelClick>(new GameMessages.HttpRequestWheelClick(), OnLotteryResponse);
        for (int index = 0; index < m_Pages.Length; index++)
        {
            m_Pages[index].StopRequestRewards();
        }
    }

    private void OnLotteryResponse(GameMessages.HttpResponseWheelClick response)
    {
        m_WheelResponse = response;
        // Asks for fresh carnival info, then shows the block button, which covers the screen until
        // the reward popup.
        LocalPlayerDatabase.RefreshCarnivalInfo(null);
        EnableBlockButton(true);
        m_TurnTable.StartTurn(response.gridID, OnTurnTableComplete);
        SetCarnivalState(false);
    }

    private void OnTurnTableComplete()
    {
        // The 0.3 second Invoke leaves a short pause after the wheel stops before the popup
        // appears. Invoke looks the method up by name, so renaming DoLotteryResult stops it from
        // running.
        Invoke("DoLotteryResult", 0.3f);
        SetCarnivalState(true);
    }

    private void DoLotteryResult()
    {
        EnableBlockButton(false);
        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopupUI, OnRewardShowComplete);
        popup.AddDropItem(m_WheelResponse.itemID, m_WheelResponse.itemCount, 0, 0, null, null);
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
    }

    private void OnRewardShowComplete()
    {
        // Restarts polling on every page; a MyReward page fetches once per start, which picks up
        // the new prize.
        for (int index = 0; index < m_Pages.Length; index++)
        {
            m_Pages[index].StartRequestRewards();
        }

        LotteryItem item = LocalResources.GetLotteryItem(m_WheelResponse.itemID, m_WheelResponse.itemCount);
        if (item.Entity == 1 && LocalPlayerDatabase.IsRewardAddressEmpty)
        {
            UILobby.Current.Popup(m_RewardAddressUI);
            OnNeedRewardAddress();
        }
    }

    private void EnableBlockButton(bool enable)
    {
        m_BlockButton.gameObject.SetActive(enable);
    }

    private string FormatDate(int timeStamp)
    {
        // Converts the timestamp with the fixed offset passed to GetDate and formats only the
        // month and day with the localized pattern.
        DateTime time = UtcTimeStamp.GetDate(timeStamp, -18000);
        return string.Format(Localization.MonthDayFormat, time.Month, time.Day);
    }

    public void OnPlayAudio()
    {
        SoundManager.PlayOnce(m_ClickLotteryAudio);
    }

    public void OnGotoMatch()
    {
        if (LocalPlayerDatabase.CheckMatchDateTime())
        {
            UILobby.Current.GoToPage(m_MatchPrefab);
        }
    }

    public void OnGotoWitness()
    {
        if (LocalPlayerDatabase.CheckMatchDateTime())
        {
            UILobby.Current.GoToPage(m_WitnessPrefab);
        }
    }

    private void SetCarnivalState(bool idle)
    {
        if (m_EffectIdle != null)
        {
           m_EffectIdle.SetActive(idle);
        }
        if (m_EffectStart != null)
        {
            m_EffectStart.SetActive(!idle);
        }
    }
}
