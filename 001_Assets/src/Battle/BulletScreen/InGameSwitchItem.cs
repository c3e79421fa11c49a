using UnityEngine;
using UnityEngine.UI;

public class InGameSwitchItem : MonoBehaviour {

    [HideInInspector]
    public uint m_RoleID;
    public Text m_NameText;

    /// <summary>
    /// Stores the role id and writes the given name into m_NameText.
    /// </summary>
    public void SetInfo(uint roleID,string name)
    {
        m_RoleID = roleID;
        m_NameText.text = name;
    }
}
