/*
 * Displays the coins earned in a finished game, along with an optional ad button that multiplies
 * them. SetRewardCoins stores the amount and either shows it at once or leaves it for OnAnimate.
 * Unless the grade changed, OnAnimate runs after m_AnimateDelay, plays the effect and sound, and
 * fires m_OnComplete a second later. Enabling again after the first show writes the final amount
 * without the effect. ShowAd requests the multiplied payout and adds the extra gold to the local
 * player.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InGameSummaryCoinItem : MonoBehaviour
{
    public Text m_CoinText;
    public GameObject m_Effect;
    public AudioItem m_Audio;

    /// <summary>
    /// Fired by DoComplete. With m_ShowImmediately set, it fires from SetRewardCoins and again
    /// through OnAnimate, so listeners may run twice.
    /// </summary>
    public UnityEvent m_OnComplete;
    public bool m_ShowAnimation;
    public GameObject m_AdButton;
    public Text m_AdMultipleStr;

    public float m_AnimateDelay = 2.4f;
    public bool m_ShowImmediately = true;
    private int m_RewardCoins;
    private bool m_Showed;

    private void Awake()
    {
        SetEffect(false);
        // Placeholder text until an amount is set.
        m_CoinText.text = "x0";
    }

    void Start()
    {
        // If the grade changed, OnAnimate is never scheduled, so the amount comes only from
        // SetRewardCoins or a later OnEnable.
        if (!GameRuntimeMP.GameOverGradeChanged)
            Invoke("OnAnimate", m_AnimateDelay);
    }

    private void OnEnable()
    {
        // Without animation, the first enable counts as already shown, so it falls into the else
        // branch and writes the final amount directly.
        if (!m_ShowAnimation)
        {
            m_Showed = true;
        }
        if (!m_Showed)
        {
            m_Showed = true;
        }
        else
        {
            SetEffect(false);
            if (m_CoinText != null)
            {
                m_CoinText.text = StringUtility.FormatAmountX(m_RewardCoins);
            }
        }
        if (m_AdButton)
        {
            m_AdButton.SetActive(false);
        }
    }

    void OnDisable()
    {
        // This cancels a pending OnAnimate or DoComplete. Start does not run again, so that
        // animation is not rescheduled when the object is enabled again.
        CancelInvoke();
    }

    public void SetRewardCoins(int coins)
    {
        m_RewardCoins = coins;
        if (m_ShowImmediately)
        {
            m_CoinText.text = StringUtility.FormatAmountX(m_RewardCoins);
            DoComplete();
        }
        // The ad offer needs a loaded box list and a positive reward.
        if (m_AdButton && LocalPlayerDatabase.BoxListInfo != null && m_RewardCoins > 0)
        {
            GameMessages.ADdataInfo adInfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_SUMMARY_GOLD);
            // adCntTdy is the remaining ad count. At 0 the button is hidden; otherwise its
            // visibility is set later by the ad availability check.
            if (adInfo.adCntTdy > 0)
            {
                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)GameMessages.Button.SUMMARY_GOLD_MULTIPLE).ToString(), Application.identifier);
                AdSDKManager.Inst.CheckHasAd(() => {
                    m_AdButton.SetActive(true);
                }, () => {
                    m_AdButton.SetActive(false);
                });
            }
            else
            {
                m_AdButton.SetActive(false);
            }
            if (m_AdMultipleStr)
            {
                // The label shows the award multiple from the same ad info.
                m_AdMultipleStr.text = string.Format(Localization.SummaryGoldAdMultipleStr, adInfo.awardMultiple);
            }

        }
    }

    void SetEffect(bool active)
    {
        if (m_Effect != null)
        {
            m_Effect.SetActive(active);
        }
    }

    public void OnAnimate()
    {
        if (!m_ShowAnimation)
        {
            m_CoinText.text = StringUtility.FormatAmountX(m_RewardCoins);
            DoComplete();
            return;
        }

        m_CoinText.text = StringUtility.FormatAmountX(m_RewardCoins);
        m_Effect.gameObject.SetActive(true);

        if (m_Audio != null)
        {
            SoundManager.PlayOnce(m_Audio);
        }
        // m_OnComplete fires one second after the effect starts.
        Invoke("DoComplete", 1f);
    }

    void DoComplete()
    {
        
        m_OnComplete.Invoke();
    }

    public void ShowAd()
    {
        AdSDKManager.Inst.ShowAd(GameMessages.AdScene.TAG_SUMMARY_GOLD_MULTIPLE, () => {
            LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, ((int)GameMessages.Button.SUMMARY_GOLD_AD_MULTIPLE).ToString(), Application.identifier);
            GameMessages.HttpRequestAdGoldMultiple request = new GameMessages.HttpRequestAdGoldMultiple();
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request, response =>
            {
                m_AdButton.SetActive(false);
                GameMessages.ADdataInfo adinfo = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_SUMMARY_GOLD);
                // Decrements the remaining count locally so the cached ad info matches the granted
                // use.
                adinfo.adCntTdy--;
                if (m_CoinText != null)
                {
                    m_CoinText.text = StringUtility.FormatAmountX(m_RewardCoins) + string.Format(Localization.HttpColorRed, adinfo.awardMultiple);
                    // Adds only the difference between the multiplied and base amounts. Example:
                    // 100 coins with multiple 3 adds 100 × (3 − 1) = 200 gold.
                    LocalPlayerDatabase.PlayerInfo.gold += m_RewardCoins * (adinfo.awardMultiple - 1);
                    if (LocalPlayerDatabase.OnPlayerInfoChanged != null)
                    {
                        LocalPlayerDatabase.OnPlayerInfoChanged();
                    }
                }
            });
        }, null);
    }
}
