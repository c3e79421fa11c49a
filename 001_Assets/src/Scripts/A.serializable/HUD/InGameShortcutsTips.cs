/*
 * Hides the shortcut tip on Awake, then shows or hides it on request.
 */
using UnityEngine;

public class InGameShortcutsTips : MonoBehaviour
{
    public GameObject m_ShortcutsTip;

	void Awake() 
    {
        m_ShortcutsTip.SetActive(false);
    }

    public void ShowTips()
    {
        m_ShortcutsTip.SetActive(true);
    }

    public void HideTips()
    {
        m_ShortcutsTip.SetActive(false);
    }
}
