/*
 * Looks prefabs up by name, searching m_Items first and then Resources. Each result is cached in
 * m_Lookup. Inst creates an instance on a new GameObject if none has woken yet.
 */
using System.Collections.Generic;
using UnityEngine;

// Finds the prefabs spawned by name (effects, wings, tail pipes): among the ones set on it, else from Resources by that name.
public class PrefabSource : MonoBehaviour
{
    private static PrefabSource s_Inst;

    public GameObject[] m_Items;

    private Dictionary<string, GameObject> m_Lookup;

    public static PrefabSource Inst
    {
        get
        {
            if (s_Inst == null)
                s_Inst = new GameObject("PrefabSource").AddComponent<PrefabSource>();
            return s_Inst;
        }
    }

    private void Awake()
    {
        // An instance that wakes replaces the current Inst, and the m_Items searched become its
        // own.
        s_Inst = this;
    }

    public GameObject FindPrefab(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        // Built once on the first call; m_Items edited afterwards are ignored, and when two items
        // share a name the later one wins.
        if (m_Lookup == null)
        {
            m_Lookup = new Dictionary<string, GameObject>();
            if (m_Items != null)
            {
                for (int i = 0; i < m_Items.Length; i++)
                {
                    if (m_Items[i] != null)
                        m_Lookup[m_Items[i].name] = m_Items[i];
                }
            }
        }
        GameObject item;
        if (!m_Lookup.TryGetValue(name, out item))
        {
            item = Resources.Load<GameObject>(name);
            // The result is cached even when it is null, so a name missing from Resources stays
            // null without a second load.
            m_Lookup[name] = item;
        }
        return item;
    }
}
