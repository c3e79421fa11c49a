/*
 * Shows the lobby entry for the three jackpot wheel tiers, Normal, Luxury and Supremacy, and opens
 * the award popup for the tier that is clicked. Awake connects every button under each tier's
 * state item to that tier's handler and caches each tier's tip text. LocalPlayerDatabase's
 * wheel-info event, plus a direct call in OnEnable, copies each tier's status into its state item
 * and fills in the rounds-remaining text. A click on a tier in state 0 only shows a tip with the
 * round counts. Any other state opens the award popup, loads that tier into it and completes the
 * entry guide.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotAwardEntry : MonoBehaviour
{
    public UIPopup m_JackpotAward;
    public UIStateItem m_Normal;
    public UIStateItem m_Luxury;
    public UIStateItem m_Supremacy;
    public GameObject m_GuideEffect;
    public int m_GuideID;
    public CommonRewardPopupUI m_RewardPopup;

    private GameObject m_NormalTip;
    private GameObject m_LuxuryTip;
    private GameObject m_SupremacyTip;
    private Text m_NormalText;
    private Text m_LuxuryText;
    private Text m_SupremacyText;

    /// <summary>
    /// Passing true to GetComponentsInChildren also reaches inactive buttons, so buttons hidden by
    /// the tier's current state still get a listener. Each state item must have a "TipsTemplate"
    /// child with a "Tips/Text" Text under it, otherwise the chained .gameObject or GetComponent
    /// call throws.
    /// </summary>
    void Awake()
    {
        foreach (Button btn in m_Normal.GetComponentsInChildren<Button>(true))
        {
            btn.onClick.AddListener(PopNormalAwardUI);
        }
        foreach (Button btn in m_Luxury.GetComponentsInChildren<Button>(true))
        {
            btn.onClick.AddListener(PopLuxuryAwardUI);
        }
        foreach (Button btn in m_Supremacy.GetComponentsInChildren<Button>(true))
        {
            btn.onClick.AddListener(PopSupremacyAwardUI);
        }
        m_NormalTip = m_Normal.transform.Find("TipsTemplate").gameObject;
        m_LuxuryTip = m_Luxury.transform.Find("TipsTemplate").gameObject;
        m_SupremacyTip = m_Supremacy.transform.Find("TipsTemplate").gameObject;
        m_NormalText = m_NormalTip.transform.Find("Tips/Text").GetComponent<Text>();
        m_LuxuryText = m_LuxuryTip.transform.Find("Tips/Text").GetComponent<Text>();
        m_SupremacyText = m_SupremacyTip.transform.Find("Tips/Text").GetComponent<Text>();
    }

    /// <summary>
    /// The handler is added in Start and removed only in OnDestroy, so state items keep updating
    /// while this object is disabled.
    /// </summary>
    void Start()
    {
        LocalPlayerDatabase.OnJackpotWheelInfoChanged += OnWheelInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnJackpotWheelInfoChanged -= OnWheelInfoChanged;
    }

    /// <summary>
    /// TryGuide runs only when the refresh finishes. The direct OnWheelInfoChanged call draws the
    /// tiers from whatever info is cached right now.
    /// </summary>
    public void OnEnable()
    {
        LocalPlayerDatabase.RefreshJackpotWheelInfo(TryGuide);
        OnWheelInfoChanged();
    }

    /// <summary>
    /// State 0 means the tier is not yet open. With needRound 10 and normalRemainRound 3, rounds is
    /// 7 and the tip is formatted with (10, 7, 10).
    /// </summary>
    public void PopNormalAwardUI()
    {
        if (m_Normal.State == 0)
        {
            int needRound = LocalPlayerDatabase.JackpotWheelInfo.normalNeedRound;
            int rounds = needRound - LocalPlayerDatabase.JackpotWheelInfo.normalRemainRound;
            UILobby.Current.ShowTips(string.Format(Localization.JackpotWheelNormalInactive, needRound, rounds, needRound));
        }
        else
        {
            PopAwardUI(TurnTable.TableType.Normal);
        }
    }

    public void PopLuxuryAwardUI()
    {
        if (m_Luxury.State == 0)
        {
            int needRound = LocalPlayerDatabase.JackpotWheelInfo.luxuryNeedRound;
            int rounds = needRound - LocalPlayerDatabase.JackpotWheelInfo.luxuryRemainRound;
            UILobby.Current.ShowTips(string.Format(Localization.JackpotWheelLuxuryInactive, needRound, rounds, needRound));
        }
        else
        {
            PopAwardUI(TurnTable.TableType.Luxury);
        }
    }

    public void PopSupremacyAwardUI()
    {
        if (m_Supremacy.State == 0)
        {
            int needRound = LocalPlayerDatabase.JackpotWheelInfo.supremacyNeedRound;
            int rounds = needRound - LocalPlayerDatabase.JackpotWheelInfo.supremacyRemainRound;
            UILobby.Current.ShowTips(string.Format(Localization.JackpotWheelSupremacyInactive, needRound, rounds, needRound));
        }
        else
        {
            PopAwardUI(TurnTable.TableType.Supremacy);
        }
    }

    /// <summary>
    /// The popup is taken from CurrentPopup right after Popup, so m_JackpotAward must be the popup
    /// that Popup makes current, or LoadTurnTable reaches the wrong component.
    /// </summary>
    private void PopAwardUI(TurnTable.TableType type)
    {
        UILobby.Current.Popup(m_JackpotAward);
        UILobby.Current.CurrentPopup().GetComponent<JackpotAwardUI>().LoadTurnTable(type);
        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID))
        {
            // The callback hides the guide effect that TryGuide turned on.
            LocalPlayerDatabase.SetGuide(m_GuideID, () => { m_GuideEffect.SetActive(false); });
        }
    }

    /// <summary>
    /// All three states are reset to 0 first. When the info is null, every tier shows as inactive
    /// and the tip texts keep their previous values.
    /// </summary>
    private void OnWheelInfoChanged()
    {
        Debug.LogFormat("OnWheelInfoChanged");
        m_Normal.State = 0;
        m_Luxury.State = 0;
        m_Supremacy.State = 0;
        if (LocalPlayerDatabase.JackpotWheelInfo != null)
        {
            m_Normal.State = LocalPlayerDatabase.JackpotWheelInfo.normalStatus;
            m_Luxury.State = LocalPlayerDatabase.JackpotWheelInfo.luxuryStatus;
            m_Supremacy.State = LocalPlayerDatabase.JackpotWheelInfo.supremacyStatus;
            m_NormalText.text = string.Format(Localization.JackpotWheelNormalOpenCondition, LocalPlayerDatabase.JackpotWheelInfo.normalRemainRound);
            m_LuxuryText.text = string.Format(Localization.JackpotWheelLuxuryOpenCondition, LocalPlayerDatabase.JackpotWheelInfo.luxuryRemainRound);
            m_SupremacyText.text = string.Format(Localization.JackpotWheelSupremacyOpenCondition, LocalPlayerDatabase.JackpotWheelInfo.supremacyRemainRound);
        }
    }

    /// <summary>
    /// Runs as the refresh callback. The reward popup appears only while the guide is incomplete
    /// and normalStatus equals 1. Closing it turns on the guide effect, which PopAwardUI later
    /// turns off.
    /// </summary>
    private void TryGuide()
    {
        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID) && LocalPlayerDatabase.JackpotWheelInfo.normalStatus == 1)
        {
            CommonRewardPopupUI popup = CommonRewardPopupUI.Show(m_RewardPopup, () => { m_GuideEffect.SetActive(true); });

            DropItem dropItem = LocalResources.DropItemTable.Get(4000);
            // Adds one unit of drop item 4000 to the popup.
            popup.AddItem(dropItem, 1, 0, 0, null, null);
            popup.SetTips(Localization.JackpotInitialWheelCountTips);
        }

    }
}
