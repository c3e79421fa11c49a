/*
 * Looks materials up by name, first among m_Items and then through Resources.Load. Each answer is
 * kept in m_Lookup, so a name is resolved once. Inst makes a bare instance on its own object when
 * none exists yet.
 */
using System.Collections.Generic;
using UnityEngine;

// Finds the materials set by name on renderers: among the ones set on it, else from Resources by that name.
public class MaterialSource : MonoBehaviour
{
    private static MaterialSource s_Inst;

    public Material[] m_Items;

    private Dictionary<string, Material> m_Lookup;

    public static MaterialSource Inst
    {
        get
        {
            if (s_Inst == null)
                s_Inst = new GameObject("MaterialSource").AddComponent<MaterialSource>();
            return s_Inst;
        }
    }

    private void Awake()
    {
        // Whichever instance wakes last becomes Inst, so a scene instance takes over with its own
        // m_Items.
        s_Inst = this;
    }

    public Material FindMaterial(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        // The table is built on the first lookup only, so later changes to m_Items are not seen.
        // Items that share a name keep the last one.
        if (m_Lookup == null)
        {
            m_Lookup = new Dictionary<string, Material>();
            if (m_Items != null)
            {
                for (int i = 0; i < m_Items.Length; i++)
                {
                    if (m_Items[i] != null)
                        m_Lookup[m_Items[i].name] = m_Items[i];
                }
            }
        }
        Material item;
        if (!m_Lookup.TryGetValue(name, out item))
        {
            item = Resources.Load<Material>(name);
            // A miss is stored too, even when Resources.Load returns null, so Resources is asked
            // at most once per name.
            m_Lookup[name] = item;
        }
        return item;
    }
}
