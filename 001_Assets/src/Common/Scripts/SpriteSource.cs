/*
 * Resolves sprites by name from m_Items or else Resources. Every answer is cached in m_Lookup.
 * Inst lazily creates an instance when none exists.
 */
using System.Collections.Generic;
using UnityEngine;

// Finds the sprites the UI shows by name (icons, frames): among the ones set on it, else from Resources by that name.
public class SpriteSource : MonoBehaviour
{
    private static SpriteSource s_Inst;

    public Sprite[] m_Items;

    private Dictionary<string, Sprite> m_Lookup;

    public static SpriteSource Inst
    {
        get
        {
            if (s_Inst == null)
                s_Inst = new GameObject("SpriteSource").AddComponent<SpriteSource>();
            return s_Inst;
        }
    }

    private void Awake()
    {
        // The most recently woken instance becomes Inst, and its m_Items are searched from then
        // on.
        s_Inst = this;
    }

    public Sprite FindSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        // The lookup is filled from m_Items on first use only; a duplicate name keeps the later
        // sprite.
        if (m_Lookup == null)
        {
            m_Lookup = new Dictionary<string, Sprite>();
            if (m_Items != null)
            {
                for (int i = 0; i < m_Items.Length; i++)
                {
                    if (m_Items[i] != null)
                        m_Lookup[m_Items[i].name] = m_Items[i];
                }
            }
        }
        Sprite item;
        if (!m_Lookup.TryGetValue(name, out item))
        {
            item = Resources.Load<Sprite>(name);
            // Misses are cached as well, null included, so each name is loaded from Resources at
            // most once.
            m_Lookup[name] = item;
        }
        return item;
    }
}
