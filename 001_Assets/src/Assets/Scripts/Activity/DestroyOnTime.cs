using UnityEngine;

/// <summary>
/// Destroys its object m_Time seconds after it starts.
/// </summary>
public class DestroyOnTime : MonoBehaviour
{
    public float m_Time = 1f;

    private void Start()
    {
        Destroy(gameObject, m_Time);
    }
}
