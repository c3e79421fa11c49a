/*
 * Screen listing dress levels that carry awards, with progress toward the next level. Start builds
 * one scroll item per level whose Point is above 0, and OnEnable shows level, progress and a drop
 * warning. OnEnterUI asks DressLevelManager to refresh awards. Each OnAwardsChanged scrolls to the
 * first receivable level or the current one, and clears the module tip when none is receivable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DressLevelAwardsUI : UIEventListener
{
    public LightUI.UIDataScrollView m_ScrollView;
    public DressLevelItemUI m_CurLevelItemUI;
    public Slider m_Progress;
    public Text m_ProgressText;
    public Text m_NextLevelDescText;
    public GameObject m_DressValueDownWarning;
    public CommonHelpPopupUI m_CommonHelpPopupUI;
    private List<DressLevelInfo> m_AwardLevelInfos;

    private void RefreshUI()
    {
        int curLevel = DressLevelManager.Inst.CurLevel;
        int curValue = DressLevelManager.Inst.CurValue;
        DressLevelInfo info = LocalResources.DressLevelTable.Get(curLevel);
        // Progress counts from the level's MinValue: MinValue 100, UpgradeNeedValue 50 and
        // CurValue 120 give 20/50, slider 0.4 and 30 still needed. A value below MinValue shows 0
        // and the warning.
        int num3 = Mathf.Max(0, curValue - info.MinValue);
        float num4 = ((float) num3) / ((float) info.UpgradeNeedValue);
        this.m_CurLevelItemUI.SetLevel(curLevel);
        this.m_Progress.value = num4;
        this.m_ProgressText.text = $"{num3}/{info.UpgradeNeedValue}";
        this.m_NextLevelDescText.text = string.Format(Localization.DressLevelUpDescFormat, info.UpgradeNeedValue - num3);
        this.m_DressValueDownWarning.SetActive(curValue < info.MinValue);
    }

    public void OnRuleButtonClicked()
    {
        CommonHelpPopupUI.Show(this.m_CommonHelpPopupUI, 0x3f2, true, true, null);
    }

    public override void OnEnterUI(int param = 0)
    {
        DressLevelManager.Inst.RefreshAwards();
    }

    private void OnAwardsChanged()
    {
        int num = DressLevelManager.Inst.FirstLevelCanReceive();
        int jumpLevel = (num > 0) ? num : DressLevelManager.Inst.CurLevel;
        // Finds the first listed level at or above the target: award levels 5, 10, 15 and target 7
        // give index 1. The result is -1 when every listed level is below the target.
        int num3 = this.m_AwardLevelInfos.FindIndex(p => p.Id == jumpLevel || p.Id > jumpLevel);
        this.m_ScrollView.m_ScrollRect.ScrollToItem(num3, false, false);
        if ((num == 0) && (ModuleStatusTip.Inst != null))
        {
            ModuleStatusTip.Inst.ClearStatus(GameMessages.ModuleType.DRESS_LEVEL_AWARDS, 0);
        }
    }

    private void OnDisable()
    {
        DressLevelManager.OnAwardsChanged -= new Delegates.VoidCallback(this.OnAwardsChanged);
    }

    private void OnEnable()
    {
        DressLevelManager.OnAwardsChanged += new Delegates.VoidCallback(this.OnAwardsChanged);
        this.RefreshUI();
    }

    private List<DressLevelInfo> GetAwardList()
    {
        List<DressLevelInfo> list = new List<DressLevelInfo>();
        IdBasedList<DressLevelInfo> dressLevelTable = LocalResources.DressLevelTable;
        // Ids 1 through Count are read; missing rows are skipped.
        for (int i = 1; i <= dressLevelTable.Count; i++)
        {
            DressLevelInfo item = dressLevelTable.Get(i);
            if ((item != null) && (item.Point > 0))
            {
                list.Add(item);
            }
        }
        return list;
    }

    private void Start()
    {
        this.m_AwardLevelInfos = this.GetAwardList();
        LightUI.CommonDataCollection models = new LightUI.CommonDataCollection();
        for (int i = 0; i < this.m_AwardLevelInfos.Count; i++)
        {
            DressLevelInfo info = this.m_AwardLevelInfos[i];
            // Each scroll item gets only the level id, under the key level.
            models[i]["level"] = info.Id;
        }
        this.m_ScrollView.AddItems(models.Array, -1);
    }
}
