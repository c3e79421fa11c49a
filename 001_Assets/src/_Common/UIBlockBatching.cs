/*
 * Pools instances per prefab. m_Instance2Prefab records which prefab made each instance, and
 * m_Pool holds hidden instances by prefab. Arrange releases active items past count or made from
 * another prefab, then AddRange tops the list up with pooled or new instances. Release hides
 * instances of a known prefab and destroys any others.
 */
using System.Collections.Generic;
using UnityEngine;

// Keeps a list's item objects under this transform: Arrange/AddRange show as many instances of a template as
// there are items (m_ActiveObjects, in order), reusing the ones hidden by an earlier Arrange or Clear.
public class UIBlockBatching : MonoBehaviour
{
    public List<GameObject> m_ActiveObjects = new List<GameObject>();

    private Dictionary<GameObject, GameObject> m_Instance2Prefab = new Dictionary<GameObject, GameObject>();
    private Dictionary<GameObject, Stack<GameObject>> m_Pool = new Dictionary<GameObject, Stack<GameObject>>();

    public int Count
    {
        get { return m_ActiveObjects.Count; }
    }

    public List<GameObject> Arrange(int count, GameObject prefab)
    {
        // Walking backward keeps indices valid while Release removes entries: with 5 active,
        // Arrange(3, same prefab) releases indices 4 and 3, then AddRange(0) adds none.
        for (int i = m_ActiveObjects.Count - 1; i >= 0; i--)
        {
            GameObject prefabOf;
            if (i >= count || !m_Instance2Prefab.TryGetValue(m_ActiveObjects[i], out prefabOf) || prefabOf != prefab)
                Release(i);
        }
        return AddRange(count - m_ActiveObjects.Count, prefab);
    }

    public List<GameObject> AddRange(int count, GameObject prefab)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject inst = null;
            Stack<GameObject> pool;
            if (m_Pool.TryGetValue(prefab, out pool))
            {
                // Pooled instances destroyed elsewhere compare equal to null in Unity and are
                // popped past.
                while (inst == null && pool.Count > 0)
                    inst = pool.Pop();
            }
            if (inst == null)
            {
                inst = Instantiate(prefab, transform, false);
                m_Instance2Prefab[inst] = prefab;
            }
            // SetAsLastSibling puts each added item last under this transform, so reused items
            // appear in the order they are added to m_ActiveObjects.
            inst.transform.SetAsLastSibling();
            inst.SetActive(true);
            m_ActiveObjects.Add(inst);
        }
        return m_ActiveObjects;
    }

    public void Clear()
    {
        for (int i = m_ActiveObjects.Count - 1; i >= 0; i--)
            Release(i);
    }

    private void Release(int index)
    {
        GameObject inst = m_ActiveObjects[index];
        m_ActiveObjects.RemoveAt(index);
        // An instance already destroyed is only dropped from the active list, not pooled.
        if (inst == null)
            return;
        GameObject prefab;
        if (m_Instance2Prefab.TryGetValue(inst, out prefab))
        {
            inst.SetActive(false);
            Stack<GameObject> pool;
            if (!m_Pool.TryGetValue(prefab, out pool))
            {
                pool = new Stack<GameObject>();
                m_Pool[prefab] = pool;
            }
            pool.Push(inst);
        }
        else
        {
            Destroy(inst);
        }
    }
}
