/*
 * Popup that shows a title and a text and runs an optional callback when closed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPopup))]
public class CommonHelpUI : UIEventListener {

    [SerializeField]
    Text m_Title;
    [SerializeField]
    Text m_Text;

    Delegates.VoidCallback onCloseCallBack;
    public void SetMessage(string title, string text)
    {
        m_Title.text = title;
        m_Text.text = text;
    }

    /// <summary>
    /// Pushes the prefab's UIPopup through UILobby, then takes CommonHelpUI from the current popup,
    /// so the returned object is the displayed instance rather than the prefab.
    /// </summary>
    public static CommonHelpUI Show(CommonHelpUI prefab, Delegates.VoidCallback onClose = null)
    {
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
        CommonHelpUI ui = UILobby.Current.CurrentPopup().GetComponent<CommonHelpUI>();
        ui.onCloseCallBack = onClose;

        return ui;
    }
    /// <summary>
    /// The close callback runs before GoBack dismisses the popup.
    /// </summary>
    public void Close()
    {
        if (onCloseCallBack != null)
            onCloseCallBack();
        transform.GetComponent<UIPopup>().GoBack();
    }
}
