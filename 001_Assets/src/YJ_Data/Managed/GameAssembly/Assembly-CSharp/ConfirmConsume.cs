/*
 * Asks the player to confirm spending something. The prompt comes from formatting a localized
 * template with the given text. Confirm closes this popup first and then runs the stored callback,
 * if one was given.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;

public class ConfirmConsume : MonoBehaviour {
    public Text m_ConsumeTxt;

    private Delegates.VoidCallback OnConfirm;

	void Start () {

	}

	void Update () {

	}

    public void ShowConfirmInfo(string infoStr, Delegates.VoidCallback onSuccess = null)
    {
        m_ConsumeTxt.text = string.Format(Localization.ConfirmConsume, infoStr);
        OnConfirm = onSuccess;
    }

    public void Confirm()
    {
        // Closes through this object's own UIPopup rather than through UILobby.
        GetComponent<UIPopup>().GoBack();
        if(OnConfirm != null)
        {
            OnConfirm();
        }
    }
}
