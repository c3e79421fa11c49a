/*
 * Confirmation popup for a turntable action, with a "don't ask again" toggle whose choice is
 * stored in PlayerPrefs under a key the caller supplies. SetMsg must run before either button is
 * used, because the key and both callbacks it stores drive the handlers and the auto-confirm
 * check.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPopup))]
public class TurnTableConfirmUI : MonoBehaviour {
    public Text m_TitleText;
    public Text m_MsgText;
    public Toggle m_Toggle;
    private string m_Key;
    private Delegates.VoidCallback m_OKCallBack;
    private Delegates.VoidCallback m_CancelCallBack;

    public void SetMsg(string title, string msg, string key, Delegates.VoidCallback okCallBack, Delegates.VoidCallback cancelCallBack = null)
    {
        m_TitleText.text = title;
        m_MsgText.text = msg;
        m_Key = key;
        // The toggle is hidden once the key already holds a nonzero value, because the choice is
        // then fixed.
        m_Toggle.gameObject.SetActive(!IsTurnTableAutoConfirm());
        m_OKCallBack = okCallBack;
        m_CancelCallBack = cancelCallBack;
    }

    private void OnConfirmedClicked()
    {
        PlayerPrefs.SetInt(m_Key, m_Toggle.isOn ? 1 : 0);
    }

    public bool IsTurnTableAutoConfirm()
    {
        return PlayerPrefs.GetInt(m_Key, 0) != 0;
    }

    public void OnClickOkBtn()
    {
        UILobby.Current.GoBack();
        // The toggle is written only while auto-confirm is off, so a saved 1 is never overwritten
        // with 0 here.
        if (!IsTurnTableAutoConfirm())
        {
            OnConfirmedClicked();
        }
        if (m_OKCallBack != null) m_OKCallBack.Invoke();
    }

    public void OnClickCancelBtn()
    {
        UILobby.Current.GoBack();
        if (m_CancelCallBack != null) m_CancelCallBack.Invoke();
    }
}
