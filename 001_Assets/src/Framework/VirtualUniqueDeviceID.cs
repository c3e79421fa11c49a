using System;
using UnityEngine;

/// <summary>
/// An id for this device that stays the same between runs: made once and kept in PlayerPrefs.
/// </summary>
public static class VirtualUniqueDeviceID
{
    private const string KEY = "VirtualUniqueDeviceID";
    private static string m_ID;

    public static string ID
    {
        get
        {
            if (string.IsNullOrEmpty(m_ID))
            {
                m_ID = PlayerPrefs.GetString(KEY, string.Empty);
                if (string.IsNullOrEmpty(m_ID))
                {
                    m_ID = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString(KEY, m_ID);
                    PlayerPrefs.Save();
                }
            }
            return m_ID;
        }
    }
}
