// Stand-in for the touch screen and the UI's input module: what the player's `click NAME` and `type NAME TEXT`
// call. A click sends the pointer events a tap sends (enter, down, up, click, exit) to the handlers of the object,
// or of its nearest parent that has one, as Unity's event system does; Button and Toggle act in their OnPointerClick.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public static class UIInput
	{
		// Taps the object: returns false when it is not active in the hierarchy or nothing on it or above it handles a tap.
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy)
			{
				return false;
			}
			EventSystem eventSystem = CurrentEventSystem();
			PointerEventData eventData = new PointerEventData(eventSystem);
			eventData.position = Input.mousePosition;
			eventData.pressPosition = eventData.position;
			eventData.clickCount = 1;
			eventData.eligibleForClick = true;
			eventData.pointerEnter = go;

			bool handled = false;
			handled |= Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(eventData));
			GameObject pressed = HandlerObject<IPointerDownHandler>(go) ?? HandlerObject<IPointerClickHandler>(go);
			eventData.pointerPress = pressed;
			handled |= Send<IPointerDownHandler>(go, h => h.OnPointerDown(eventData));
			handled |= Send<IPointerUpHandler>(go, h => h.OnPointerUp(eventData));
			handled |= Send<IPointerClickHandler>(go, h => h.OnPointerClick(eventData));
			Send<IPointerExitHandler>(go, h => h.OnPointerExit(eventData));
			eventData.pointerPress = null;
			eventData.pointerEnter = null;
			return handled;
		}

		// Fills an input field as typing and then leaving it does: each character through onValidateInput and the
		// character limit, onValueChanged with the new text, then onEndEdit. Returns false when there is no active field.
		public static bool Type(GameObject go, string text)
		{
			InputField field = go != null ? go.GetComponent<InputField>() : null;
			if (field == null || !field.IsActive() || !field.IsInteractable())
			{
				return false;
			}
			field.ActivateInputField();
			field.text = "";
			foreach (char c in text ?? "")
			{
				field.Append(c);
			}
			field.DeactivateInputField();
			return true;
		}

		private static EventSystem CurrentEventSystem()
		{
			if (EventSystem.current == null)
			{
				EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
			}
			return EventSystem.current;
		}

		// The object itself, or its nearest parent, that has an enabled component handling T.
		private static GameObject HandlerObject<T>(GameObject go) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (Handlers<T>(t.gameObject).Count > 0)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
		{
			List<T> handlers = new List<T>();
			foreach (Component c in go.GetComponents<Component>())
			{
				T handler = c as T;
				Behaviour behaviour = c as Behaviour;
				if (handler != null && (behaviour == null || behaviour.enabled))
				{
					handlers.Add(handler);
				}
			}
			return handlers;
		}

		private static bool Send<T>(GameObject go, System.Action<T> call) where T : class, IEventSystemHandler
		{
			GameObject target = HandlerObject<T>(go);
			if (target == null || !target.activeInHierarchy)
			{
				return false;
			}
			foreach (T handler in Handlers<T>(target))
			{
				call(handler);
			}
			return true;
		}
	}
}
