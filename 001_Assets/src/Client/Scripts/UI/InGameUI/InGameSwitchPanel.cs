/*
 * In witness mode, and only outside team and battle royale modes, lists players the viewer can
 * follow and asks the server to follow the one picked. OnRankSync caches the latest rank snapshot.
 * Opening the panel rebuilds its item list from that snapshot. Choosing an item goes through
 * SwitchWitness, which sends the switch command. When the followed player dies and auto switch is
 * on, OnAutoSwitchWitness is scheduled one second later. m_SwitchRoleID and m_WaitAutoSwitch carry
 * state between the death, respawn and switch handlers.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;

public class InGameSwitchPanel : GameNetBehaviour
{
    public GameObject m_SwitchItemPrefab;
    public GameObject m_ClickToClosePanel;
    public GameObject m_SwitchPanelBtn;
    public GameObject m_SwitchPanel;
    public Text m_WitnessNameText;

	/// <summary>
	/// Caps how many ranked entries are listed; the followed player and the initial follow target
	/// can still be appended after the cap.
	/// </summary>
	public int m_SwitchCount = 3;

	/// <summary>
	/// Null until the first OnRankSync; until then the panel lists only the appended entries and
	/// auto switch returns at once.
	/// </summary>
	private RpcRankSync m_GameRanks;
	/// <summary>
	/// True while an OnAutoSwitchWitness call is pending, so repeated death events schedule it only
	/// once; SwitchWitness clears it.
	/// </summary>
	private bool m_WaitAutoSwitch = false;
	/// <summary>
	/// Last role requested through SwitchWitness, or seen on respawn; a death triggers auto switch
	/// only when it matches the current PlayerID.
	/// </summary>
	private uint m_SwitchRoleID = 0;

	private uint WitnessRoleID
	{
		get
		{
			return InGameSceneMP.Inst.PlayerID;
		}
	}

	private uint InitalWitnessRoleID
	{
		get
		{
			return GameRuntimeMP.GameLogin.followID;
		}
	}

	// Use this for initialization
	void Start ()
    {
		// Other modes deactivate the panel before any event subscription is made.
		if(!GameRuntimeMP.WitnessMode || GameRuntimeMP.TeamMode || GameRuntimeMP.BattleRoyaleMode)
		{
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);
		m_SwitchItemPrefab.SetActive(false);
		m_SwitchPanel.SetActive(false);

        EventTriggerListener.Get(m_SwitchPanelBtn).onClick = OnTriggerPanel;

		// These are static events, so the handlers are removed again in OnDestroy.
		PlayerController.OnPlayerRespawn += OnWitnessPlayerRespawn;
		PlayerController.OnPlayerDead += OnWitnessPlayerDead;
	}

	void OnDestroy()
	{
		PlayerController.OnPlayerRespawn -= OnWitnessPlayerRespawn;
		PlayerController.OnPlayerDead -= OnWitnessPlayerDead;
	}

	void OnWitnessPlayerDead()
	{
		// Auto switch fires only for the role this panel last targeted, and only when
		// PlayerController's slither carries that same ID.
		if(GameRuntimeMP.AutoSwitchWitnessOn && !m_WaitAutoSwitch && InGameSceneMP.Inst != null && InGameSceneMP.Inst.PlayerID == m_SwitchRoleID)
		{
			var slither = PlayerController.Inst.Slither;
			if (slither != null && slither.ID == m_SwitchRoleID)
			{
				m_WaitAutoSwitch = true;
				// SwitchWitness cancels this pending call, so a manual pick within the second
				// wins.
				this.Invoke("OnAutoSwitchWitness", 1.0f);
			}
		}
	}

	void OnWitnessPlayerRespawn()
	{
		m_WitnessNameText.text = InGameSceneMP.Inst.PlayerNameInfo.name;
		OnHideSwitchPanel();

		// Records the newly followed role so that its later death qualifies for auto switch.
		m_SwitchRoleID = InGameSceneMP.Inst.PlayerID;

        if (Debugger.IsNormalLevel)
            Debugger.Log("OnWitnessPlayerRespawn " + m_SwitchRoleID);
	}

	public override void OnRankSync(GameMessages.RpcRankSync msg) 
	{
		m_GameRanks = msg;
	}

	void RefreshPanel()
	{
	    if (InGameSceneMP.Inst == null)
	    {
	        OnHideSwitchPanel();
	        return;
	    }

		int cnt = 0;
		bool findMyself = false;

		for (int i = 0; m_GameRanks != null && i < m_GameRanks.topRanks.Length; ++i)
		{
			var rank = m_GameRanks.topRanks[i];
			// The initial target is skipped here because it is always appended last.
			if (InGameSceneMP.Inst.IsNpc(rank.id) || rank.id == InitalWitnessRoleID)
				continue;
			
			if (InGameSceneMP.Inst.PlayerID == rank.id)
				findMyself = true;

			var nameInfo = InGameSceneMP.Inst.GetNameInfo(rank.id);
			if (nameInfo == null)
			{
				Debugger.LogError("InGameSwitchPanel Cannot find roleID=" + rank.id);
				continue;
			}

			CreateSwitchItem (cnt, rank.id, nameInfo.name);
			if (++cnt >= m_SwitchCount)
				break;
		}

		// findMyself only covers ranks read before the cap break, so a followed player ranked
		// below the cap is appended here.
		if (!findMyself && InGameSceneMP.Inst.PlayerID != InitalWitnessRoleID)
		{
			var item = InGameSceneMP.Inst.PlayerNameInfo;
			if (item != null)
				CreateSwitchItem (cnt++, item.id, item.name);
		}

		var baseRoleNameInfo = InGameSceneMP.Inst.GetNameInfo(InitalWitnessRoleID);
		if (baseRoleNameInfo != null)
			CreateSwitchItem (cnt++, baseRoleNameInfo.id, baseRoleNameInfo.name);

		// Removes leftover children from a longer earlier list, from the end, until the child
		// count equals cnt; when cnt is 0 nothing is removed.
		while (cnt < m_SwitchPanel.transform.childCount && cnt > 0)
			GameObject.DestroyImmediate(m_SwitchPanel.transform.GetChild (m_SwitchPanel.transform.childCount - 1).gameObject);
	}

	/// <summary>
	/// The prefab was deactivated in Start, so new copies need SetActive(true). onClick is assigned
	/// rather than added, so a reused item keeps only one handler.
	/// </summary>
	void CreateSwitchItem(int cnt, uint roleID, string name)
	{
		GameObject item;
		if (cnt < m_SwitchPanel.transform.childCount)
			item = m_SwitchPanel.transform.GetChild (cnt).gameObject;
		else
			item = (GameObject)Instantiate(m_SwitchItemPrefab);

		item.SetActive (true);
		item.transform.SetParent (m_SwitchPanel.transform, false);
		var inGameSwitchItem = item.GetComponent<InGameSwitchItem> ();
		inGameSwitchItem.SetInfo (roleID, name);

		EventTriggerListener.Get(item).onClick = () => { OnChoose (inGameSwitchItem); };
	}

	void OnChoose(InGameSwitchItem item)
	{
		// Picking the role already followed sends nothing and only closes the panel.
		if(item.m_RoleID != WitnessRoleID)
		{
			SwitchWitness(item.m_RoleID);
		}
		
		OnTriggerPanel();
	}

    void OnTriggerPanel()
    {
        // The list is rebuilt only when the panel opens, not when it closes.
        m_SwitchPanel.SetActive(!m_SwitchPanel.activeSelf);
        m_ClickToClosePanel.SetActive(m_SwitchPanel.activeInHierarchy);
		if (m_SwitchPanel.activeInHierarchy)
			RefreshPanel ();
    }

    public void OnHideSwitchPanel()
    {
        m_SwitchPanel.gameObject.SetActive(false);
        m_ClickToClosePanel.SetActive(false);
    }

	public void OnAutoSwitchWitness()
	{
		if (m_GameRanks == null || InGameSceneMP.Inst == null || !GameRuntimeMP.WitnessMode)
			return;

		// Switches to the first ranked non-NPC that is not already followed; if none exists, it
		// falls back to the initial target.
		for (int i = 0; i < m_GameRanks.topRanks.Length; ++i)
		{
			var rank = m_GameRanks.topRanks[i];
			if (InGameSceneMP.Inst.IsNpc(rank.id) || rank.id == WitnessRoleID)
				continue;

			SwitchWitness(rank.id);

			return;
		}

		if(InGameSceneMP.Inst.PlayerID != InitalWitnessRoleID)
		{
			SwitchWitness(InitalWitnessRoleID);
		}
	}

	void SwitchWitness(uint roleID)
	{
		if(Debugger.IsNormalLevel)
			Debugger.Log("SwitchWitness " + roleID);

		m_SwitchRoleID = roleID;
		CmdSwitchWitness msg = new CmdSwitchWitness();
		// The message field is an int, so the uint role ID is cast.
		msg.followID = (int)roleID;
		GameNetManager.Inst.Send<CmdSwitchWitness>(msg);

		// A manual or automatic switch ends any pending auto switch.
		m_WaitAutoSwitch = false;
		CancelInvoke("OnAutoSwitchWitness");
	}
}
