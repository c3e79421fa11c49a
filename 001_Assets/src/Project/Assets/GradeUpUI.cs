/*
 * Each time it is enabled, it shows the unlock panel if the player's grade equals m_InitialGrade
 * and the grade-up panel otherwise, and sets the badge to the current grade.
 */
using UnityEngine;

public class GradeUpUI : MonoBehaviour
{
    public GameObject m_UnLocked;
    public GameObject m_GradeUp;
    public GradeItem m_GradeItem;
    public int m_InitialGrade = 1;

    public void OnEnable()
    {
        int grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;

        bool isInitialGrade = grade==m_InitialGrade;
        m_UnLocked.SetActive(isInitialGrade);
        m_GradeUp.SetActive(!isInitialGrade);
        m_GradeItem.SetGrade(grade);
    }
}
