/*
 * Fills one column of the grade list. Each column shows a grade badge, a background sprite and
 * effects chosen by threshold. When the column is the player's grade, it also shows the player's
 * own head frame, plus the season reward icons. Reward icons are cloned from a template and pooled
 * in m_DropItems, so repeated SetInfo calls reuse earlier clones and hide the extras. Clicking the
 * background opens the tips popup with this grade's upgrade and new-season descriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GradeInfoItem : MonoBehaviour
{
    public GradeItem m_GradeItem;                       //等级
    public Image m_Bg;                                  //等级背景
    public HeadItem m_MyHead;
    public DropItemUI m_DropItem;
    public Transform m_DropItemLayout;                  //赛季奖励显示布局
    public GradeItemEffect m_Effect;                    //等级特效绘制
    public UIPopup m_GradeInfoTips;                     //等级信息描述界面

    private RectTransform m_BgRectTransform;
    private List<DropItemUI> m_DropItems = new List<DropItemUI>();

    /// <summary>
    /// Resolved on first use and cached for later reads.
    /// </summary>
    public RectTransform BgRectTransform
    {
        get
        {
            if (m_BgRectTransform == null)
            {
                m_BgRectTransform = m_Bg.gameObject.GetComponent<RectTransform>();
            }
            return m_BgRectTransform;
        }
    }

    public void SetMyGrade(bool isMyGrade)
    {
        if (m_MyHead != null)
        {
            // Toggles the head's parent, so the whole frame around the head shows or hides
            // together.
            m_MyHead.transform.parent.gameObject.SetActive(isMyGrade);
            if (isMyGrade)
            {
                m_MyHead.SetInfo(LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.PlayerInfo.publicInfo);
                m_MyHead.GetComponent<ShowVipInfo>().SetIconBox(LocalPlayerDatabase.PlayerInfo.publicInfo.curHeadBox);
                m_MyHead.GetComponent<ShowVipInfo>().UpdateVipInfo(LocalPlayerDatabase.LoginInfo.roleID, LocalPlayerDatabase.PlayerInfo.publicInfo);
            }
        }
    }

    public void SetInfo(GradeInfo gradeInfo, GradeMappingInfo gradeMapping, bool isMyGrade = false)
    {
        m_GradeItem.SetGrade(gradeMapping.Id);
        m_Bg.sprite = SpriteSource.Inst.FindSprite(gradeInfo.Background);

        //赛季特效
        m_Effect.SetInfo(gradeInfo);

        SetMyGrade(isMyGrade);

        //赛季奖励
        m_DropItem.gameObject.SetActive(false);
        // ids and nums are read pairwise by index, so nums must be at least as long as ids.
        int[] ids = gradeInfo.SeasonBonusIds;
        int[] nums = gradeInfo.SeasonBonusNumbers;
        // Example: with three clones pooled and two rewards, slots 0 and 1 are reused and the next
        // loop hides slot 2; with four rewards, one new clone is made.
        for (int i = 0; i < ids.Length; ++i)
        {
            int id = ids[i];
            int num = nums[i];
            DropItemUI nearDropItem;
            if (i < m_DropItems.Count)
            {
                nearDropItem = m_DropItems[i];
            }
            else
            {
                // The template stays inactive; clones are parented without keeping world position
                // so the layout places them.
                nearDropItem = Instantiate(m_DropItem);
                nearDropItem.transform.SetParent(m_DropItemLayout, false);
                m_DropItems.Add(nearDropItem);
            }
            nearDropItem.gameObject.SetActive(true);

            nearDropItem.SetInfo(id, num, 0, 0, null, null);
        }
        for (int i = ids.Length; i < m_DropItems.Count; i++)
        {
            m_DropItems[i].gameObject.SetActive(false);
        }

        //等级描述
        Button button = m_Bg.GetComponent<Button>();
        if (button != null && m_GradeInfoTips != null)
        {
            // Items are reused for different grades, so old listeners are cleared; otherwise one
            // click would open one popup per earlier SetInfo.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                UILobby.Current.Popup(m_GradeInfoTips);
                // The lambda captures this call's gradeInfo, so the popup describes the grade the
                // item was last set to.
                UILobby.Current.CurrentPopup().GetComponent<GradeTipsInfo>().SetInfo(gradeInfo.UpGradeDesc,gradeInfo.NewSeasonGradeDesc2);
            });
        }
    }
}
