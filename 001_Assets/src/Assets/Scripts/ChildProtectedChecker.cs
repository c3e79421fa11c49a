/*
 * Keeps a single instance across scene loads: the first to wake becomes Inst and, in play mode,
 * persists; any later copy destroys its own game object.
 */
using System;
using UnityEngine;

public class ChildProtectedChecker : MonoBehaviour
{
    [HideInInspector]
    public int proceeds = 100;
    public static ChildProtectedChecker Inst;

    private void Awake()
    {
        if (Inst != null)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            Inst = this;
            if (Application.isPlaying)
            {
                UnityEngine.Object.DontDestroyOnLoad(this);
            }
        }
    }
}
