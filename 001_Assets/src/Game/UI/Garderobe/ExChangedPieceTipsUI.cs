/*
 * Saves a true preference under m_Key when the toggle is on and the key is not already set, either
 * when this object is disabled or when the exchange button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExChangedPieceTipsUI : MonoBehaviour
{
    public string m_Key;

    public Toggle m_IsShowToggle;

    public void SetIsShowTipsUI()
    {
        if (m_IsShowToggle.isOn && !string.IsNullOrEmpty(m_Key) && !LocalPlayerDatabase.GetPrefValue(m_Key))
        {
            LocalPlayerDatabase.SetPrefValue(m_Key, true);
        }
    }

    private void OnDisable()
    {
        SetIsShowTipsUI();
    }

    public void OnExChangedButtonClick()
    {
        SetIsShowTipsUI();
        // Runs the exchange without checking the tips key, then goes back a page.
        UILobby.Current.CurrentPage().GetComponent<ExchangePieceUI>().ExchangePieceBtnClickSkip();
        UILobby.Current.GoBack();
    }
}
