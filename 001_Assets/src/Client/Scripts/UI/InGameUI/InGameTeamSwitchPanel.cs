/*
 * Team-mode counterpart of the witness switch panel. A tab page holds one tab per team, and
 * opening it selects the tab of the followed player's team. OnChoose sends the switch command for
 * a role other than the one followed, then closes the panel. On the followed player's death with
 * auto switch on, OnAutoSwitchWitness runs one second later and follows the first entry in that
 * team's minimap list. No pending flag is kept, and SwitchWitness does not cancel scheduled calls.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;

public class InGameTeamSwitchPanel : GameNetBehaviour
{
    public GameObject m_SwitchItemPrefab;
    public GameObject m_ClickToClosePanel;
    public GameObject m_SwitchPanelBtn;
    public UITabPage m_SwitchPanel;
    public Text m_WitnessNameText;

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
		if(!GameRuntimeMP.WitnessMode || !GameRuntimeMP.TeamMode)
		{
			this.gameObject.SetActive(false);
			return;
		}

		this.gameObject.SetActive(true);
		m_SwitchItemPrefab.SetActive(false);
		m_SwitchPanel.gameObject.SetActive(false);

        EventTriggerListener.Get(m_SwitchPanelBtn).onClick = OnTriggerPanel;

		// Labels up to the first three tabs; tab i takes its name from team table ID i + 1.
		for (int i = 0; i < m_SwitchPanel.m_Buttons.Count && i < 3; ++i) { 
			TeamLocalInfo teamInfo = LocalResources.TeamLocalTable.Get (i + 1);
			Text text = m_SwitchPanel.m_Buttons [i].gameObject.GetComponentInChildren<Text> (true);
			if (text != null && teamInfo != null)
				text.text = teamInfo.Name;
		}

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
		if(GameRuntimeMP.AutoSwitchWitnessOn)
			this.Invoke("OnAutoSwitchWitness", 1.0f);
	}

	void OnWitnessPlayerRespawn()
	{
		m_WitnessNameText.text = InGameSceneMP.Inst.PlayerNameInfo.name;
		OnHideSwitchPanel();
	}

	void RefreshPanel()
	{
	    if (InGameSceneMP.Inst == null)
	    {
	        OnHideSwitchPanel();
	        return;
	    }

        // RefreshPanel activates the panel itself, so it also works when called with the panel
        // closed.
        m_SwitchPanel.gameObject.SetActive(true);

		// teamOrderID 1 to 3 maps to tabs 0 to 2; the clamp keeps other values on an end tab, for
		// example 0 gives 0 and 5 gives 2.
		int index = Mathf.Clamp (InGameSceneMP.Inst.PlayerNameInfo.teamOrderID - 1, 0, 2);
		m_SwitchPanel.SetSelectedTabIndex (index);
	}

	public void OnChoose(InGameSwitchItem item)
	{
		if(item.m_RoleID != WitnessRoleID)
		{
			SwitchWitness(item.m_RoleID);
		}
		
		OnTriggerPanel();
	}

    void OnTriggerPanel()
    {
        m_SwitchPanel.gameObject.SetActive(!m_SwitchPanel.gameObject.activeSelf);
        m_ClickToClosePanel.SetActive(m_SwitchPanel.gameObject.activeInHierarchy);
		if (m_SwitchPanel.gameObject.activeInHierarchy)
			RefreshPanel ();
    }

    public void OnHideSwitchPanel()
    {
        m_SwitchPanel.gameObject.SetActive(false);
        m_ClickToClosePanel.SetActive(false);
    }

	public void OnAutoSwitchWitness()
	{
		if (InGameSceneMP.Inst == null || !GameRuntimeMP.WitnessMode)
			return;

		var leader = FindCurLeaderRoleID ();

		// A result of 0 means no team info or an empty team, so nothing is sent.
		if (leader != 0 && leader != WitnessRoleID)
		{
			SwitchWitness(leader);
		}
	}

	uint FindCurLeaderRoleID()
	{
		var info = InGameMiniMap.Inst.GetTeamInfo();
		if (info == null || InGameSceneMP.Inst == null)
			return 0;

		GameMessages.MiniSlitherInfo[] teamInfo = null;
		// The followed player's teamOrderID is cast to Team; values outside the three cases leave
		// teamInfo null and return 0.
		switch((Team)InGameSceneMP.Inst.PlayerNameInfo.teamOrderID)
		{
		case GameMessages.Team.RED:
			teamInfo = info.slithersRed; 
			break;
		case GameMessages.Team.GREEN:
			teamInfo = info.slithersGreen;
			break;
		case GameMessages.Team.YELLOW:
			teamInfo = info.slithersYellow;
			break;
		}
		if (teamInfo == null || teamInfo.Length == 0)
			return 0;
		// Takes the entry at index 0 of the team's minimap array.
		return teamInfo[0].id;
	}

	void SwitchWitness(uint roleID)
	{
		if(Debugger.IsNormalLevel)
			Debugger.Log("SwitchWitness " + roleID);
		CmdSwitchWitness msg = new CmdSwitchWitness();
		msg.followID = (int)roleID;
		GameNetManager.Inst.Send<CmdSwitchWitness>(msg);
	}
}
