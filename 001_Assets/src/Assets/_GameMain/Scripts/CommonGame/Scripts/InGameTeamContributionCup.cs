/*
 * Marks a cup object with the medal type it stands for, so it can be shown when that medal is
 * awarded.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamContributionCup : MonoBehaviour
{
    public GameMessages.MedalType m_MedalType;
}
