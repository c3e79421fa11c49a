/*
 * Each time it is enabled, animates a RectTransform from m_From and m_StartScale to m_To and
 * m_EndScale; OnClose plays the reverse, then goes back in the lobby.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class SailDescTween : MonoBehaviour {

    public Vector2 m_From;
    public Vector2 m_To;
    public float m_Duration = 1f;
    public float m_Delay = 0;
    public Ease m_Ease;

    public float m_StartScale = 0f;
    public float m_EndScale;
    Tweener tween, scaleTween;
    private void OnEnable()
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = m_From;
        tween = rect.DOAnchorPos(m_To, m_Duration).SetEase(m_Ease).SetDelay(m_Delay);

        rect.localScale = new Vector2(m_StartScale, m_StartScale);
        scaleTween = rect.DOScale(m_EndScale, m_Duration);
    }

    public void OnClose()
    {
        // Running tweens are killed first so they don't fight the reverse tweens.
        tween.Kill();
        scaleTween.Kill();
        RectTransform rect = GetComponent<RectTransform>();
        tween = rect.DOAnchorPos(m_From, m_Duration).SetEase(m_Ease).SetDelay(m_Delay);


        // GoBack fires when this undelayed scale tween ends, so with m_Delay above 0 the position
        // tween is still running.
        scaleTween = rect.DOScale(m_StartScale, m_Duration).OnComplete(OnComplete);
    }

    void OnComplete()
    {
       UILobby.Current.GoBack();
    }
}
