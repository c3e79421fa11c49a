/*
 * SetInfo shows the unlock button for a box that is not yet active, and the open button only for
 * an active box whose cdEndTimestamp has passed. Unlocking stores the server's new end time and
 * closes with TIMING. Opening closes with OPENED, then shows BoxOpenUI with the returned items.
 * Close goes back before it notifies the owner.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

// Popup about a won box waiting in its slot: unlock it (its timer starts) or, once unlocked and the time is up,
// open it; the owner hears the box's new state (TIMING or OPENED).
[RequireComponent(typeof(UIPopup))]
public class BoxUnLockUI : MonoBehaviour
{
    public const int TIMING = 1;
    public const int OPENED = 2;

    public BoxSprite m_Box;
    public Text m_BoxName;
    public Text m_BoxDesc;
    public GameObject m_UnlockButton;
    public GameObject m_OpenButton;
    public BoxOpenUI m_BoxOpenUI;

    private BoxInfo m_Info;
    private BoxItemInfo m_BoxItem;
    private Delegates.IntCallback m_OnStateChanged;

    public void SetInfo(BoxInfo info, BoxItemInfo boxItem, Delegates.IntCallback onStateChanged, bool inGame)
    {
        m_Info = info;
        m_BoxItem = boxItem;
        m_OnStateChanged = onStateChanged;
        m_Box.SetBoxId(boxItem.boxID);
        m_BoxName.text = info != null ? info.Name : string.Empty;
        m_BoxDesc.text = info != null ? info.Desc : string.Empty;
        m_UnlockButton.SetActive(!boxItem.isActive);
        // Example: with isActive true, cdEndTimestamp 100 and Now 99, both buttons are hidden; at
        // Now 100 the open button shows.
        m_OpenButton.SetActive(boxItem.isActive && boxItem.cdEndTimestamp <= UtcTimeStamp.Now);
    }

    public void OnUnlockClicked()
    {
        HttpRequestBoxUnlock request = new HttpRequestBoxUnlock();
        request.boxPosition = m_BoxItem.boxPosition;
        GameHttpManager.Inst.Send<HttpResponseBoxUnlock>(request, response =>
        {
            m_BoxItem.cdEndTimestamp = response.cdEndTimestamp;
            Close(TIMING);
        });
    }

    public void OnOpenClicked()
    {
        HttpRequestBoxOpenByPosition request = new HttpRequestBoxOpenByPosition();
        request.boxPosition = m_BoxItem.boxPosition;
        // boxID is read before the request, so the callback uses the box that was clicked even if
        // SetInfo changes m_BoxItem in the meantime.
        int boxID = m_BoxItem.boxID;
        GameHttpManager.Inst.Send<HttpResponseBoxOpenByPosition>(request, response =>
        {
            Close(OPENED);
            UILobby.Current.GoToPage(m_BoxOpenUI.GetComponent<UIPage>());
            UILobby.Current.CurrentPage().GetComponent<BoxOpenUI>().SetInfo(boxID, response.itemList, null);
        });
    }

    private void Close(int state)
    {
        GetComponent<UIPopup>().GoBack();
        if (m_OnStateChanged != null)
            m_OnStateChanged(state);
    }
}
