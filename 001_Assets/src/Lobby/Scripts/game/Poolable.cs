using UnityEngine;

/// <summary>
/// Marks an object that PoolSpawner reuses, and lets it put itself away.
/// </summary>
public class Poolable : MonoBehaviour
{
    public void DeSpawn()
    {
        PoolSpawner.DeSpawn(gameObject);
    }
}
