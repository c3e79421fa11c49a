using UnityEngine;
using UnityEngine.EventSystems;

// Hears a horizontal swipe over its area: to the right turns to the previous page (OnPre), to the left to
// the next (OnNext).
public class SlidingListener : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public float m_Threshold = 50f;

    public Delegates.VoidCallback OnPre;
    public Delegates.VoidCallback OnNext;

    private Vector2 m_StartPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_StartPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float dx = eventData.position.x - m_StartPosition.x;
        if (dx > m_Threshold && OnPre != null)
            OnPre();
        else if (dx < -m_Threshold && OnNext != null)
            OnNext();
    }
}
