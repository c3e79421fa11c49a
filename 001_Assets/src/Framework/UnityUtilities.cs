using UnityEngine;

public static class UnityUtilities
{
    /// <summary>Puts an object and everything under it on a layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null)
            return;
        go.layer = layer;
        Transform transform = go.transform;
        for (int i = 0; i < transform.childCount; i++)
            SetLayer(transform.GetChild(i).gameObject, layer);
    }
}
