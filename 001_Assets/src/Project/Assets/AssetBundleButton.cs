using UnityEngine;

// A button that opens a UI kept in its own bundle (m_Prefab, loaded when first needed) as a page or popup.
public class AssetBundleButton : MonoBehaviour
{
    public DynamicPrefab m_Prefab;

    public void onClickBtn()
    {
        GameObject prefab = m_Prefab.gameObject;
        if (prefab == null)
            return;
        if (prefab.GetComponent<UIPage>() != null)
            UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
        else if (prefab.GetComponent<UIPopup>() != null)
            UILobby.Current.Popup(prefab.GetComponent<UIPopup>());
    }
}
