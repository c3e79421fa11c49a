/*
 * Each pointer handler calls its matching public callback if one is set; with no callback the
 * event is ignored. Callers assign the fields on the instance Get returns.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Turns the pointer events on an object into plain callbacks; Get adds it to the object when missing.
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler
{
    public Delegates.VoidCallback onClick;
    public Delegates.VoidCallback onDown;
    public Delegates.VoidCallback onUp;
    public Delegates.VoidCallback onEnter;
    public Delegates.VoidCallback onExit;

    /// <summary>
    /// Get reuses an existing listener, so repeated calls on one object share the same callbacks,
    /// and assigning a field replaces the previous handler.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
            listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit();
    }
}
