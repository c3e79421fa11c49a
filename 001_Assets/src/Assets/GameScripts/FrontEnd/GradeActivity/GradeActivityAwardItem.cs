/*
 * Renders one tiered reward box in the grade activity panel and claims its rewards. SetData takes
 * a table row and reads GradeActivityUtility to set the box state, the effect and the tip. It then
 * resizes a reusable pool of DropItemUI copies to match the row's award list and fills them in.
 * ReceiveReward sends a claim request and shows the returned items in a popup. The player data is
 * refreshed only when that popup closes, which in turn leads the owning panel to call SetData
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GradeActivityAwardItem : MonoBehaviour {

    public BoxSprite m_Box;
    public DropItemUI m_AwardItem;
    public RectTransform m_Transform;
    public CommonRewardPopupUI m_RewardPopup;
    public GameObject m_Tips;

    /// <summary>
    /// Reusable pool of award slots, kept between SetData calls; slots are only added or hidden,
    /// never destroyed.
    /// </summary>
    private List<DropItemUI> m_Rewards;
    /// <summary>
    /// Row from the last SetData call; ReceiveReward needs it, so SetData must run first.
    /// </summary>
    private GradeActivityTableInfo m_Info;


    void Awake() {
        m_Rewards = new List<DropItemUI>();
    }

    void Start() {
        m_Tips.SetActive(false);
        m_AwardItem.gameObject.SetActive(false);
    }

    public void SetData(GradeActivityTableInfo info) {
        m_Info = info;

        m_Box.SetBoxId(info.BoxId);
        if (GradeActivityUtility.IsReceivedRewards(info.Id)) {
            m_Box.OpenBox();
            m_Box.ClearEff();
            m_Box.GetComponent<Button>().enabled = false;
        } else {
            m_Box.GetComponent<Button>().enabled = true;
        }

        if (GradeActivityUtility.CanReceivedRewards(info.Id)) {
            m_Tips.SetActive(true);
            m_Box.ShowEff();
        } else {
            m_Tips.SetActive(false);
            m_Box.ClearEff();
        }

        // A negative value is the number of slots to create and a positive value is the number of
        // surplus slots to hide. For example, a pool of 2 with 5 awards gives -3, so the loop runs
        // for i = -3, -2, -1 and adds three slots. A pool of 5 with 3 awards gives 2, so the slots
        // at indexes 4 and 3 are hidden.
        int needAdd = m_Rewards.Count - m_Info.MainAwards.Length;
        if (needAdd < 0) {
            for (int i = needAdd; i < 0; i++) {
                DropItemUI item = Instantiate(m_AwardItem);
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_Transform, false);
                m_Rewards.Add(item);
                item.gameObject.SetActive(false);
            }
        } else if (needAdd > 0) {
            for (int i = 1; i <= needAdd; i++) {
                DropItemUI item = m_Rewards[m_Rewards.Count - i];
                item.gameObject.SetActive(false);
            }
        }

        // MainAwardCounts is indexed in step with MainAwards, so it must be at least as long. Each
        // count string is shown as given, in the slot's name label.
        for (int i = 0; i < info.MainAwards.Length; i++) {
            int id = info.MainAwards[i];
            string count = info.MainAwardCounts[i];

            DropItemUI item = m_Rewards[i];
            item.transform.SetParent(m_Transform, false);
            item.gameObject.SetActive(true);
            item.GetComponent<DropItemUI>().SetInfo(id);
            item.m_ItemName.text = count;
        }
    }

    public void ReceiveReward() {
        if (LocalPlayerDatabase.GradeActivityInfo == null) {
            return;
        }
        // Already-claimed boxes fail this check and also skip the else-if, so tapping an opened
        // box does nothing.
        if (GradeActivityUtility.CanReceivedRewards(m_Info.Id)) {
            GameMessages.HttpRequestReceiveAward request = new GameMessages.HttpRequestReceiveAward();
            request.awardId = m_Info.Id;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseReceiveAward>(request, (response) => {
                m_Box.OpenBox();
                m_Box.ClearEff();
                var popup = CommonRewardPopupUI.Show(m_RewardPopup, () => {
                    LocalPlayerDatabase.RefreshGradeActivityInfo();
                });
                for (int i = 0; i < response.awards.Length; i++) {
                    var info = response.awards[i];
                    popup.AddDropItem(info.itemID, info.itemCount);
                }
            });
        } else if (!GradeActivityUtility.IsReceivedRewards(m_Info.Id)) {
            UILobby.Current.ShowTips(Localization.AchieveGradeStarMayReceive);
        }
    }

}
