using System;
using UnityEngine;

// A text asset a component refers to: the one set on it (m_Initial), or else the one loaded from
// Resources by m_Path when first asked for.
[Serializable]
public class DynamicTextAsset
{
    public TextAsset m_Initial;
    public string m_Path;

    [NonSerialized]
    private TextAsset m_Loaded;

    public TextAsset AsTextAsset
    {
        get
        {
            if (m_Initial != null)
                return m_Initial;
            if (m_Loaded == null && !string.IsNullOrEmpty(m_Path))
                m_Loaded = Resources.Load<TextAsset>(m_Path);
            return m_Loaded;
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
