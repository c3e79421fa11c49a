/*
 * Loads textures by URL, reading a copy saved on local storage when one exists and downloading
 * otherwise. It keeps a small in-memory cache of the results, each entry holding the original and,
 * built on first demand, a copy combined with m_AlphaMask. Acquire answers from the cache, or
 * queues the callback in the pending map for the requested variant and starts
 * LoadFromCacheOrDownloadTexture. That coroutine fills the cache, answers both pending maps, then
 * saves fresh downloads to disk. Inst is set in Awake, so an instance must be in the scene before
 * Acquire is used.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class RemoteTextureManager : MonoBehaviour
{
    private class TexValue
    {
        public Texture2D texOriginal;
        public Texture2D texAlphaMasked;
    }
    public Texture2D m_AlphaMask;
    public static RemoteTextureManager Inst;
    public int m_MaxCacheCount = 10;
    private Dictionary<string, TexValue> m_Cache = new Dictionary<string, TexValue>();
    /// <summary>
    /// URLs in insertion order; the front entries are the ones evicted when the cache is trimmed.
    /// </summary>
    private List<string> m_CacheKey = new List<string>();
    private Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>> m_Pending 
        = new Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>>();
    private Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>> m_PendingAlphaMasked
           = new Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>>();

    private void Awake()
    {
        Inst = this;
    }

   
    private IEnumerator LoadFromCacheOrDownloadTexture(string url)
    {
        string _url = url;
        var filePath = LocalStorageManager.Inst.GetCachePath(url);
        bool useCached = File.Exists(filePath);

        {
            string wwwUrl = useCached ? ("file://" + filePath) : _url;
            using (WWW www = new WWW(wwwUrl))
            {
                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    if (Debugger.IsWarningLevel)
                    {
                        Debugger.LogWarning("RemoteTextureManager:" + www.error);
                    }
                    // A cached file that fails to load is deleted so the next request downloads
                    // again; waiting callbacks are dropped uncalled.
                    if(useCached)
                    {
                        LocalStorageManager.Inst.Delete(filePath);
                    }
                    m_Pending.Remove(url);
                    m_PendingAlphaMasked.Remove(url);
                    yield break;
                }

                Texture2D tex = www.texture;
                if (tex != null)
                {
                    TexValue val = new TexValue();
                    val.texOriginal = tex;

                    // Trims before adding: with m_MaxCacheCount 10 the cache can reach 11, and the
                    // next load removes the 5 oldest, then adds one, leaving 7. Unloading unused
                    // assets then frees textures no longer referenced.
                    if (m_Cache.Count > m_MaxCacheCount)
                    {
                        int halfMaxCount = m_MaxCacheCount / 2;
                        while (halfMaxCount-- > 0)
                        {
                            m_Cache.Remove(m_CacheKey[0]);
                            m_CacheKey.RemoveAt(0);
                        }
                        
                        Resources.UnloadUnusedAssets();
                    }
                    m_Cache[url] = val;
                    m_CacheKey.Add(url);

                    // One load serves both variants, so callers waiting for the masked and the
                    // plain texture of this URL are all answered.
                    InvokePending(url, m_Pending, val, false);
                    InvokePending(url, m_PendingAlphaMasked, val, true);


                    //cached if this download from net
                    if (!useCached && StorageUtil.GetAvailableStorageMB() > 50)
                    {
                        // delay more to prevent frame drops
                        yield return Yielders.EndOfFrame; 
                        // Saved under the path GetCachePath gave for this URL, so the next load of
                        // it reads from disk.
                        LocalStorageManager.Inst.Cache(filePath,www.bytes);
                        yield return Yielders.EndOfFrame; 
                    }
                }
            }
        }

        m_Pending.Remove(url);
        m_PendingAlphaMasked.Remove(url);
    }

    void InvokePending(string url, Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>> pending, TexValue val, bool useAlphaMask)
    {
        List<Delegates.ObjectCallback<Texture2D>> value = null;
        if (pending.TryGetValue(url, out value))
        {
            // The masked copy is built once and stored in the entry, so later requests reuse it.
            if (useAlphaMask && val.texAlphaMasked == null)
            {
                val.texAlphaMasked = TextureUtility.GenerateAlphaMaksedTexture(val.texOriginal, m_AlphaMask);
            }
            Texture2D actualTexture = useAlphaMask ? val.texAlphaMasked : val.texOriginal;

            for (int i = 0; i < value.Count; i++)
            {
                value[i](actualTexture);
            }

            value.Clear();
        }
    }

    Texture2D GetTexture(string url, bool useAlphaMask)
    {
        if (!m_Cache.ContainsKey(url))
        {
            return null;
        }

        TexValue material = m_Cache[url];
        if (useAlphaMask && material.texAlphaMasked == null)
        {
            material.texAlphaMasked = TextureUtility.GenerateAlphaMaksedTexture(material.texOriginal, m_AlphaMask);
        }
        return useAlphaMask ? material.texAlphaMasked : material.texOriginal;
    }

    public void Acquire(string url, bool useAlphaMask, Delegates.ObjectCallback<Texture2D> onComplete)
    {
            Texture2D tex = GetTexture(url, useAlphaMask);
            if (tex != null)
            {
                onComplete(tex);
            }
            else
            {
                // Each variant has its own pending map, so asking for the other variant of a URL
                // already loading starts a second load; the first one to finish answers both maps.
                Dictionary<string, List<Delegates.ObjectCallback<Texture2D>>> pending = useAlphaMask ? m_PendingAlphaMasked : m_Pending;
                if (pending.ContainsKey(url))
                {
                    pending[url].Add(onComplete);
                }
                else
                {
                    List<Delegates.ObjectCallback<Texture2D>> pendings = new List<Delegates.ObjectCallback<Texture2D>>();
                    pendings.Add(onComplete);

                    pending.Add(url, pendings);

                    StartCoroutine(LoadFromCacheOrDownloadTexture(url));
                }
            }
    }

}
