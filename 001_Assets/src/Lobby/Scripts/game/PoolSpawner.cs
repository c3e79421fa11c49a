/*
 * Keeps one stack of inactive instances per prefab and a map from each instance to its prefab.
 * Spawn and DeSpawn share both structures, so only objects that Spawn made are ever pooled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances of a prefab kept for reuse: Spawn takes a put-away one (or makes one), DeSpawn puts it away
/// (its components get OnDeSpawn first). An object not made here is destroyed instead.
/// </summary>
public static class PoolSpawner
{
    private static readonly Dictionary<GameObject, Stack<GameObject>> m_Pools = new Dictionary<GameObject, Stack<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> m_PrefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Transform parent = null)
    {
        if (prefab == null)
            return null;

        Stack<GameObject> pool;
        if (m_Pools.TryGetValue(prefab, out pool))
        {
            while (pool.Count > 0)
            {
                GameObject go = pool.Pop();
                // An instance destroyed while it sat in the pool compares equal to null; its map
                // entry is dropped and the next instance is tried.
                if (go == null)
                {
                    m_PrefabOf.Remove(go);
                    continue;
                }
                go.transform.SetParent(parent, false);
                go.SetActive(true);
                return go;
            }
        }

        // When the pool is empty or missing, a new instance is made and recorded so that DeSpawn
        // can return it.
        GameObject inst = Object.Instantiate(prefab, parent);
        inst.SetActive(true);
        m_PrefabOf[inst] = prefab;
        return inst;
    }

    public static void DeSpawn(GameObject go)
    {
        if (go == null)
            return;

        GameObject prefab;
        if (!m_PrefabOf.TryGetValue(go, out prefab))
        {
            Object.Destroy(go);
            return;
        }

        go.SendMessage("OnDeSpawn", SendMessageOptions.DontRequireReceiver);
        go.SetActive(false);

        Stack<GameObject> pool;
        if (!m_Pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            m_Pools.Add(prefab, pool);
        }
        // Keeps one object from being pooled twice, which would hand it to two Spawn calls.
        if (!pool.Contains(go))
            pool.Push(go);
    }
}
