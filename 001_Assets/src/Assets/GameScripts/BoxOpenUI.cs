/*
 * OpenBoxByTypeID sends the request. When the server answers, it moves the lobby to this page and
 * fills the page through SetInfo with the returned items. The completion callback waits in
 * m_OnComplete from SetInfo until OnClose goes back and runs it.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

// The page that opens a reward box: asks the server to open it (OpenBoxByTypeID) and shows the box and the
// items that came out of it; closing it calls back whoever opened it.
[RequireComponent(typeof(UIPage))]
public class BoxOpenUI : MonoBehaviour
{
    public BoxSprite m_Box;
    public Text m_BoxName;
    public UIBlockBatching m_ItemBatching;
    public DropItemUI m_ItemTemplate;

    private Delegates.VoidCallback m_OnComplete;

    public static void OpenBoxByTypeID(BoxOpenUI boxOpenUI, int boxID, BoxType type, Delegates.VoidCallback onComplete = null)
    {
        HttpRequestBoxOpenByTypeID request = new HttpRequestBoxOpenByTypeID();
        request.boxID = boxID;
        request.boxType = (int)type;
        GameHttpManager.Inst.Send<HttpResponseBoxOpenByTypeID>(request, response =>
        {
            // SetInfo is called on the BoxOpenUI of whatever page the lobby shows after GoToPage,
            // not directly on the boxOpenUI argument.
            UILobby.Current.GoToPage(boxOpenUI.GetComponent<UIPage>());
            UILobby.Current.CurrentPage().GetComponent<BoxOpenUI>().SetInfo(boxID, response.itemList, onComplete);
        });
    }

    public void SetInfo(int boxID, ItemInfo[] items, Delegates.VoidCallback onComplete)
    {
        m_OnComplete = onComplete;
        m_Box.SetBoxId(boxID);
        m_Box.OpenBox();
        BoxInfo info = LocalResources.BoxTable.Get(boxID);
        m_BoxName.text = info != null ? info.Name : string.Empty;
        // A null item list counts as empty: Arrange gets 0 and no DropItemUI is filled.
        int count = items != null ? items.Length : 0;
        m_ItemBatching.Arrange(count, m_ItemTemplate.gameObject);
        for (int i = 0; i < count; i++)
            m_ItemBatching.m_ActiveObjects[i].GetComponent<DropItemUI>().SetInfo(items[i]);
    }

    public void OnClose()
    {
        // The callback is cleared before GoBack and before it runs, so a second OnClose does not
        // call it again, nor does one triggered from inside the callback.
        Delegates.VoidCallback onComplete = m_OnComplete;
        m_OnComplete = null;
        GetComponent<UIPage>().GoBack();
        if (onComplete != null)
            onComplete();
    }
}
