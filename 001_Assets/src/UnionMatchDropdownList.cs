/*
 * Fills a dropdown with match counts from the settings value down to 1. A selected index is mapped
 * back to its count and passed to the rank page as a string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnionMatchDropdownList : MonoBehaviour
{
    public Dropdown m_Dropdown;
    public RankPageViewUI m_RankPage;

    private int MaxCount;
    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        MaxCount = LocalPlayerDatabase.Settings.unionMatchNum;
        List<string> options = new List<string>();
        // Options run in descending order. With MaxCount 5, the indexes 0 to 4 show 5 down to 1.
        for (int i = MaxCount; i >0; i--)
        {
            string curValue =string.Format(Localization.MatchFormat, i) ;
            options.Add(curValue);
        }

        m_Dropdown.ClearOptions();
        m_Dropdown.AddOptions(options);
    }

    public void OnDropdownChanged(int value)
    {
        // Reverses the descending order. With MaxCount 5, index 0 sends "5" and index 4 sends "1".
        m_RankPage.OnChangeParam((MaxCount - value).ToString());
    }
}
