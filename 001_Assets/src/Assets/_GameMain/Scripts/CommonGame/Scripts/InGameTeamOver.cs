/*
 * Shows the local team's final place at the end of a team game. It sets the cup state from
 * GameRuntimeMP.TeamRank, and spawns or enables the effect for that place when one is configured.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamOver : MonoBehaviour
{
    public GameObject m_SelfRank;
    public UIStateItem m_CupImage;

    public GameObject[] m_RankEffects;
    public GameObject[] m_RankEmits;

    void Start()
    {
        ShowSelfRank();
    }


    private void ShowSelfRank()
    {
        // The self-rank object is shown even when there is no team summary, in which case the cup
        // and effects are left unchanged.
        m_SelfRank.SetActive(true);
        int rank = GameRuntimeMP.TeamRank;
        if (GameRuntimeMP.TeamGameOverSummary != null)
        {
            // Place 1 maps to state 0, place 2 to state 1, and so on.
            m_CupImage.State = rank - 1;

            // Only places within the array get an effect. With 3 effects, place 4 gets none, and
            // place 1 uses element 0.
            if (rank <= m_RankEffects.Length)
            {
                GameObject teamOverEffect= Instantiate(m_RankEffects[rank - 1]);
                teamOverEffect.transform.SetParent(this.transform);
                teamOverEffect.transform.localPosition = Vector3.zero;
            }

            if (rank <= m_RankEmits.Length)
            {
                m_RankEmits[rank - 1].SetActive(true);
            }
        }
    }
}
