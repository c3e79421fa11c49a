/*
 * Drives one jackpot wheel popup through a spin. LoadTurnTable sets the tier and its rule text.
 * OnLottery checks the cached status, sends the click request and stops reward-page polling. The
 * response stores the winning grid, refreshes the wheel info, shows the block button and starts
 * the spin. When the spin completes, the stop effect plays, the grid highlight follows after 0.1 s
 * and the reward popup after 0.7 s. Closing that popup restarts polling. m_WheelInfo mirrors
 * LocalPlayerDatabase.JackpotWheelInfo through the change event and through OnEnterUI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class JackpotAwardUI : UIEventListener
{
    public AudioItem m_ClickLotteryAudio;
    public AudioItem m_WheelStopAudio;
    public Button m_BlockButton;
    public JackpotTurnTable m_TurnTable;
    public CommonRewardPopupUI m_RewardPopupUI;
    public JackpotRewardPageUI[] m_RewardPages;
    public UITabPage m_TabPage;
    public Text m_RuleText;
    public GameObject m_EffectIdle;
    public GameObject m_EffectStart;
    public GameObject m_EffectStop;

    /// <summary>
    /// Set by LoadTurnTable. It is also read by JackpotRewardPageUI to choose the tier for its
    /// reward requests.
    /// </summary>
    public TurnTable.TableType m_TableType;
    private GameMessages.HttpResponseJackpotWheelInfo m_WheelInfo;
    private GameMessages.HttpResponseJackpotWheelClick m_WheelResponse;
    /// <summary>
    /// Key into m_TurnTable.m_WheelItemDict. It starts at 0, so the first response deselects the
    /// item for grid 0.
    /// </summary>
    private int m_SelectedGrid;

    void Start()
    {
        LocalPlayerDatabase.OnJackpotWheelInfoChanged += OnJackpotWheelInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnJackpotWheelInfoChanged -= OnJackpotWheelInfoChanged;
    }

    /// <summary>
    /// Resets the popup to idle: idle effect on, stop effect and block button hidden, first tab
    /// selected, cached wheel info reloaded.
    /// </summary>
    public override void OnEnterUI(int param = 0)
    {
        SetEffectState(true);
        ShowStopEffect(false);
        EnableBlockButton(false);
        m_TabPage.SetSelectedTabIndex(0);
        OnJackpotWheelInfoChanged();
    }

    /// <summary>
    /// Called by JackpotAwardEntry right after the popup opens. The rule text takes the selected
    /// tier's needed round count.
    /// </summary>
    public void LoadTurnTable(TurnTable.TableType type)
    {
        m_TableType = type;
        m_TurnTable.LoadTurnTable(m_TableType);
        switch (m_TableType)
        {
            case TurnTable.TableType.Normal: m_RuleText.text = string.Format(Localization.JackpotWheelNormalRule, LocalPlayerDatabase.JackpotWheelInfo.normalNeedRound); break;
            case TurnTable.TableType.Luxury: m_RuleText.text = string.Format(Localization.JackpotWheelLuxuryRule, LocalPlayerDatabase.JackpotWheelInfo.luxuryNeedRound); break;
            case TurnTable.TableType.Supremacy: m_RuleText.text = string.Format(Localization.JackpotWheelSupremacyRule, LocalPlayerDatabase.JackpotWheelInfo.supremacyNeedRound); break;
        }
    }
    /// <summary>
    /// Moves the selected tab button after the others so it draws on top. With three buttons that
    /// are the parent's only children and tab 1 selected, the loop moves button 0 to index 2,
    /// button 1 to the end and button 2 to index 0, giving the order 2, 0, 1.
    /// </summary>
    public void OnTabChanged()
    {
        int selected = m_TabPage.GetSelectedTabIndex();
        int count = m_TabPage.m_Buttons.Count;
        for (int i = 0; i < count; i++)
        {
            int siblingIndex = (i == selected) ? count : (count - 1 - i);
            m_TabPage.m_Buttons[i].transform.SetSiblingIndex(siblingIndex);
        }
    }

    private void OnJackpotWheelInfoChanged()
    {
        Debugger.Log("OnJackpotWheelInfoChanged");
        m_WheelInfo = LocalPlayerDatabase.JackpotWheelInfo;
    }

    /// <summary>
    /// A status of 2 shows the empty-times tip and sends nothing. Reward-page polling stops as soon
    /// as the request is sent and resumes in OnRewardShowComplete.
    /// </summary>
    public void OnLottery()
    {
        switch(m_TableType)
        {
            case TurnTable.TableType.Normal:
                if (m_WheelInfo.normalStatus == 2) { UILobby.Current.ShowTips(Localization.JackpotWheelTimesEmpty); return; }
                else break;
            case TurnTable.TableType.Luxury:
                if (m_WheelInfo.luxuryStatus == 2) { UILobby.Current.ShowTips(Localization.JackpotWheelTimesEmpty); return; }
                else break;
            case TurnTable.TableType.Supremacy:
                if (m_WheelInfo.supremacyStatus == 2) { UILobby.Current.ShowTips(Localization.JackpotWheelTimesEmpty); return; }
                else break;
        }
        GameMessages.HttpRequestJackpotWheelClick request = new GameMessages.HttpRequestJackpotWheelClick();
        request.type = (int)m_TableType;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseJackpotWheelClick>(request, OnLotteryResponse, null, null, true);
        for (int i = 0; i < m_RewardPages.Length; i++)
        {
            m_RewardPages[i].StopRequestRewards();
        }
    }

    /// <summary>
    /// The previous grid is deselected before m_SelectedGrid is overwritten, otherwise its
    /// highlight would stay on. The block button stays visible from here until DoLotteryResult.
    /// </summary>
    private void OnLotteryResponse(GameMessages.HttpResponseJackpotWheelClick response)
    {
        m_WheelResponse = response;
        m_TurnTable.m_WheelItemDict[m_SelectedGrid].Selected(false);
        ShowStopEffect(false);
        m_SelectedGrid = response.gridID;
        LocalPlayerDatabase.RefreshJackpotWheelInfo(null);
        EnableBlockButton(true);
        m_TurnTable.StartTurn(m_SelectedGrid, OnTurnTableComplete);

        Debugger.Log("Lottery gridID=" + response.gridID + " , itemID=" + response.itemID + " , itemCount=" + response.itemCount);
        SetEffectState(false);
    }

    /// <summary>
    /// Invoke looks the methods up by name, so renaming ShowSelectEffect or DoLotteryResult breaks
    /// the delays without any compile error.
    /// </summary>
    private void OnTurnTableComplete()
    {
        ShowStopEffect(true);
        SetEffectState(true);
        Invoke("ShowSelectEffect", 0.1f);
        Invoke("DoLotteryResult", 0.7f);
    }

    /// <summary>
    /// Uses the item and count saved from the click response, then refreshes the player's assets.
    /// </summary>
    private void DoLotteryResult()
    {
        ShowStopEffect(false);
        EnableBlockButton(false);
        CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopupUI, OnRewardShowComplete);
        popup.AddDropItem(m_WheelResponse.itemID, m_WheelResponse.itemCount, 0, 0, null, null);
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
    }

    private void OnRewardShowComplete()
    {
        for (int i = 0; i < m_RewardPages.Length; i++)
        {
            m_RewardPages[i].StartRequestRewards(); 
        }
    }

    private void EnableBlockButton(bool enable)
    {
        m_BlockButton.gameObject.SetActive(enable);
    }

    private string FormatDate(int timeStamp)
    {
        DateTime date = UtcTimeStamp.GetDate(timeStamp, -5 * 60 * 60);
        return string.Format(Localization.MonthDayFormat, date.Month, date.Day);
    }

    public void OnPlayAudio()
    {
        SoundManager.PlayOnce(m_ClickLotteryAudio);
    }

    /// <summary>
    /// The idle and start effects are mutually exclusive, and either one may be left unassigned.
    /// m_EffectStop, unlike these two, must be assigned.
    /// </summary>
    private void SetEffectState(bool idle)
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

    private void ShowSelectEffect()
    {
        m_TurnTable.m_WheelItemDict[m_SelectedGrid].Selected(true);
    }

    /// <summary>
    /// The stop sound plays only when the effect is switched on.
    /// </summary>
    private void ShowStopEffect(bool active)
    {
        m_EffectStop.SetActive(active);
        if(active)
        {
            SoundManager.PlayOnce(m_WheelStopAudio);
        }
    }
}
