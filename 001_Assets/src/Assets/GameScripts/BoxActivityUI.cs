/*
 * Shows the player's progress through a ladder of activity boxes and lets them open the current
 * box. The ladder is loaded once from resources in Awake, and the player's current box and key
 * counts come from LocalPlayerDatabase. Entering the UI either requests a refresh, when nothing is
 * cached, or marks the view dirty. The database change event also marks it dirty, and Update then
 * redraws once through UpdateContent. Opening a box checks the key count and hands off to
 * BoxOpenUI, passing RefreshInfo as the callback so the cycle can repeat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BoxActivityUI : UIEventListener
{
    [Space(20)]
    public BoxOpenUI m_BoxOpenUI;

    public BoxSprite m_BoxSprite;

    public Button m_BoxOpenButton;

    public Text m_BoxNameText;

    public Text m_TimeText;

    public Text m_OwnedKeys;

    public Text m_NeedKeys;

    public Text m_TipText;

    public GameObject m_MaxLimit;


    /// <summary>
    /// Set by MarkDirty and cleared in Update, so several changes in one frame cause one redraw.
    /// </summary>
    private bool m_Dirty = false;

    private List<BoxInfo> m_ActivityBoxInfos = new List<BoxInfo>();


    private void Awake()
    {
        // Kept disabled until UpdateContent has run with valid info.
        m_BoxOpenButton.interactable = false;

        m_ActivityBoxInfos = LocalResources.GetBoxListByType(GameMessages.BoxType.Activity);

        // Subscribed for the whole object lifetime and removed in OnDestroy, so changes that
        // arrive while the panel is hidden still mark it dirty.
        LocalPlayerDatabase.OnBoxActivityInfoChanged += OnBoxActivityInfoChanged;
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnBoxActivityInfoChanged -= OnBoxActivityInfoChanged;
    }

    public override void OnEnterUI(int param = 0)
    {
        // With nothing cached, this only requests a refresh and does not mark the view dirty, so
        // the redraw waits for OnBoxActivityInfoChanged.
        if (LocalPlayerDatabase.BoxActivityInfo == null)
        {
            RefreshInfo();
        }
        else
        {
            MarkDirty();
        }
    }

    private void MarkDirty()
    {
        m_Dirty = true;
    }

    private void Update()
    {
        if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    private void RefreshInfo()
    {
        LocalPlayerDatabase.RefreshBoxActivityInfo();
    }

    private void OnBoxActivityInfoChanged()
    {
        MarkDirty();
    }

    private void UpdateContent()
    {
        var activityBoxInfo = LocalPlayerDatabase.BoxActivityInfo;
        if (activityBoxInfo == null || m_ActivityBoxInfos == null)
        {
            return;
        }

        var maxIndex = m_ActivityBoxInfos.Count;
        // Count serves as the "not found" index. With three ladder boxes, an id matching index 1
        // gives 1; an id matching none gives 3, which equals maxIndex and counts as max level.
        var currentIndex = maxIndex;
        for (var i = 0; i < m_ActivityBoxInfos.Count; i++)
        {
            //如果相同则会取最下面一级
            if (activityBoxInfo.boxID == m_ActivityBoxInfos[i].Id)
            {
                currentIndex = i;
                break;
            }
        }

        var isMax = currentIndex == maxIndex;

        //满级就用最大
        var boxInfo = isMax ?
            m_ActivityBoxInfos[m_ActivityBoxInfos.Count - 1] :
            LocalResources.BoxTable.Get(activityBoxInfo.boxID);

        m_BoxSprite.SetBoxId(boxInfo.Id);
        m_BoxNameText.text = boxInfo.Name;

        if (isMax)
        {
            m_BoxSprite.OpenBox(); //满级就显示打开状态
        }

        // The idle animation is turned off at max level, so the opened box stays still.
        var animation = m_BoxSprite.GetComponent<Animation>();
        if (animation != null)
        {
            animation.enabled = !isMax;
        }

        var dt_start = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.boxActivityStartTime, -18000);
        var dt_end = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.boxActivityEndTime, -18000);

        // The "M" format prints month and day only.
        m_TimeText.text = string.Format("{0:M} - {1:M}", dt_start, dt_end);


        m_OwnedKeys.text = activityBoxInfo.selfKeys.ToString();
        m_NeedKeys.text = boxInfo.NeedKeys.ToString();

        // Literal backslash-n sequences in the localized text become real line breaks before
        // today's key cap is inserted.
        m_TipText.text = string.Format(Localization.BoxActivityDayLimitTips.Replace("\\n", "\n"), activityBoxInfo.maxKeysTdy);

        // The limit is reached when today's collected keys are at least today's cap, for example
        // 10 of 10. This shows the tip panel and the max marker.
        var isreachedDailyLimited = activityBoxInfo.totalKeysTdy >= activityBoxInfo.maxKeysTdy;

        m_TipText.transform.parent.gameObject.SetActive(isreachedDailyLimited);

        m_MaxLimit.SetActive(isreachedDailyLimited);

        var state = m_BoxOpenButton.transform.parent.GetComponent<UIStateItem>();
        state.State = isMax ? 1 : 0;

        m_BoxOpenButton.interactable = true;
    }

    public void OnClickOpenBox()
    {
        var activityBoxInfo = LocalPlayerDatabase.BoxActivityInfo;
        // A box id of 0 is treated as nothing to open.
        if (activityBoxInfo == null || activityBoxInfo.boxID == 0)
        {
            return;
        }

        var boxInfo = LocalResources.BoxTable.Get(activityBoxInfo.boxID);

        // For example, needing 5 keys with 3 owned shows the not-enough tip and stops.
        if (boxInfo.NeedKeys > activityBoxInfo.selfKeys)
        {
            UILobby.Current.ShowTips(Localization.BoxKeysNotEnoughTips);
            return;
        }

        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, activityBoxInfo.boxID, GameMessages.BoxType.Activity, RefreshInfo);
    }
}
