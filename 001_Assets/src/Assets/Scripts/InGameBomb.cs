/*
 * Shows a timed bomb. SetBombInfo scales the particle transforms to the blast diameter, picks the
 * ring look from the owner, and starts a countdown. Update turns the remaining time into
 * progress-bar fill until the time runs out, then spawns the explosion effect at the bomb's
 * position. The timer runs on real time since startup, so time scaling does not slow it.
 */
using UnityEngine;


public class InGameBomb : MonoBehaviour
{
    public UIProgressBar m_ProgressBar;
    public Poolable m_ExplodeEffect;
    public Transform[] m_Particles;
    public UIStateItem m_RingItem;

    private float m_BombStartTime;
    private float m_BombTime;
    private bool m_BombStarted;

    /// <summary>
    /// Clearing the flag here keeps a despawned bomb from ticking until SetBombInfo starts it
    /// again.
    /// </summary>
    void OnDeSpawn()
    {
        m_BombStarted = false;
    }

    void Update()
    {
        if (m_BombStarted)
        {
            var bombTimeLeft = m_BombTime - (Time.realtimeSinceStartup - m_BombStartTime);
            if (bombTimeLeft <= 0f)
            {
                if (m_ExplodeEffect != null)
                {
                    var go = PoolSpawner.Spawn(m_ExplodeEffect.gameObject, null);
                    go.transform.position = transform.position;
                }

                // Clamped so the bar shows empty rather than a negative remainder. Clearing the
                // flag means the explosion spawns only once.
                bombTimeLeft = 0f;
                m_BombStarted = false;
            }

            if (m_ProgressBar != null)
            {
                m_ProgressBar.SetProgress(bombTimeLeft, m_BombTime, string.Empty);
            }
        }
    }

    public void SetBombInfo(bool isPlayer, float range, float time)
    {
        // The scale is the diameter: a range of 3 gives a scale of 6 on every axis.
        var newScale = Vector3.one * range * 2f;
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].localScale = newScale;
        }

        m_RingItem.State = isPlayer ? 1 : 0;

        m_BombStartTime = Time.realtimeSinceStartup;
        m_BombTime = time;
        m_BombStarted = true;
    }
}
