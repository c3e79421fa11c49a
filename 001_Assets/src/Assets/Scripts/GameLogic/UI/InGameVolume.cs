/*
 * Lights the first floor(volume × count) + 1 objects of m_GoList as a meter; e.g. volume 0.5 with
 * 6 objects lights indices 0–3.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameVolume : MonoBehaviour
{
    public List<GameObject> m_GoList = new List<GameObject>();

    public void SetVolume(float volume)
    {
        int c = Mathf.FloorToInt(volume*m_GoList.Count);
        for (int i = 0; i < m_GoList.Count; i++)
        {
            m_GoList[i].gameObject.SetActive(i <= c);
        }
        
    }
}
