using UnityEngine;
using UnityEngine.EventSystems;

// Base of widgets dragged by the pointer: each frame (after base.Update) PointerDown/PointerUp tell whether
// the pointer went down or up on it since the last frame, PointerPressing whether it is held, and
// PointerPosition where it is on the screen.
public class UIPointerBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    private bool m_PendingDown;
    private bool m_PendingUp;
    private bool m_Pressing;

    public bool PointerDown { get; private set; }
    public bool PointerUp { get; private set; }
    public bool PointerPressing { get; private set; }
    public Vector2 PointerPosition { get; private set; }

    protected void Update()
    {
        PointerDown = m_PendingDown;
        PointerUp = m_PendingUp;
        PointerPressing = m_Pressing || m_PendingDown;
        m_PendingDown = false;
        m_PendingUp = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PointerPosition = eventData.position;
        m_PendingDown = true;
        m_Pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PointerPosition = eventData.position;
        m_PendingUp = true;
        m_Pressing = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        PointerPosition = eventData.position;
    }
}
