/*
 * Shows a yes/no prompt with texts and callbacks that the caller supplies through SetInfo. The
 * static CanWarning flag is shared by every instance, and OnYes sets it to the inverse of the
 * toggle, so ticking the toggle and answering yes turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 段位赛加锁的皮肤提示界面。
/// </summary>
public class GradeLockedInEveningConfirmUI : MonoBehaviour
{
    public static bool CanWarning = true;

    public Text m_ContentText;
    public Text m_YesText;
    public Text m_NoText;
    public Toggle m_Toggle;
    private Delegates.VoidCallback m_OnYesCallback;
    private Delegates.VoidCallback m_OnNoCallback;

    public void SetInfo(string msg, string yesMsg, string noMsg, Delegates.VoidCallback onYes, Delegates.VoidCallback onNo)
    {
        m_ContentText.text = msg;
        m_YesText.text = yesMsg;
        m_NoText.text = noMsg;
        m_OnYesCallback = onYes;
        m_OnNoCallback = onNo;
    }

    public void OnYes()
    {
        if (m_OnYesCallback != null)
        {
            m_OnYesCallback();
        }

        // Set after the callback has run, so the callback still sees the previous value.
        CanWarning = !m_Toggle.isOn;
    }

    public void OnNo()
    {
        if (m_OnNoCallback != null)
        {
            m_OnNoCallback();
        }
        // Only the no path calls GoBack here; OnYes does not close the panel itself.
        UILobby.Current.GoBack();
    }
}
