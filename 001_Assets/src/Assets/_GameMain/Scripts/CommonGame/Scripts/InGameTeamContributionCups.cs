/*
 * Shows each cup child under m_Layout only when its medal type appears in the given byte list, and
 * hides every other cup.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTeamContributionCups : MonoBehaviour
{
    public Transform m_Layout;

    public void SetInfo(byte[] cups)
    {
        for (int i = 0; i < m_Layout.childCount; i++)
        {
            GameObject child = m_Layout.GetChild(i).gameObject;
            InGameTeamContributionCup cup = child.GetComponent<InGameTeamContributionCup>();
            bool find = false;
            // A null or empty list finds nothing, so every cup is hidden. Duplicate entries change
            // nothing.
            for (int ilook = 0; cups != null && ilook < cups.Length; ilook++)
            {
                if (cups[ilook] == (int)cup.m_MedalType)
                {
                    find = true;
                    break;
                }
            }
            child.SetActive(find);
        }
    }
}
