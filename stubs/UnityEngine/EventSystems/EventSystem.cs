// Stand-in for UnityEngine.EventSystems.EventSystem: the scene's event system (the current one, the drag
// threshold, the selected object). Pointer events reach handlers through UIInput here, not through raycasts.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private static EventSystem s_Current;

		private GameObject m_CurrentSelected;

		public int pixelDragThreshold = 10;

		public static EventSystem current
		{
			get { return s_Current; }
			set { s_Current = value; }
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

		public bool IsPointerOverGameObject()
		{
			return false;
		}

		protected override void OnEnable()
		{
			if (s_Current == null)
			{
				s_Current = this;
			}
		}

		protected override void OnDisable()
		{
			if (s_Current == this)
			{
				s_Current = null;
			}
		}
	}
}
