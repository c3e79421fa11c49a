/*
 * Holds the UI parts of one ranking row: rank, score, name, VIP icon, friend marker and area.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameRankItem : MonoBehaviour
{
    public InGameRankText m_Rank;
    public Text m_Score;

    public Text m_SlitherName;
    public BlueDiamondIcon m_BlueVipIcon;
    public GameObject m_IsFriend;
    public Text m_AreaText;
	public Image m_AreaImg;
}
