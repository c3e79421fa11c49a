using System;
using UnityEngine;

// A text asset a component refers to (a table, a binding script). A downloaded update could stand in for the one
// set on the component (AsTextAsset, which UIDataBinder tells apart from m_Initial); none is downloaded here.
[Serializable]
public class DynamicTextAsset
{
    public TextAsset m_Initial;

    public TextAsset AsTextAsset
    {
        get { return m_Initial; }
    }

    public string text
    {
        get { return m_Initial != null ? m_Initial.text : string.Empty; }
    }
}
