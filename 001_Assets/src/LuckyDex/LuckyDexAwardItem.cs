/*
 * Shows one award's icon, frame and tip, and greys it out when the player does not own it. SetInfo
 * looks up the drop item, sets both sprites, applies ownership styling by item type and
 * initialises the tip with the same id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDexAwardItem : MonoBehaviour
{
    public Image m_IconImage;
    public Image m_FrameImage;
    public DropItemTips m_DropItemTips;

    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;
    public Sprite m_NormalFrame;

    private DropItem m_Item;

    public void SetInfo(int id)
    {
        m_Item = LocalResources.DropItemTable.Find(id);
        m_IconImage.sprite = SpriteSource.Inst.FindSprite(m_Item.Icon);
        m_FrameImage.sprite = SpriteSource.Inst.FindSprite(m_Item.Frame);
        ProcessItemType(m_Item);
        m_DropItemTips.Init(id);
    }

    private void ProcessItemType(DropItem item)
    {
        // Skins are checked by TypeId, while pendants and decorations are checked by the item's
        // own Id. Other types get no material change.
        if (item.Type == DropItemType.Skin)
        {
            SetOwn(LocalPlayerDatabase.IsSkinOwned(item.TypeId));
        }
        else if (item.Type == DropItemType.HangWidget)
        {
            SetOwn(LocalPlayerDatabase.IsPendantOwned(item.Id));
        }
        else if (item.Type == DropItemType.Decoration)
        {
            SetOwn(LocalPlayerDatabase.IsOrnamentOwned(item.Id));
        }

    }

    private void SetOwn(bool own)
    {
        // Includes this object's own Image, but only active children.
        var imgs = GetComponentsInChildren<Image>();
        if (own)
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                imgs[i].material = m_OptimizedMaterial;
            }
        }
        else
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                // The object named "Frame" keeps its material, so the frame stays coloured while
                // the rest turns grey.
                if (imgs[i].gameObject.name != "Frame")
                    imgs[i].material = m_GrayMaterial;
            }
        }
    }
}
