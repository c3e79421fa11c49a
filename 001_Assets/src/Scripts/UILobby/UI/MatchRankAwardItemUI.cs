/*
 * One row of the match reward list: a rank label and a horizontal strip of reward icons.
 * showItemData picks the background and the "my rank" marker for the player's own row, then styles
 * the rank text by row position. It then resizes a pool of MatchRewardItem clones of the hidden
 * template to the award's item count, and fills each clone from the drop item table. Spare clones
 * are hidden, not destroyed, so later calls reuse them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchRankAwardItemUI : UIMaskItem {
    public Sprite m_Bg1;
    public Sprite m_Bg2;

    public GameObject m_MyRankIcon;
    public Image m_Bg;
    public BoxOpenUI m_BoxOpenUI;
    public MatchRewardItem m_MatchRewardItem;
    public Transform m_HorizontalGroup;
    public Text m_RankNumTxt;

    public Color fristColor;
    public Color firstOutLineColor;

    public Color secondColor;
    public Color secondOutLineColor;

    public Color thridColor;
    public Color thridOutLineColor;

    public Color defualtColor;
    /// <summary>
    /// Pool of cloned reward icons; it only grows, and entries past the current item count stay
    /// hidden.
    /// </summary>
    private List<MatchRewardItem> m_ItemList = new List<MatchRewardItem>();    

    void Start() {
        // The template itself stays hidden so only clones appear.
        m_MatchRewardItem.gameObject.SetActive(false);

    }

    public void showItemData(GameMessages.MatchAwardItemInfo info, bool hasAward,int index) {
        if (!hasAward) {
            m_Bg.sprite = m_Bg1;
            m_MyRankIcon.SetActive(false);
        } else {
            m_Bg.sprite = m_Bg2;
            m_MyRankIcon.SetActive(true);
        }


        UpdateTxtColor(index, info.numStr);

        // Example: a pool of 5 with 3 items gives diff 2, which hides indexes 4 and 3. A pool of 2
        // with 4 items gives diff -2, which clones two more.
        int diff = m_ItemList.Count - info.itemIds.Length;
        if (diff > 0) {
            for (int i = 1; i <= diff; ++i) {
                MatchRewardItem newItem = m_ItemList[m_ItemList.Count - i];
                newItem.gameObject.SetActive(false);
            }
        } else if (diff < 0) {
            for (int i = diff; i < 0; ++i) {
                // New clones are parented and added inactive; the fill loop below turns on the
                // ones in use.
                MatchRewardItem newItem = GameObject.Instantiate<MatchRewardItem>(m_MatchRewardItem);
                newItem.gameObject.SetActive(true);
                newItem.transform.SetParent(m_HorizontalGroup.transform, false);
                m_ItemList.Add(newItem);
                newItem.gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < info.itemIds.Length; ++i) {
            int itemId = info.itemIds[i];
            // itemNums is read by the same index as itemIds, so it needs at least as many entries.
            int itemNum = info.itemNums[i];
            MatchRewardItem itemUI = m_ItemList[i];
            itemUI.gameObject.SetActive(true);
            DropItem dropCtrl = LocalResources.DropItemTable.Get(itemId);
            itemUI.m_Img.sprite = SpriteSource.Inst.FindSprite(dropCtrl.Icon);
            itemUI.SetTips(dropCtrl.Tips);
            // A count of 1 shows no number. A non-null Title from the drop table replaces the
            // number text.
            itemUI.m_Num.text = itemNum == 1 ? string.Empty : itemNum.ToString();
            if (dropCtrl.Title != null) {
                itemUI.m_Num.text = dropCtrl.Title;
            }
        }
    }

    /// <summary>
    /// Rows 0 to 2 wrap the text in MatchRankingTxt and get their own color and outline color.
    /// Other rows show the raw text with the outline off.
    /// </summary>
    void UpdateTxtColor(int index, string str) {
        // Turned back on first because rows are reused and the default case turns it off.
        m_RankNumTxt.GetComponent<Outline>().enabled = true;
        switch (index) {
            case 0:
                m_RankNumTxt.text = string.Format(Localization.MatchRankingTxt, str);
                m_RankNumTxt.color = fristColor;
                m_RankNumTxt.GetComponent<Outline>().effectColor = firstOutLineColor;
                break;
            case 1:
                m_RankNumTxt.text = string.Format(Localization.MatchRankingTxt,str);
                m_RankNumTxt.color = secondColor;
                m_RankNumTxt.GetComponent<Outline>().effectColor = secondOutLineColor;
                break;
            case 2:
                m_RankNumTxt.text = string.Format(Localization.MatchRankingTxt, str);
                m_RankNumTxt.color = thridColor;
                m_RankNumTxt.GetComponent<Outline>().effectColor = thridOutLineColor;
                break;
            default:
                m_RankNumTxt.text = str;
                m_RankNumTxt.color = defualtColor;
                m_RankNumTxt.GetComponent<Outline>().enabled = false;
                break;
        }
    }
}
