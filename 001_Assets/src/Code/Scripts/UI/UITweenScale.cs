/*
 * Each call kills the running scale tween first, so showing during a hide, or the reverse, starts
 * from the current scale. A hide deactivates the object at the end only if m_DeActiveOnComplete is
 * set and the element was not shown again in the meantime.
 */
using UnityEngine;
using DG.Tweening;

// Scales an element in (m_From to m_To) when the lobby shows it and back out when it hides it.
public class UITweenScale : UITweener
{
    public Vector3 m_From = Vector3.zero;
    public Vector3 m_To = Vector3.one;
    public float m_Duration = 0.2f;
    public bool m_DeActiveOnComplete = true;

    public override void OnActiveUI(UITweenElement te)
    {
        transform.DOKill();
        transform.DOScale(m_To, m_Duration);
    }

    public override void OnDeActiveUI(UITweenElement te)
    {
        transform.DOKill();
        var tween = transform.DOScale(m_From, m_Duration);
        if (m_DeActiveOnComplete)
            tween.OnComplete(() => { if (!te.LogicallyActiveSelf) gameObject.SetActive(false); });
    }

    public override void CompleteUI(bool active)
    {
        transform.DOKill();
        transform.localScale = active ? m_To : m_From;
    }

    public override float Duration(bool active)
    {
        // The same duration is used for showing and hiding.
        return m_Duration;
    }

    void OnDestroy()
    {
        transform.DOKill();
    }
}
