using DG.Tweening;
using UnityEngine;

// Moves the object's anchored position from m_From to m_To over m_Duration after m_Delay, each time it is enabled.
[RequireComponent(typeof(RectTransform))]
public class TweenAnchorPosition : MonoBehaviour
{
    public Vector2 m_From;
    public Vector2 m_To;
    public float m_Duration = 0.5f;
    public float m_Delay;

    public Tween Tween { get; private set; }

    private void OnEnable()
    {
        RectTransform rect = GetComponent<RectTransform>();
        // The position snaps to m_From at once, so m_From holds during the delay.
        rect.anchoredPosition = m_From;
        Tween = rect.DOAnchorPos(m_To, m_Duration).SetDelay(m_Delay);
    }

    private void OnDisable()
    {
        // Killing the move on disable means the next enable restarts it from m_From.
        if (Tween != null)
            Tween.Kill();
    }
}
