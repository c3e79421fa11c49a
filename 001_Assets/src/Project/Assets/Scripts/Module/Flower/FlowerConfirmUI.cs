/*
 * Confirmation popup for sending a flower that shows the coin cost. Confirming runs OnConfirmed,
 * stores the remember toggle in PlayerPrefs, then closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerConfirmUI : MonoBehaviour
{
    private const string k_FlowerAutoConfirm = "FlowerAutoConfirm";

    public Toggle m_RememberToggle;
    public Text m_Text;
    public Delegates.VoidCallback OnConfirmed;

    void OnEnable()
    {
        m_Text.text = string.Format(Localization.FlowerConfirmFormat, LocalPlayerDatabase.Settings.flowerCostCoin);
    }

    public void OnConfirmedClicked()
    {
        if (OnConfirmed != null)
        {
            OnConfirmed.Invoke();
        }
        PlayerPrefs.SetInt(k_FlowerAutoConfirm, (m_RememberToggle.isOn) ? 1 : 0);
        this.GetComponent<UIPopup>().GoBack();
    }

    /// <summary>
    /// This is static so FlowerButton can check the remembered choice without a popup instance, and
    /// any nonzero stored value counts as set.
    /// </summary>
    static public bool IsFlowerAutoConfirm()
    {
        return PlayerPrefs.GetInt(k_FlowerAutoConfirm, 0) != 0;
    }
}
