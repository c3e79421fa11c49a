/*
 * Turns a press on this selectable into delayed hold events and an upward swipe gesture.
 * OnPointerDown records the start position, and Update counts held time each frame. After
 * m_MinHoldTime, Update fires onPointerDown once; it calls OnHold every frame, and after
 * m_MaxHoldTime it forces OnPointerUp. OnPointerUp fires onPointerUp only if the hold was reached
 * and onPointerSwipeUp if a swipe was seen, then resets for the next press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public sealed class UIHoldButton : Selectable
{
    [SerializeField]
    [Range(0, 10)]
    private float m_MinHoldTime = 0.5f;

    [SerializeField]
    [Range(10, 60)]
    private float m_MaxHoldTime = 60;

    [SerializeField]
    [Range(50, 1000)]
    private int m_MinSwipeDistance = 200;

    private bool m_PointerDown;
    private bool m_HoldDown;
    private float m_HoldDownTime;

    private Vector2 m_SwipeStartPos;
    private Vector2 m_Swipe;
    private bool m_IsSwipe;

    public UnityEvent onPointerDown;
    public UnityEvent onPointerUp;
    public UnityEvent onPointerHold;
    public UnityEvent onPointerSwipe;    
    public UnityEvent onPointerSwipeUp;    

    private void Update()
    {
        if (m_PointerDown)
        {
            m_HoldDownTime += Time.deltaTime;

            if (!m_HoldDown && m_HoldDownTime >= m_MinHoldTime)
            {
                m_HoldDown = true;
                onPointerDown.Invoke();
            }

            OnHold();

            if (m_HoldDown && m_HoldDownTime >= m_MaxHoldTime)
            {
                OnPointerUp(new PointerEventData(EventSystem.current));
            }
        }
    }

    private void OnHold()
    {
        if (!m_IsSwipe)
        {
            // The swipe is measured in screen pixels from the press position, and is checked until
            // it triggers, at most once per press.
            m_Swipe = (Vector2)Input.mousePosition - m_SwipeStartPos;

            if (m_Swipe.magnitude >= m_MinSwipeDistance)
            {
                m_Swipe.Normalize();

                // Counts as upward when the normalized direction has positive y and x strictly
                // between -0.9 and 0.9. A move of (100, 200) has length about 224 and direction
                // (0.45, 0.89), so it fires; (250, 50) gives x 0.98 and does not.
                if (m_Swipe.y > 0 && m_Swipe.x > -0.9f && m_Swipe.x < 0.9f)
                {
                    m_IsSwipe = true;
                    onPointerSwipe.Invoke();
                }
            }
        }

        // Fires on every pressed frame, including before the hold delay has passed.
        onPointerHold.Invoke();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }

        base.OnPointerDown(eventData);
        m_PointerDown = true;

        m_SwipeStartPos = (Vector2)Input.mousePosition;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Continues while the button is still pressed even if it has since become
        // non-interactable, so a started press is still released.
        if (!interactable && !m_PointerDown)
        {
            return;
        }

        base.OnPointerUp(eventData);

        m_PointerDown = false;

        // A tap shorter than m_MinHoldTime fires no up event.
        if (m_HoldDown)
        {
            m_HoldDown = false;
            onPointerUp.Invoke();
        }

        if (m_IsSwipe)
        {
            onPointerSwipeUp.Invoke();
        }

        m_HoldDownTime = 0;
        m_IsSwipe = false;
    }
}
