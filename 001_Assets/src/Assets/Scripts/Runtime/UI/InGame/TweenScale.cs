using DG.Tweening;
using UnityEngine;

// Scales the object from m_From to m_To over m_Duration after m_Delay, each time it is enabled.
public class TweenScale : MonoBehaviour
{
    public Vector3 m_From = Vector3.zero;
    public Vector3 m_To = Vector3.one;
    public float m_Duration = 0.5f;
    public float m_Delay;

    public Tween Tween { get; private set; }

    private void OnEnable()
    {
        // With the default m_From of zero, the object is invisible until the delay passes.
        transform.localScale = m_From;
        Tween = transform.DOScale(m_To, m_Duration).SetDelay(m_Delay);
    }

    private void OnDisable()
    {
        // Killing the scale on disable means the next enable restarts it from m_From.
        if (Tween != null)
            Tween.Kill();
    }
}
