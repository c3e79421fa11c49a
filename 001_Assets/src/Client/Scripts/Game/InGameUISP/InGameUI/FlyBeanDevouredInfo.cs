/*
 * Holds a devoured fly bean's config with start and end times; duration is their difference.
 */
using UnityEngine;

[System.Serializable]
public struct FlyBeanDevouredInfo
{
    public FlyBeanConfigInfo config;
    public float startTime;
    public float endTime;
    public float duration { get { return endTime - startTime; } }
}
