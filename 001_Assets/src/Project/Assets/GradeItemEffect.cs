/*
 * Turns on each effect whose threshold in m_GradeIds the grade's Id has reached; each threshold
 * belongs to the effect at the same index.
 */
using UnityEngine;

public class GradeItemEffect : MonoBehaviour
{
    public GameObject[] m_Effects;
    public int[] m_GradeIds;

    public void SetInfo(GradeInfo gradeInfo)
    {
        for (int i = 0; i < m_Effects.Length; i++)
        {
            m_Effects[i].SetActive(gradeInfo.Id >= m_GradeIds[i]);
        }
    }
}
