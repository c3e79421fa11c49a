/*
 * Gives each MonoBehaviour subclass one shared instance: the getter reuses a cached or scene-found
 * component, or else creates a GameObject named after the type. Once any instance of that T is
 * destroyed, the getter returns null for the rest of the run.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T instance
    {
        get
        {
            if (applicationIsQuitting)
                return null;

            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    string name = typeof(T).Name;
                    GameObject singleton = new GameObject(name);
                    m_Instance = singleton.AddComponent<T>();
                }
            }

            return m_Instance;
        }
    }

    protected virtual void OnApplicationQuit()
    {
        m_Instance = null;
    }

    void OnDestroy()
    {
        applicationIsQuitting = true;
    }
    private static bool applicationIsQuitting = false;
}
