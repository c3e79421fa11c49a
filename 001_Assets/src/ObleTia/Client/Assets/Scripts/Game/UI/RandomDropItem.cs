/*
 * Shows one possible reward from a random drop: its icon, frame and name, and a count that is
 * either a single value or a min-max range. Awake wires the tips controller's enter and exit
 * callbacks, so hovering shows or hides the cloth store preview tooltip for this item. The tooltip
 * needs the item stored by the public SetInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomDropItem : MonoBehaviour
{
    private GameMessages.RandomItemInfo m_RandomItemInfo;

    public Image m_Icon;
    public Image m_Frame;
    public Text m_Count;
    public Text m_ItemName;

    public UITipsCommonController m_UITipsController;

    private void Awake()
    {
        if (m_UITipsController != null)
        {
            m_UITipsController.onEnterCallBack = ShowTip;
            m_UITipsController.onExitCallBack = HideTip;
        }
    }

    public void SetInfo(GameMessages.RandomItemInfo item)
    {
        m_RandomItemInfo = item;
        // The item is kept so the hover tooltip can show it later.
        SetInfo(item.itemID, item.itemCountMin, item.itemCountMax);
    }

    private void SetInfo(int itemID, int min, int max)
    {
        DropItem info = LocalResources.DropItemTable.Get(itemID);
        if (info == null)
        {
            return;
        }

        if (m_Icon != null)
        {
            m_Icon.sprite = SpriteSource.Inst.FindSprite(info.Icon);
        }

        if (m_Frame != null)
        {
            m_Frame.sprite = SpriteSource.Inst.FindSprite(info.Frame);
        }

        if (m_Count)
        {
            m_Count.gameObject.SetActive(true);
            // Equal bounds give "x5"; bounds of 2 and 5 give "x2-5".
            if (min == max)
            {
                m_Count.text = "x" + min.ToString();
            }
            else
            {
                m_Count.text = "x" + min.ToString() + "-" + max.ToString();
            }
        }

        if (m_ItemName != null)
        {
            m_ItemName.text = info.Name;
        }
    }

    private IEnumerator Refresh()
    {
        if (m_Count)
        {
            yield return Yielders.EndOfFrame;
            m_Count.gameObject.SetActive(false);
            yield return Yielders.EndOfFrame;
            m_Count.gameObject.SetActive(true);
        }
    }

    private void ShowTip()
    {
        // The tooltip appears only when the preview panel exists and an item has been set, and it
        // is placed at this entry's world position.
        if (ClothStoreItemPreviewUI.Instance != null && m_RandomItemInfo != null)
        {
            ClothStoreItemPreviewUI.Instance.OnShowTips(m_RandomItemInfo, transform.position);
        }
    }

    private void HideTip()
    {
        if (ClothStoreItemPreviewUI.Instance != null)
        {
            ClothStoreItemPreviewUI.Instance.OnHideTips();
        }
    }
}
