using UnityEngine;
using UnityEngine.UI;

// Popup showing a skin the player has just got (its name, picture and how many); the callback runs when it closes.
[RequireComponent(typeof(UIPopup))]
public class GainNewRoleUI : MonoBehaviour
{
    public Text m_Name;
    public Image m_Icon;
    public Text m_Count;

    public static void ShowGainNewRole(GainNewRoleUI gainNewRoleUI, int skinID, Delegates.VoidCallback onClose, int count = 1)
    {
        UILobby.Current.Popup(gainNewRoleUI.GetComponent<UIPopup>());
        UIPopup popup = UILobby.Current.CurrentPopup();
        popup.OnCloseOnce = onClose;
        popup.GetComponent<GainNewRoleUI>().SetInfo(skinID, count);
    }

    private void SetInfo(int skinID, int count)
    {
        SkinInfo info = LocalResources.SkinTable.Get(skinID);
        m_Name.text = info != null ? info.Name : string.Empty;
        m_Icon.sprite = info != null ? SpriteSource.Inst.FindSprite(info.ShopIcon) : null;
        m_Count.text = count > 1 ? "x" + count : string.Empty;
    }

    public void OnClose()
    {
        GetComponent<UIPopup>().GoBack();
    }
}
