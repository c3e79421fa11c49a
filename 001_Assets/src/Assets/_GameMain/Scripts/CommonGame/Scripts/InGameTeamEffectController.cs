/*
 * Shows the celebration effect with the flag of the first-ranked team from the team game-over
 * ranks. The effect stays hidden from Awake until ShowEffect runs.
 */
using UnityEngine;

public class InGameTeamEffectController : MonoBehaviour
{
    public GameObject m_Effect;
    public GameObject[] m_TeamFlags;

    void Awake()
    {
        m_Effect.SetActive(false);
    }

    void Start()
    {
        int teamOrderID = GameRuntimeMP.TeamGameOverRanks.ranks[0].nameInfo.teamOrderID;
        ShowEffect(teamOrderID);
    }

    public void ShowEffect(int teamOrderID)
    {
        // Out-of-range ids are clamped to the flag array. With 4 flags, id 0 shows the first flag
        // and id 7 shows the fourth.
        teamOrderID = Mathf.Clamp(teamOrderID, 1, m_TeamFlags.Length);
        for (int i = 0; i < m_TeamFlags.Length; i++)
        {
            m_TeamFlags[i].SetActive(i == teamOrderID - 1);
        }

        m_Effect.SetActive(true);
    }
}
