/*
 * Full-page grade activity view: a daily box plus a star progress bar holding up to five tier
 * reward boxes. Data-change events and OnEnable only set a dirty flag. Update then rebuilds the
 * page once per frame from LocalPlayerDatabase.GradeActivityInfo through Reset,
 * SetDailyReciveStatus and SetAccumulateAward. Table row 0 feeds the daily box and rows 1 onward
 * feed the tiers. A looping DOTween bounce on the arrow is restarted on each rebuild and killed on
 * destroy. ClickBox claims the daily reward or shows the tip for the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class GradeActivityUI : UIEventListener {

    public Text m_Date;
    public Image m_Progress;
    public BoxSprite m_DailyBox;
    public GameObject m_Tips;
    public GameObject m_TargetTips;
    public GameObject m_OpenBoxBtn;
    public Text m_StarCount;
    public Text m_ProgressTxt;
    public GameObject m_Arrow;
    /// <summary>
    /// The layout values below are in anchored pixels. The bar spans 734 units starting at x =
    /// -367, so it runs from -367 to 367.
    /// </summary>
    private int m_AwardCount = 6;
    private int m_ProgressIconY = -5;
    private int m_ProgressW = 734;
    private int m_ProgressX = -367;
    private int m_ArrowY = 60;
    public CommonRewardPopupUI m_RewardPopup;
    public List<GradeActivityAwardItem> m_List;
    public List<GameObject> m_ProgressIconList;

    private int m_MaxStarCount;
    private int m_DailyBoxIndex = 0;
    /// <summary>
    /// Several change events in one frame cause only one rebuild, in the next Update.
    /// </summary>
    private bool m_Dirty = false;
    Tweener tween = null;

    void Start() {
        LocalPlayerDatabase.OnGradeActivityInfoChanged += MarkDirty;
        SetRemainTime();
    }

    void OnDestroy() {
        LocalPlayerDatabase.OnGradeActivityInfoChanged -= MarkDirty;
        if (tween != null) {
            tween.Kill();
            tween = null;
        }
    }

    void OnEnable() {
        MarkDirty();
    }

    private void MarkDirty() {
        m_Dirty = true;
    }

    void Update() {
        if (m_Dirty) {
            UpdateStatus();
            m_Dirty = false;
        }
    }

    private void Reset() {
        m_Tips.SetActive(false);
        m_TargetTips.SetActive(false);
        m_OpenBoxBtn.SetActive(false);
        foreach (var go in m_ProgressIconList) {
            go.SetActive(false);
        }
        foreach (var item in m_List) {
            item.gameObject.SetActive(false);
        }
    }

    private void SetDailyReciveStatus() {
        GameMessages.HttpResponseGradeActivity result = LocalPlayerDatabase.GradeActivityInfo;
        // isRecive 1 means the daily box can be claimed, and 2 means it has been claimed. Any
        // other value shows the target tip.
        m_OpenBoxBtn.SetActive(result.isRecive == 1);
        if (result.isRecive == 1) {
            m_OpenBoxBtn.SetActive(true);
            m_DailyBox.GetComponent<Animation>().Play();
            m_DailyBox.ShowEff();
        } else {
            m_DailyBox.ClearEff();
            m_DailyBox.GetComponent<Animation>().Stop();
        }
        if (result.isRecive == 2) {
            m_DailyBox.OpenBox();
            m_DailyBox.ClearEff();
            m_Tips.SetActive(true);
        } else {
            m_TargetTips.SetActive(true);
        }
    }

    private void SetAccumulateAward() {
        GameMessages.HttpResponseGradeActivity result = LocalPlayerDatabase.GradeActivityInfo;
        // Row 0 is the daily box, so tiers use rows 1 to count. A table of 10 rows gives 5 tiers,
        // because it is capped at m_AwardCount - 1. A table of 4 rows gives 3 tiers. The last
        // shown tier's Progress becomes the bar's full value.
        int count = LocalResources.m_GradeActivityTable.Count > m_AwardCount ? m_AwardCount - 1 : LocalResources.m_GradeActivityTable.Count - 1;
        m_MaxStarCount = LocalResources.m_GradeActivityTable.Find(count).Progress;
        // m_ProgressIconList and m_List need at least count entries each.
        for (int i = 0; i < count; i++) {
            GradeActivityTableInfo info = LocalResources.m_GradeActivityTable.Find(i + 1);
            GameObject go = m_ProgressIconList[i];
            GradeActivityAwardItem item = m_List[i];
            item.gameObject.SetActive(true);
            item.SetData(info);
            go.GetComponentInChildren<Text>(true).text = info.Progress.ToString();
            go.SetActive(true);
            // A tier at 50 of 100 stars sits at -367 + 734 × 0.5 = 0, the bar's middle.
            float value = m_ProgressX + ((float)m_ProgressW * ((float)info.Progress / (float)m_MaxStarCount));
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(value, m_ProgressIconY);
        }

        // fillAmount is not clamped here; the Image clamps it to 0..1. The arrow position is not
        // clamped and can pass the bar's end when count exceeds the maximum.
        m_Progress.fillAmount = (float)result.count / (float)m_MaxStarCount;
        float x = m_ProgressX + ((float)m_ProgressW * ((float)result.count / (float)m_MaxStarCount));
        m_Arrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, m_ArrowY);

        // The rebuild runs on every data change, so the previous bounce is killed first to stop
        // tweens piling up on the arrow.
        if (tween != null) {
            tween.Kill(false);
            tween = null;
        }
        RectTransform rectTran = m_Arrow.GetComponent<RectTransform>();
        // The arrow bounces forever between its set y of 60 and 70, over 0.5 seconds each way.
        tween = rectTran.DOAnchorPosY(70, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        if (result.count < m_MaxStarCount) {
            m_ProgressTxt.text = Localization.AccumulateGradeStar;
        } else {
            m_ProgressTxt.text = Localization.AccumulateGradeStarComplete;
        }
    }

    private void UpdateStatus() {
        GameMessages.HttpResponseGradeActivity result = LocalPlayerDatabase.GradeActivityInfo;
        if (result == null) {
            return;
        }
        Reset();
        // The daily box always takes its box id from table row 0 (m_DailyBoxIndex).
        m_DailyBox.SetBoxId(LocalResources.m_GradeActivityTable.Find(m_DailyBoxIndex).BoxId);
        m_StarCount.text = result.count.ToString();

        SetDailyReciveStatus();
        SetAccumulateAward();
    }

    private void SetRemainTime() {
        // Both timestamps are converted with the same fixed -18000-second offset. "{0:M}" is
        // .NET's month-day pattern.
        DateTime startTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.gradeActivityStartTime, -18000);
        DateTime endTime = UtcTimeStamp.GetDate(LocalPlayerDatabase.Settings.gradeActivityEndTime, -18000);
        m_Date.text = string.Format("{0:M}-{1:M}", startTime, endTime);
    }

    public void ShowGradeActivityPrompt() {
        ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.GradeActivityPrompt);
    }

    /// <summary>
    /// The claim result updates the box at once, but the data refresh waits until the popup closes.
    /// </summary>
    public void ClickBox() {
        GameMessages.HttpResponseGradeActivity result = LocalPlayerDatabase.GradeActivityInfo;
        if (result == null) {
            return;
        }
        if (result.isRecive == 1) {
            GameMessages.HttpRequestGradeDailyRewards request = new GameMessages.HttpRequestGradeDailyRewards();
            GameHttpManager.Inst.Send<GameMessages.HttpResponseGradeDailyRewards>(request, (response) => {
                m_DailyBox.OpenBox();
                m_DailyBox.ClearEff();
                var popup = CommonRewardPopupUI.Show(m_RewardPopup, () => {
                    LocalPlayerDatabase.RefreshGradeActivityInfo();
                });
                for (int i = 0; i < response.awards.Length; i++) {
                    var info = response.awards[i];
                    popup.AddDropItem(info.itemID, info.itemCount);
                }
            });
        } else if (result.isRecive == 2) {
            // Both tips reuse the text already set on the hidden tip labels.
            UILobby.Current.ShowTips(m_Tips.GetComponent<Text>().text);
        } else {
            UILobby.Current.ShowTips(m_TargetTips.GetComponent<Text>().text);
        }
    }

}
