/*
 * Fills a special-box popup from a box ID, setting the box sprite and the title from BoxTable; the
 * open button plays the opening for that ID as a Special box and closes the popup when done.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;

public class SpecialRewardUI : MonoBehaviour
{
    public Text m_Title;
    public BoxSprite m_Box;
    public BoxOpenUI m_BoxOpenUI;
    private int m_BoxID;

    public void SetReward(int boxID)
    {
        m_BoxID = boxID;
        //获取小箱子
        m_Box.SetBoxId(boxID);

        string title = LocalResources.BoxTable.Get(boxID).Desc;

        //显示弹出框的标题文字
        if (!string.IsNullOrEmpty(title))
        {
            m_Title.text = title;
        }
    }

    public void OnOpenClicked()
    {
        //播放奖励弹窗
        BoxOpenUI.OpenBoxByTypeID(m_BoxOpenUI, m_BoxID, BoxType.Special, () =>
        {
            GetComponent<UIPopup>().GoBack();
        });
    }
}
