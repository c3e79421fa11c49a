/*
 * Hosts the space screen's tab control and title. The chosen player, id 0 for the own space, is
 * stored here and handed to whichever tab page is selected. Each tab page is instantiated lazily
 * through its MySpaceTabPageAnchor. The title and photo button redraw on a dirty flag set on
 * entry, on player info changes and when a new player is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySpaceUI : UIEventListener
{
	public Text m_Title;
	public GameObject m_PhotoButton;
	public UITabPage m_TabPage;

	private bool m_Dirty;
	private uint m_OtherPlayerID;
	private string m_DefaultTitle;
	private GameMessages.HttpResponsePlayerInfo m_OtherPlayerInfo;

	private UILobbyElement m_UILobbyElement;

	private void Awake()
	{
		m_UILobbyElement = GetComponent<UILobbyElement>();

		// The title text from the scene is kept as the fallback for the own space.
		m_DefaultTitle = m_Title != null ? m_Title.text : string.Empty;
		m_TabPage.OnTabChanged.AddListener(OnTabChanged);
	}

	private void MarkDirty()
	{
		m_Dirty = true;
	}

	private void Update()
	{
		if (m_Dirty)
		{
			UpdateContent();
			m_Dirty = false;
		}
	}

	/// <summary>
	/// Tab content with an object must carry MySpaceTabPageAnchor. Initialize creates the page
	/// once, and every tab change re-sends the current id and info to it.
	/// </summary>
	private void OnTabChanged()
	{
		int index = m_TabPage.GetSelectedTabIndex();
		if (index != -1)
		{
			GameObject tabContent = m_TabPage.m_Buttons[index].m_TabContent;
			if(tabContent != null)
			{
				MySpaceTabPageAnchor anchor = m_TabPage.m_Buttons[index].m_TabContent.GetComponent<MySpaceTabPageAnchor>();
				MySpaceTabPage page = anchor.Initialize(m_UILobbyElement);
				page.UseOtherPlayerInfo(m_OtherPlayerID, m_OtherPlayerInfo);
			}
		}
	}

	public override void OnEnterUI(int param = 0)
	{
		// Both branches select the default tab, but only online entry subscribes to info changes
		// and forces a redraw.
		if(OfflineManager.Inst.IsOffline)
		{
			m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
		}
		else
		{
			m_TabPage.SetSelectedTabIndex(m_TabPage.m_DefaultTabIndex);
			MarkDirty();
			LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
		}
	}

	public override void OnExitUI()
	{
		// Removing a handler that was never added, as after an offline entry, is harmless for C#
		// events.
		LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
	}

	private void UpdateContent()
	{
		GameMessages.HttpResponsePlayerInfo info = (m_OtherPlayerID != 0) ? m_OtherPlayerInfo : LocalPlayerDatabase.PlayerInfo;

		if (m_Title != null)
		{
			// Another player's name fills the title format only when their info exists; otherwise
			// the default title is shown.
			m_Title.text = (m_OtherPlayerID != 0 && info != null) ? string.Format(Localization.PlayerSpaceFormat, info.publicInfo.name) : m_DefaultTitle;
		}

		if (m_PhotoButton != null)
		{
			m_PhotoButton.SetActive(!LocalPlayerDatabase.Settings.disablePhoto);
		}
	}

	public void UseOtherPlayerInfo(uint id, GameMessages.HttpResponsePlayerInfo info = null, int tabIndex = 0)
	{
		m_OtherPlayerID = id;
		m_OtherPlayerInfo = info;
		m_TabPage.SetSelectedTabIndex(tabIndex);
		// Called directly after selecting the tab so the shown page receives the new id and info
		// now.
		OnTabChanged();
		MarkDirty();
	}

	public uint OtherPlayerID
	{
		get { return m_OtherPlayerID; }
	}

	public GameMessages.HttpResponsePlayerInfo OtherPlayerInfo
	{
		get { return m_OtherPlayerInfo; }
	}
}
