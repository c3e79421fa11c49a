/*
 * When enabled, shows the named members of team m_Team, read from the minimap's team info. It
 * reuses child switch items in order and hides any extra children.
 */
using UnityEngine;
using System.Collections.Generic;


public class InGameTeamMemberList : MonoBehaviour
{
	/// <summary>
	/// Selects which of the minimap's three team arrays is read.
	/// </summary>
	public GameMessages.Team m_Team;
	public InGameSwitchItem m_SwitchItem;

    private class TeamInfo
    {
        public uint roleID;
        public string name;

        public TeamInfo(uint id, string name)
        {
            this.roleID = id;
            this.name = name;
        }
    }

    private List<TeamInfo> m_TeamInfo = new List<TeamInfo>();

	void OnEnable()
	{
		SetTeamMemberList();
		UpdateContent();
	}

	void SetTeamMemberList()
	{
        // Cleared first, so an early return leaves an empty list and UpdateContent hides every
        // child.
        m_TeamInfo.Clear();

	    if (InGameMiniMap.Inst == null || InGameSceneMP.Inst == null)
	        return;

		var info = InGameMiniMap.Inst.GetTeamInfo();
		if (info == null) return;
		GameMessages.MiniSlitherInfo[] teamInfo = null;
		// A team value other than the three cases leaves teamInfo null, so no members are listed.
		switch(m_Team)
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

		if(teamInfo != null)
		{
			for(int i = 0; i < teamInfo.Length; i++)
			{
                var nameInfo = InGameSceneMP.Inst.GetNameInfo(teamInfo[i].id);
                // Members without name info or with an empty name are left out.
                if (nameInfo == null || string.IsNullOrEmpty(nameInfo.name))
                    continue;

				m_TeamInfo.Add(new TeamInfo(nameInfo.id, nameInfo.name));

			}
		}
	}

	void UpdateContent()
	{
        int i = 0;
		for(; i < m_TeamInfo.Count; i++)
		{
		    InGameSwitchItem item;
            if (transform.childCount > i)
            {
                // A reused child must carry an InGameSwitchItem component.
                item = transform.GetChild(i).gameObject.GetComponent<InGameSwitchItem>();
            }
            else
            {
                item = Instantiate(m_SwitchItem);
            }
			
			item.transform.SetParent (transform, false);
			item.gameObject.SetActive (true);
			item.SetInfo (m_TeamInfo [i].roleID, m_TeamInfo [i].name);
		}
		// Hides children past the member count. Example: 5 children and 3 members hide children 4
		// and 3.
		for(int j = this.transform.childCount - 1; j > this.m_TeamInfo.Count - 1; --j)
			transform.GetChild (j).gameObject.SetActive (false);
	}
}
