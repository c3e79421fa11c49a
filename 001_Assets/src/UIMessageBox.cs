/*
 * Shows a message popup in one of two button modes and turns its button clicks into the caller's
 * callbacks. Show asks the lobby to pop this popup up, then gives the info to the UIMessageBox on
 * whatever popup the lobby now reports as current, so the shown instance receives it. SetInfo
 * stores the info, sets the texts and picks the visible buttons. OK and Yes both lead to the
 * confirm handler, and No and close lead to the cancel handler. Close clears the stored info, goes
 * back, then runs the chosen callback.
 */
using UnityEngine;
using UnityEngine.UI;

// The lobby's message box: a popup showing a title, a message and OK or Yes/No buttons, calling back
// the confirm or cancel handler of the MessageBoxInfo it was shown with.
[RequireComponent(typeof(UIPopup))]
public class UIMessageBox : MonoBehaviour {
    public enum Mode {
        ShowOK,
        ShowYesNo
    }

    public class MessageBoxInfo {
        public Mode ShowMode;
        public string Message;
        public string Title;
        public string OK;
        public string Yes;
        public string No;
        public Delegates.VoidCallback OnConfirm;
        public Delegates.VoidCallback OnCancel;
        public bool ShowCloseButton = true;
    }

    public Text m_Title;
    public Text m_Message;
    public Button m_ButtonOK;
    public Button m_ButtonYes;
    public Button m_ButtonNo;
    public Button m_ButtonClose;

    MessageBoxInfo m_Info;

    /// <summary>
    /// Listeners are wired once per instance, so OK and Yes share the confirm path in both modes;
    /// only visibility decides which one the player can reach.
    /// </summary>
    void Awake() {
        m_ButtonOK.onClick.AddListener(OnConfirm);
        m_ButtonYes.onClick.AddListener(OnConfirm);
        m_ButtonNo.onClick.AddListener(OnCancel);
        m_ButtonClose.onClick.AddListener(OnCancel);
    }

    // Pops the box (or the lobby's runtime instance of it) up with the info.
    public void Show(MessageBoxInfo info) {
        UILobby.Current.Popup(GetComponent<UIPopup>());
        UIPopup popup = UILobby.Current.CurrentPopup();
        // If the lobby has no current popup, or that popup has no UIMessageBox, the info is
        // dropped and nothing is shown with it.
        UIMessageBox box = popup != null ? popup.GetComponent<UIMessageBox>() : null;
        if (null != box) {
            box.SetInfo(info);
        }
    }

    void SetInfo(MessageBoxInfo info) {
        m_Info = info;
        m_Title.text = info.Title;
        m_Message.text = info.Message;
        bool yesNo = info.ShowMode == Mode.ShowYesNo;
        m_ButtonOK.gameObject.SetActive(!yesNo);
        m_ButtonYes.gameObject.SetActive(yesNo);
        m_ButtonNo.gameObject.SetActive(yesNo);
        m_ButtonClose.gameObject.SetActive(info.ShowCloseButton);
        SetButtonText(m_ButtonOK, info.OK);
        SetButtonText(m_ButtonYes, info.Yes);
        SetButtonText(m_ButtonNo, info.No);
    }

    /// <summary>
    /// A null or empty text keeps the button's existing label: Yes = null leaves whatever text the
    /// Yes button already shows.
    /// </summary>
    static void SetButtonText(Button button, string text) {
        Text label = button.GetComponentInChildren<Text>(true);
        if (null != label && !string.IsNullOrEmpty(text)) {
            label.text = text;
        }
    }

    public void OnConfirm() {
        Close(m_Info != null ? m_Info.OnConfirm : null);
    }

    public void OnCancel() {
        Close(m_Info != null ? m_Info.OnCancel : null);
    }

    void Close(Delegates.VoidCallback callback) {
        // Info is cleared before the callback runs, so a second click finds no info and calls
        // nothing, while a callback that shows another box keeps that box's new info.
        m_Info = null;
        GetComponent<UIPopup>().GoBack();
        if (null != callback) {
            callback();
        }
    }
}
