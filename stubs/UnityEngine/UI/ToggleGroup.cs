// Stand-in for UnityEngine.UI.ToggleGroup: of its toggles at most one is on; turning one on turns the others off.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField]
		private bool m_AllowSwitchOff;

		private readonly List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff
		{
			get { return m_AllowSwitchOff; }
			set { m_AllowSwitchOff = value; }
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle))
			{
				m_Toggles.Add(toggle);
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			m_Toggles.Remove(toggle);
		}

		/// <summary>
		/// A toggle that was never registered with this group is accepted here, unlike Unity, which
		/// throws an ArgumentException for it.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			foreach (Toggle other in m_Toggles.ToArray())
			{
				if (other != toggle && other.isOn)
				{
					if (sendCallback)
					{
						other.isOn = false;
					}
					else
					{
						other.SetIsOnWithoutNotify(false);
					}
				}
			}
		}

		public bool AnyTogglesOn()
		{
			return m_Toggles.Exists(t => t.isOn);
		}

		internal bool IsOnlyOneOn(Toggle toggle)
		{
			return toggle.isOn && m_Toggles.TrueForAll(t => t == toggle || !t.isOn);
		}
	}
}
