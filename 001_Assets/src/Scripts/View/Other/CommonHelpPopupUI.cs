/*
 * Shows a help popup. Show looks up a help entry by id and pushes the prefab as the lobby's
 * current popup. It then fills the title and body, stores an optional callback, and sets vertical
 * scrolling and the scroll bar from the two flags. CloseCallBack later invokes that callback if
 * one was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonHelpPopupUI : MonoBehaviour
{
    public Text m_TileText;
    public Text m_ContentText;

    public UIScrollRect m_ScrollView;
    public GameObject m_ScrollBar;
    private Delegates.VoidCallback CompleteCallBack;

    public static CommonHelpPopupUI Show(CommonHelpPopupUI prefab, int descriptionID, bool useScrollView = true, bool useScrollBar = true, Delegates.VoidCallback completeCallBack = null)
    {
        HelpDescriptionTableInfo tableInfo = LocalResources.HelpDescriptionTable.Find(descriptionID);
        if (tableInfo == null)
        {
            Debugger.LogError("HelpDescription is not found.");
        }

        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());

        CommonHelpPopupUI ret = UILobby.Current.CurrentPopup().GetComponent<CommonHelpPopupUI>();

        ret.m_TileText.text = tableInfo.Title;
        ret.m_ContentText.text = tableInfo.Description;
        ret.CompleteCallBack = completeCallBack;

        // useScrollView only affects vertical scrolling. The scroll bar's visibility is set
        // separately from useScrollBar.
        ret.m_ScrollView.vertical = useScrollView;
        ret.m_ScrollBar.SetActive(useScrollBar);
        return ret;
    }

    public void CloseCallBack()
    {
        if (CompleteCallBack != null)
        {
            CompleteCallBack();
        }
    }
}
