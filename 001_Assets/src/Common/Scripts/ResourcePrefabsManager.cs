/*
 * Loads the DynamicPrefab for each OpenModuleType through a ResourcePrefab handle asset and keeps
 * it in a static map that PreLoad, IsPreload and Release work on. GetPath joins the type's
 * PrefixPath and Name, and Resources.Load fetches the handle, whose m_Prefab is cached. GetUIPage
 * and GetUIPopup build on GetOrLoadPrefab and log an error when the prefab or its As result is
 * null.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;

public class ResourcePrefab : MonoBehaviour
{
    public DynamicPrefab m_Prefab;

    /// <summary>
    /// Hides MonoBehaviour.gameObject so callers get the referenced prefab's object, or null when
    /// none is set.
    /// </summary>
    public new GameObject gameObject
    {
        get
        {
            if (m_Prefab != null)
            {
                return m_Prefab.gameObject;
            }
            return null;
        }
    }
}

public class ResourcePrefabsManager
{
    private static Dictionary<OpenModuleType, DynamicPrefab> m_Prefabs = new Dictionary<OpenModuleType, DynamicPrefab>();

    public static void PreLoad(OpenModuleType type)
    {
        if (!m_Prefabs.ContainsKey(type))
        {
            GetOrLoadPrefab(type);
        }
    }

    public static bool IsPreload(OpenModuleType type)
    {
        return m_Prefabs.ContainsKey(type);
    }

    public static void ReleaseAll()
    {
    }

    /// <summary>
    /// Only drops the map entry; the next request loads the handle again.
    /// </summary>
    public static void Release(OpenModuleType type)
    {
        if (m_Prefabs.ContainsKey(type))
        {
            m_Prefabs.Remove(type);
        }
    }

    public static DynamicPrefab GetOrLoadPrefab(GameMessages.OpenModuleType type)
    {
        DynamicPrefab wndObj = null;
        if (!m_Prefabs.TryGetValue(type, out wndObj))
        {
            ResourcePrefabInfo info = LocalResources.GetResourcePrefabInfo(type);
            string path = GetPath(info);

            ResourcePrefab prefabHandle = Resources.Load<ResourcePrefab>(path);
            if (prefabHandle != null)
            {
                wndObj = prefabHandle.m_Prefab;
            }

            // Failures are not cached, so every later call retries the load and logs again.
            if (wndObj == null)
            {
                Debugger.LogWarning("ResourcePrefabManager Load Prefab error " + path);
            }
            else
            {
                m_Prefabs[type] = wndObj;

                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("Load Prefab " + type);
                }
            }
        }
        return wndObj;
    }

    public static UIPage GetUIPage(GameMessages.OpenModuleType type)
    {
        DynamicPrefab wndObj = GetOrLoadPrefab(type);
        UIPage page = wndObj != null ? wndObj.As<UIPage>() : null;
        if (page == null)
        {
            Debugger.LogError(string.Format("Prefab {0} is not a uipage ", type.ToString()));
        }

        return page;
    }

    public static UIPopup GetUIPopup(GameMessages.OpenModuleType type)
    {
        DynamicPrefab wndObj = GetOrLoadPrefab(type);
        UIPopup popup = wndObj != null ? wndObj.As<UIPopup>() : null;
        if (popup == null)
        {
            Debugger.LogError(string.Format("Prefab {0} is not a uipage ", type.ToString()));
        }

        return popup;
    }

    public static string GetPath(ResourcePrefabInfo info)
    {
        if (info == null)
        {
            return string.Empty;
        }

        return string.Format("{0}{1}", info.PrefixPath, info.Name);
    }
}
