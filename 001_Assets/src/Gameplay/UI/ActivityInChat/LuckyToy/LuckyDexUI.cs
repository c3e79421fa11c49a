/*
 * Opens on the first tab each time the UI is entered.
 */
using UnityEngine;

public class LuckyDexUI : UIEventListener
{
    public UITabPage m_UITabPage;

    public override void OnEnterUI(int param = 0)
    {
        m_UITabPage.SetSelectedTabIndex(0);
    }
}
