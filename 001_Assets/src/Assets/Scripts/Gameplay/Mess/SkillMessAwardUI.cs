/*
 * Lists the award boxes from LocalPlayerDatabase.SkillMessInfo instead of the data the base award
 * panel uses. It keeps the same pattern: request data when none is cached, otherwise mark dirty,
 * then rebuild one BoxAwardItem per award in order.
 */
using GameMessages;
using UnityEngine;

//年度经典赛 排行页面
public class SkillMessAwardUI : MessAwardUI
{
    public override void OnEnterUI(int param)
    {
        if (LocalPlayerDatabase.SkillMessInfo == null)
            LocalPlayerDatabase.RefreshSkillMessInfo();
        else
            MarkDirty();
    }

    protected override void UpdateContent()
    {
        HttpResponseSkillMessInfo message = LocalPlayerDatabase.SkillMessInfo;
        if (message == null)
            return;

        // Arrange leaves exactly awards.Length clones active, so clone i shows awards[i].
        m_Batching.Arrange(message.awards.Length, m_BoxAwardItemPrefab.gameObject);

        for (int i = 0; i < message.awards.Length; ++i)
        {
            BoxAwardItem item = m_Batching.m_ActiveObjects[i].GetComponent<BoxAwardItem>();
            item.SetInfo(message.awards[i]);
        }
    }
}
