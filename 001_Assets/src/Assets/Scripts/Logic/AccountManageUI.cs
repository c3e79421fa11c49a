using UnityEngine;

// The account page: its tabs (account safety, binding, ...) in one UITabPage.
[RequireComponent(typeof(UIPage))]
public class AccountManageUI : MonoBehaviour
{
    public UITabPage m_TabPage;

    /// <summary>
    /// The index goes straight to m_TabPage as the tab's position.
    /// </summary>
    public void OnTogglePage(int index)
    {
        m_TabPage.SetSelectedTabIndex(index);
    }
}
