using UnityEngine;

public class MySpaceTabPageAnchor : MonoBehaviour
{
	/// <summary>
	/// This prefab is no longer created using UI system.
	/// </summary>
	public MySpaceTabPage m_MySpaceTabPage;

	/// <summary>
	/// The actual instantiated instance.
	/// </summary>
	private MySpaceTabPage m_TabPageInst;

	/// <summary>
	/// Instantiates the page once under this anchor and registers its listeners; later calls return
	/// the same instance.
	/// </summary>
	public MySpaceTabPage Initialize(UILobbyElement lobbyElement)
	{
		if (m_TabPageInst == null)
		{
			m_TabPageInst = Instantiate(m_MySpaceTabPage, transform, false);
			lobbyElement.AddUIEventListeners(m_TabPageInst.GetComponentsInChildren<UIEventListener>(true));
		}

		return m_TabPageInst;
	}
}
