/*
 * When the object is destroyed, kills the DOTween tweens on its CanvasGroup, RectTransform and
 * Transform without completing them, so no tween keeps running against a destroyed object.
 */
using UnityEngine;
using DG.Tweening;

public class UIAutoDestoryTweens : MonoBehaviour
{
    private RectTransform rectTransform;
    private CanvasGroup m_Alpha;
    private void Awake()
    {
        m_Alpha = GetComponent<CanvasGroup>();
        rectTransform = GetComponent<RectTransform>();
    }
    private void OnDestroy()
    {
        if (m_Alpha!=null)
        {
            m_Alpha.DOKill(false);
        }
        if (rectTransform!=null)
        {
            rectTransform.DOKill(false);
        }         
        transform.DOKill();
    }
}
