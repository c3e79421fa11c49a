using UnityEngine;

// Placeholder in a tab's content that instantiates the tab's page prefab under itself the first time the
// tab is shown, and hands the page's UIEventListeners to the lobby element holding the tab.
public class TabPageAnchor : MonoBehaviour
{
    public GameObject m_TabPage;

    private GameObject m_TabPageInst;

    public GameObject Initialize(UILobbyElement lobbyElement)
    {
        if (m_TabPageInst == null)
        {
            m_TabPageInst = Instantiate(m_TabPage, transform, false);
            lobbyElement.AddUIEventListeners(m_TabPageInst.GetComponentsInChildren<UIEventListener>(true));
        }

        return m_TabPageInst;
    }
}
