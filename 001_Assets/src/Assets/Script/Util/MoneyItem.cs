/*
 * Shows the local player's coin, diamond, sugar bean and universal piece counts in optional Text
 * fields, and opens the matching store page when a button next to a count is pressed. Click
 * listeners are wired once in Start. The counts are refreshed when the component is enabled and on
 * every player info change until it is disabled. TryCoinFly plays a timed coin effect at most once
 * per set flag, then reports completion through OnCoinFlyEffEnd.
 */
using Delegates;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class MoneyItem : MonoBehaviour
{
    /// <summary>
    /// Invoked when the coin effect finishes or is skipped; if it is unset, OnEffEnd logs an error
    /// instead.
    /// </summary>
    public VoidCallback OnCoinFlyEffEnd;

    public Text m_CoinText;
    public Text m_DiamondText;
    public Text m_SugarBeanText;
    public Text m_UniversalPieceText;
    public UIPage m_DiamondStoreUI;
    public UIPage m_SugarBeanStoreUI;
    public UIPage m_ExchangePieceUI;
    /// <summary>
    /// When true, store pages open through the page's UIPopup component rather than by page
    /// navigation.
    /// </summary>
    public bool m_AsPopup = false;

    public GameObject m_CoinFlyFx;

	void Start()
	{
        // Diamond buttons get no listener at all when rechargeStatus is 0. With any other value
        // they are wired, but OnDiamondClick still opens the store only at status 2.
        if (m_DiamondText != null && m_DiamondText.transform.parent != null && LocalPlayerDatabase.Settings.rechargeStatus != 0)
        {
            // Every Button under the text's parent, inactive ones included, is treated as
            // belonging to that currency, so a button added there is wired automatically.
            Button[] btns = m_DiamondText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
            if (btns != null)
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].onClick.AddListener(OnDiamondClick);
                }
            }
        }
        if (m_CoinText != null && m_CoinText.transform.parent != null)
        {
            Button[] btns = m_CoinText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
            if (btns != null)
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].onClick.AddListener(OnCoinClick);
                }
            }
        }
        if (m_SugarBeanText != null && m_SugarBeanText.transform.parent != null)
        {
            Button[] btns = m_SugarBeanText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
            if (btns != null)
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].onClick.AddListener(OnSugarBeanClick);
                }
            }
        }
        if (m_UniversalPieceText != null && m_UniversalPieceText.transform.parent != null)
        {
            Button[] btns = m_UniversalPieceText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
            if (btns != null)
            {
                for (int i = 0; i < btns.Length; i++)
                {
                    btns[i].onClick.AddListener(OnExchangePieceClick);
                }
            }
        }
    }

    void OnEnable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
        // Refreshes at once, because player info changes made while the component was disabled
        // were not received.
        OnPlayerInfoChanged();
    }

    void OnDisable()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
    }

    void OnPlayerInfoChanged()
    {
        var playerInfo = LocalPlayerDatabase.PlayerInfo;
        if (playerInfo != null)
        {
            if (m_CoinText != null)
            {
                m_CoinText.text = StringUtility.FormatAmount(playerInfo.gold);
            }
            if (m_DiamondText != null)
            {
                m_DiamondText.text = StringUtility.FormatAmount(playerInfo.diamonds);
            }
            if (m_SugarBeanText != null)
            {
                m_SugarBeanText.text = StringUtility.FormatAmount(playerInfo.sugarBean);
            }
            if (m_UniversalPieceText != null)
            {
                GameMessages.SkinPieceInfo skinPieceInfo;
                skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(StoreData.UniversalPieceId);
                m_UniversalPieceText.text = StringUtility.FormatAmount(skinPieceInfo.pieceNum);
            }
        }
        else
        {
            // With no player info, every assigned text shows "0".
            if (m_CoinText != null)
            {
                m_CoinText.text = "0";
            }
            if (m_DiamondText != null)
            {
                m_DiamondText.text = "0";
            }
            if (m_SugarBeanText != null)
            {
                m_SugarBeanText.text = "0";
            }
            if (m_UniversalPieceText != null)
            {
                m_UniversalPieceText.text = "0";
            }
        }
    }

    void OnDiamondClick()
    {
        // Any status other than 2 shows the not-open tip; status 0 never reaches here because
        // Start added no listener.
        if (LocalPlayerDatabase.Settings.rechargeStatus != 2)
        {
            UILobby.Current.ShowTips(Localization.RechargeNotOpenTips);
            return;
        }
        if (m_DiamondStoreUI != null)
        {
            GoToUI(m_DiamondStoreUI, m_AsPopup);
        }
    }

    void OnCoinClick()
    {
        
    }

    void OnSugarBeanClick()
    {
        if (m_SugarBeanStoreUI != null)
        {
            GoToUI(m_SugarBeanStoreUI, m_AsPopup);
        }
    }

    void OnExchangePieceClick()
    {
        if (m_ExchangePieceUI != null)
        {
            GoToUI(m_ExchangePieceUI, m_AsPopup);
        }
    }

    void GoToUI(UIPage page, bool asPopup)
    {
        if (asPopup)
        {
            // The popup path uses the UIPopup component on the same GameObject as the page.
            UILobby.Current.Popup(page.GetComponent<UIPopup>());
        }
        else
        {
            UILobby.Current.GoToPage(page);
        }
    }

    void OnEffEnd()
    {
        if (OnCoinFlyEffEnd != null)
            OnCoinFlyEffEnd();
        else
            Debugger.LogError("Error:Lobby MoneyItem.OnCoinFlyEffEnd is null ");
    }

    public void TryCoinFly()
    {
        if (LocalPlayerDatabase.CoinFly)
        {
            m_CoinFlyFx.SetActive(true);
            // The flag is cleared right away, so a later call skips the animation and reports
            // completion immediately unless something sets the flag again.
            LocalPlayerDatabase.CoinFly = false;
            // HideEff is called by name after 1.5 seconds, so renaming that method stops the
            // effect from hiding and OnCoinFlyEffEnd from firing.
            Invoke("HideEff", 1.5f);

        }
        else
            OnEffEnd();
    }

    void HideEff()
    {
        m_CoinFlyFx.SetActive(false);
        OnEffEnd();
    }
}
