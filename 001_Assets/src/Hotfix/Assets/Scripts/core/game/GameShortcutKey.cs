/*
 * Each frame, Escape opens the settings popup when no page or popup is showing, and otherwise goes
 * back one step in UILobby.
 */
using UnityEngine;

public class GameShortcutKey : MonoBehaviour
{

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UILobby.Current.CurrentPage() == null && UILobby.Current.CurrentPopup() == null)
            {
                UILobby.Current.Popup(m_SettingsUI);
            }
            else
            {
                UILobby.Current.GoBack();
            }
                
        }

    }

    public UIPopup m_SettingsUI;
}
