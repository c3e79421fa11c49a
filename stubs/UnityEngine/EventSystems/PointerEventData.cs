// Stand-in for UnityEngine.EventSystems.PointerEventData: a pointer (touch or mouse) event as handlers read it.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left,
			Right,
			Middle
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId;
		public Vector2 position;
		public Vector2 pressPosition;
		public Vector2 delta;
		public InputButton button;
		public int clickCount;
		public bool dragging;
		public bool eligibleForClick;
		public GameObject pointerEnter;
		public GameObject pointerPress;
	}
}
