/*
 * Fills one VIP reward row from an item string. An id=text=buy-text string looks up the drop item
 * for its icon and background frame and fills the three texts. A string with no '=' is copied into
 * every assigned text and leaves the icons unchanged.
 */
using GameMessages;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VipAwardItem : MonoBehaviour
{
    public Image m_Icon;
    public Image m_IconBg;
    public Text m_ItemDescribe;
    public Text m_Describe;
    public Text m_BuyDescribe;
    void Start()
    {

    }
    void Update()
    {

    }
    public void ShowData(string itemStr, string RewardDescriptionItemStr)
    {
        if (itemStr.IndexOf('=') != -1)
        {
            // Expected layout: part 0 is the drop-item id, part 1 the item text, part 2 the buy
            // text.
            string[] dropStrSplit = itemStr.Split('=');
            int itemId = Convert.ToInt32(dropStrSplit[0]);
            DropItem dropItem = LocalResources.DropItemTable.Get(itemId);
            m_Icon.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
            m_IconBg.sprite = SpriteSource.Inst.FindSprite(dropItem.Frame);

            m_ItemDescribe.text = dropStrSplit[1];
            if (m_BuyDescribe != null)
            {
                // Part 2 is read only when m_BuyDescribe is assigned, so a two-part string works
                // only for rows without that text.
                m_BuyDescribe.text = dropStrSplit[2];
            }
            if (m_Describe != null)
            {
                m_Describe.text = RewardDescriptionItemStr;
            }
        }
        else
        {
            // A plain string fills every assigned text and leaves the icons as they were.
            m_ItemDescribe.text = itemStr;
            if (m_Describe != null)
            {
                m_Describe.text = itemStr;
            }
            if (m_BuyDescribe != null)
            {
                m_BuyDescribe.text = itemStr;
            }
        }
    }
}
