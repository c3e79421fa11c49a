using System;
using UnityEngine;

// A prefab a component refers to: the one set on it (m_Initial), or else the one loaded from Resources by
// m_Path when first asked for.
[Serializable]
public class DynamicPrefab
{
    public GameObject m_Initial;
    public string m_Path;

    [NonSerialized]
    private GameObject m_Loaded;

    public GameObject gameObject
    {
        get
        {
            if (m_Initial != null)
                return m_Initial;
            if (m_Loaded == null && !string.IsNullOrEmpty(m_Path))
                m_Loaded = Resources.Load<GameObject>(m_Path);
            return m_Loaded;
        }
    }

    public T As<T>() where T : Component
    {
        GameObject go = gameObject;
        return go != null ? go.GetComponent<T>() : null;
    }
}
