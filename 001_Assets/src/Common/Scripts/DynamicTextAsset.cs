using System;
using UnityEngine;

// A text asset a component refers to (a table, a binding script): the one set on it (m_Initial), or the one
// under Resources named by m_Path, loaded when first asked for. A downloaded update could stand in for it
// (AsTextAsset, which UIDataBinder tells apart from m_Initial); none is downloaded here.
[Serializable]
public class DynamicTextAsset
{
    public TextAsset m_Initial;
    public string m_Path;

    public TextAsset AsTextAsset
    {
        get
        {
            if (m_Initial == null && !string.IsNullOrEmpty(m_Path))
                m_Initial = Resources.Load<TextAsset>(m_Path);
            return m_Initial;
        }
    }

    public string text
    {
        get
        {
            TextAsset asset = AsTextAsset;
            return asset != null ? asset.text : string.Empty;
        }
    }
}
