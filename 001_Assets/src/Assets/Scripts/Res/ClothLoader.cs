/*
 * Loads cloth prefabs from Resources asynchronously and caches them by path, through a lazily
 * created singleton that survives scene loads. Acquire answers from the cache at once; otherwise
 * it queues the callback under the path and starts at most one load per path. When that load
 * finishes, every queued callback receives the prefab. Skin IDs are turned into paths via
 * SkinTable, either for preloading without callbacks or for a player request that gets null when
 * the skin is not a cloth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothLoader : MonoBehaviour
{
    private static ClothLoader _Inst;

    /// <summary>
    /// The first access creates a GameObject marked DontDestroyOnLoad and adds this component;
    /// later accesses share that one instance.
    /// </summary>
    public static ClothLoader Inst
    {
        get
        {
            if (_Inst == null)
            {
                GameObject go = new GameObject("ClothLoader");
                DontDestroyOnLoad(go);
                _Inst = go.AddComponent<ClothLoader>();
            }
            return _Inst;
        }
    }

    Dictionary<string, GameObject> ClothCache = new Dictionary<string, GameObject>();
    /// <summary>
    /// Callbacks waiting on loads in progress, keyed by path; a key present here means a load
    /// coroutine is running for it.
    /// </summary>
    Dictionary<string, List<Delegates.ObjectCallback<GameObject>>> m_Pending = new Dictionary<string, List<Delegates.ObjectCallback<GameObject>>>();

    public bool IsClothLoaded(string clothName)
    {
        return ClothCache.ContainsKey(clothName);
    }

    /// <summary>
    /// Returns null for paths not yet loaded; unlike Acquire, it never starts a load.
    /// </summary>
    public GameObject GetClothPrefab(string clothName)
    {
        if (ClothCache.ContainsKey(clothName))
        {
            var clothGO = ClothCache[clothName];
            return clothGO;
        }

        return null;
    }
    
    /// <summary>
    /// 预加载皮肤，用于InGameManager
    /// </summary>
    /// <param name="clothIDs"></param>
    public void PreloadCloths(List<int> clothIDs)
    {
        for (int i = 0; i < clothIDs.Count; i++)
        {
            var skin = LocalResources.SkinTable.Get(clothIDs[i]);
            Acquire(skin.ClothHeadPath, null);
        }
    }

    /// <summary>
    /// 用于玩家获取
    /// </summary>
    /// <param name="skinID"></param>
    /// <param name="onComplete"></param>
    public void TryAcquire(int skinID, Delegates.ObjectCallback<GameObject> onComplete)
    {
        var skin = LocalResources.SkinTable.Get(skinID);

        if (skin != null && ClothManager.IsCloth(skin))
        {
            Acquire(skin.ClothHeadPath, onComplete);
        }
        else
        {
            onComplete?.Invoke(null);
        }
    }

    public void Acquire(string clothName, Delegates.ObjectCallback<GameObject> onComplete)
    {
        GameObject clothGO = null;
        // A null or empty name returns without calling onComplete.
        if (string.IsNullOrEmpty(clothName))
        {
            return;
        }

        if (ClothCache.TryGetValue(clothName, out clothGO))
        {
            onComplete?.Invoke(clothGO);
        }
        else if (m_Pending.ContainsKey(clothName))
        {
            // A repeat request for a path still loading joins its waiting list instead of starting
            // another load.
            m_Pending[clothName].Add(onComplete);
        }
        else
        {
            List<Delegates.ObjectCallback<GameObject>> callbackList = new List<Delegates.ObjectCallback<GameObject>>();
            callbackList.Add(onComplete);
            m_Pending.Add(clothName, callbackList);
            StartCoroutine(LoadClothAsync(clothName));
        }
    }

    IEnumerator LoadClothAsync(string clothName)
    {
        ResourceRequest req = Resources.LoadAsync(clothName);
        yield return req;
        if (req.isDone && (req.asset != null))
        {
            var assetGO = req.asset as GameObject;
            // Only an asset whose root has a ResourcePrefab component counts; cloth is then the
            // loaded asset object itself.
            var resourcePrefab = assetGO != null ? assetGO.GetComponent<ResourcePrefab>() : null;
            GameObject cloth = resourcePrefab != null ? resourcePrefab.gameObject : null;
            // On this failure path the waiting callbacks are dropped without being called.
            if (cloth == null)
            {
                Debugger.LogError("Load Cloth Error " + clothName);
                m_Pending.Remove(clothName);
                yield break;
            }

            // The prefab is cached before the callbacks run, so a callback that acquires the same
            // path is answered from the cache.
            ClothCache.Add(clothName, cloth);

            List<Delegates.ObjectCallback<GameObject>> callbackList = null;
            if (m_Pending.TryGetValue(clothName, out callbackList))
            {
                for (int i = 0; i < callbackList.Count; ++i)
                {
                    if (callbackList[i] != null)
                    {
                        callbackList[i](cloth);
                    }
                }
            }

            GameObject tmp = GameObject.Instantiate(cloth);
            GameObject.Destroy(tmp);

            m_Pending.Remove(clothName);
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("Load Cloth " + clothName);
            }
        }
        else
        {
            yield return null;
        }
    }
}
