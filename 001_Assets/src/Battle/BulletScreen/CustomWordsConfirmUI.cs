/*
 * Confirmation popup for paid custom words: it shows the coin cost, runs OnConfirmed, stores the
 * remember toggle in PlayerPrefs and closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWordsConfirmUI : MonoBehaviour
{
    public Toggle m_RememberToggle;
    public Text m_Text;
    public Delegates.VoidCallback OnConfirmed;

    private void OnEnable()
    {
        m_Text.text = string.Format(Localization.CustomWordsConfirmFormat, LocalPlayerDatabase.Settings.wordsCostCoin);
    }

    public void OnConfirmedClicked()
    {
        if (OnConfirmed != null)
        {
            OnConfirmed();
        }

        // An unchecked toggle writes 0, which turns auto-confirm back off.
        PlayerPrefs.SetInt("CustomWordsAutoConfirm", m_RememberToggle.isOn ? 1 : 0);

        GetComponent<UIPopup>().GoBack();
    }

    public static bool IsCustomWordsAutoConfirm()
    {

        return PlayerPrefs.GetInt("CustomWordsAutoConfirm", 0) != 0;
    }
}
