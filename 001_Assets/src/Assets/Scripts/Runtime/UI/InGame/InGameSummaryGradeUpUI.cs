/*
 * Builds the grade-up page. It shows the new grade, clones the hidden item prefab once per season
 * bonus, and sets a bubble tip when the player's level is below the grade unlock level. The bottom
 * section appears after m_bottomDelay seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryGradeUpUI : MonoBehaviour
{
    public GradeItem m_GradeItem;
    public GameObject m_Bottom;
    
    public DropItemUI m_ItemPrefab;

    public Text m_BubbleTips;
    public float m_bottomDelay = 2f;

    void Start()
    {
        m_ItemPrefab.gameObject.SetActive(false);
        m_Bottom.SetActive(false);

        GradeMappingInfo info;
        // A negative newGrade is clamped, so −1 becomes grade 0.
        int grade = (GameRuntimeMP.GameRewards.newGrade < 0 ? 0 : GameRuntimeMP.GameRewards.newGrade);
        GradeInfo gi = LocalResources.GetGradeInfo(grade, out info);

        m_GradeItem.SetGrade(grade);

        // SeasonBonusNumbers is read at the same index, so it must be at least as long as
        // SeasonBonusIds.
        for (int i = 0; i < gi.SeasonBonusIds.Length; i++)
        {
            int dropId = gi.SeasonBonusIds[i];
            int num = gi.SeasonBonusNumbers[i];
            DropItemUI item = Object.Instantiate(m_ItemPrefab);
            item.SetInfo(dropId, num,0,0, null, null);
            item.gameObject.SetActive(true);
            // Passing false keeps the clone's local layout values instead of its world position
            // when it joins the prefab's parent.
            item.transform.SetParent(m_ItemPrefab.transform.parent, false);
        }

        if(LocalPlayerDatabase.Settings.gradeUnlockLevel>LocalPlayerDatabase.PlayerInfo.publicInfo.levelInfo.level)
        {
            m_BubbleTips.text = Localization.WordOpenGradeTips;
        }

        Invoke("ShowBottom", m_bottomDelay);
    }

    private void ShowBottom()
    {
        m_Bottom.SetActive(true);
    }
}
