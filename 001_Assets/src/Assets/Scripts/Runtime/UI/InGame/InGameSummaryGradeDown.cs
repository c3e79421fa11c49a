/*
 * Fills the grade-down view from the first upgrade condition. It formats that medal's Tips2 with
 * the first required value and animates the grade effect from the player's stored grade to
 * newGrade. The protection marker shows when the two grades are equal. Null or empty infos leave
 * the view untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameSummaryGradeDown : MonoBehaviour
{
    public Text m_ConditionText;
    public GameObject m_DownProtect;
    public InGameGradeEffect m_GradeEffect;

    public void SetInfo(GameMessages.UpGradeInfo[] infos, int newGrade)
    {
        if (infos != null && infos.Length > 0)
        {
            GameMessages.UpGradeInfo info = infos[0];
            MedalInfo medalInfo = LocalResources.MedalTable.Get(info.ids[0]);
            m_ConditionText.text = string.Format(medalInfo.Tips2, info.requireValues[0]);

            int grade = LocalPlayerDatabase.PlayerInfo.publicInfo.grade;
            m_GradeEffect.SetGrade(grade, newGrade);
            m_DownProtect.SetActive(grade == newGrade);
        }
    }
}
