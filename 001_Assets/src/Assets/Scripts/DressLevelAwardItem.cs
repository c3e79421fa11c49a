/*
 * One row of the dress level award list. SetInfo loads the level's table row and fills the level
 * label, reward slots and special markers. RefreshUI sets the receive button's state from
 * DressLevelManager and reruns on each OnAwardsChanged while enabled. OnReceive requests the
 * level's awards and shows them in a reward popup whose callback marks the level received.
 */
using GameMessages;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DressLevelAwardItem : MonoBehaviour
{
    public DressLevelItemUI m_DressLevelItemUI;
    public Text m_DressLevelText;
    public GameObject m_SpecialAwardBg;
    public Transform m_AwardsContainer;
    public GameObject[] m_PlusSigns;
    public UIStateItem m_Button;
    public GameObject m_SpecialAwardEffectPrafab;
    public CommonRewardPopupUI m_CommonRewardPopup;
    private DressLevelInfo m_LevelInfo;

    private void OnDisable()
    {
        DressLevelManager.OnAwardsChanged -= new Delegates.VoidCallback(this.RefreshUI);
    }

    private void OnEnable()
    {
        DressLevelManager.OnAwardsChanged += new Delegates.VoidCallback(this.RefreshUI);
    }

    private void OnReceiveSuccess()
    {
        DressLevelManager.Inst.SetReceived(this.m_LevelInfo.Id);
    }

    private void RefreshUI()
    {
        bool flag = DressLevelManager.Inst.CanReceive(this.m_LevelInfo.Id);
        bool flag2 = this.m_LevelInfo.Id <= DressLevelManager.Inst.CurLevel;
        // State 0 when the awards can be received, 1 when the level is reached (Id at or below
        // CurLevel) but not receivable, 2 when not yet reached.
        this.m_Button.State = flag ? 0 : (flag2 ? 1 : 2);
    }

    public void OnReceive()
    {
        HttpRequestReceiveDressLevelAwards request = new HttpRequestReceiveDressLevelAwards();
        request.level = this.m_LevelInfo.Id;
        GameHttpManager.Inst.Send<HttpResponseReceiveDressLevelAwards>(request, delegate (HttpResponseReceiveDressLevelAwards response) {
            // OnReceiveSuccess is handed to the popup, so the level is recorded as received
            // through the popup's callback rather than on the response itself.
            CommonRewardPopupUI ui = CommonRewardPopupUI.Show(this.m_CommonRewardPopup, new Delegates.VoidCallback(this.OnReceiveSuccess));
            for (int i = 0; i < response.awards.Length; i++)
            {
                ui.AddDropItem(response.awards[i]);
            }
        }, null, null, true);
    }

    public void SetInfo(int level)
    {
        this.m_LevelInfo = LocalResources.DressLevelTable.Get(level);
        this.m_DressLevelItemUI.SetLevel(level);
        this.m_DressLevelText.text = level.ToString();
        // Point picks the look: below 3 shows the plain number, 3 or more shows the level badge,
        // and above 1 adds the special background; Point 2 gives number plus special background.
        this.m_DressLevelText.gameObject.SetActive(this.m_LevelInfo.Point < 3);
        this.m_DressLevelItemUI.gameObject.SetActive(this.m_LevelInfo.Point >= 3);
        this.m_SpecialAwardBg.SetActive(this.m_LevelInfo.Point > 1);
        for (int i = 0; i < this.m_AwardsContainer.childCount; i++)
        {
            DropItemUI component = this.m_AwardsContainer.GetChild(i).GetComponent<DropItemUI>();
            if (component != null)
            {
                // Slot i is shown only if the level has an i-th reward; RewardCounts must be at
                // least as long, and each slot needs a UITipsDialogController.
                bool flag = this.m_LevelInfo.RewardIds.Length > i;
                component.gameObject.SetActive(flag);
                if (flag)
                {
                    int num2 = this.m_LevelInfo.RewardIds[i];
                    component.SetInfo(num2, this.m_LevelInfo.RewardCounts[i], 0, 0, null, null);
                    component.GetComponent<UITipsDialogController>().SetTips(LocalResources.DropItemTable.Get(num2).Tips, null);
                    if (ArrayUtility.Contains<int>(this.m_LevelInfo.SpecialRewardIds, num2))
                    {
                        component.ShowEffect(this.m_SpecialAwardEffectPrafab);
                    }
                    else
                    {
                        component.HideEffect();
                    }
                }
                // Plus sign i-1 sits before slot i and follows its visibility; with 2 rewards and
                // 4 slots, sign 0 shows and signs 1 and 2 hide.
                if ((i > 0) && (this.m_PlusSigns.Length > (i - 1)))
                {
                    this.m_PlusSigns[i - 1].SetActive(flag);
                }
            }
        }
        this.RefreshUI();
    }
}
