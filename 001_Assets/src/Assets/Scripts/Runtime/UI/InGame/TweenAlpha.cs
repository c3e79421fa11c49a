using DG.Tweening;
using UnityEngine;

// Fades the object's CanvasGroup from m_From to m_To over m_Duration after m_Delay, each time it is enabled.
[RequireComponent(typeof(CanvasGroup))]
public class TweenAlpha : MonoBehaviour
{
    public float m_From;
    public float m_To = 1f;
    public float m_Duration = 0.5f;
    public float m_Delay;

    public Tween Tween { get; private set; }

    private void OnEnable()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        // Alpha jumps to m_From at once, so m_From shows during the delay rather than the previous
        // alpha.
        group.alpha = m_From;
        Tween = group.DOFade(m_To, m_Duration).SetDelay(m_Delay);
    }

    private void OnDisable()
    {
        // Killing the fade on disable means the next enable restarts it from m_From.
        if (Tween != null)
            Tween.Kill();
    }
}
