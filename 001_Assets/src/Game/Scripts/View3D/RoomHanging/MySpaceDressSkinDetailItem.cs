/*
 * Fills one card in the skin detail popup from a drop item, setting the using mark, name and owned
 * look according to the item's type. The skin card shows the default-image label and is marked in
 * use when no ornament is attached. A decoration keeps its icon and is grayed through SetOwn when
 * not owned. Wings and tail pipes go through SetQuestionOwn, which hides the icon behind a
 * question image when not owned. Any other type logs an error after the icon and frame have
 * already been set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MySpaceDressSkinDetailItem : MonoBehaviour
{
    public Image m_IconImage;
    public Image m_FrameImage;
    public GameObject m_UsingMark;
    public Text m_NameText;
    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;
    public Image m_QuestionSpr;

    public void SetInfo(DropItem dropItem, GameMessages.HttpResponsePlayerInfo playerInfo)
    {
        m_IconImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
        m_FrameImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Frame);
        if (dropItem.Type == DropItemType.Skin)
        {
            m_NameText.text = Localization.SpaceDressDefaultImage;
            GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(dropItem.TypeId, playerInfo);
            // The skin card never calls SetOwn or SetQuestionOwn, so its materials are left as
            // they were.
            m_UsingMark.SetActive(skinRelation.ornamentID == 0);
        }
        else if (dropItem.Type == DropItemType.Decoration)
        {
            m_UsingMark.SetActive(LocalPlayerDatabase.IsOrnamentUsing(dropItem.Id, playerInfo));
            SetOwn(LocalPlayerDatabase.IsOrnamentOwned(dropItem.Id, playerInfo));
            m_NameText.text = dropItem.Name;
        }
        else if (dropItem.Type == DropItemType.Wings)
        {
            m_UsingMark.SetActive(LocalPlayerDatabase.IsWingsUsing(dropItem.Id, playerInfo));
            SetQuestionOwn(LocalPlayerDatabase.IsWingsOwned(dropItem.Id, playerInfo));
            m_NameText.text = dropItem.Name;
        }
        else if (dropItem.Type == DropItemType.TailPipe)
        {
            m_UsingMark.SetActive(LocalPlayerDatabase.IsTailPipeUsing(dropItem.Id, playerInfo));
            SetQuestionOwn(LocalPlayerDatabase.IsTailPipeOwned(dropItem.Id, playerInfo));
            m_NameText.text = dropItem.Name;
        }
        else
        {
            Debugger.LogError("错误的物品类型 : " + dropItem.Type);
        }
    }

    void SetOwn(bool own)
    {
        m_IconImage.gameObject.SetActive(true);
        m_QuestionSpr.gameObject.SetActive(false);
        // GetComponentsInChildren collects only active Images, including any on this object
        // itself, and runs after the icon is re-enabled.
        Image[] images = GetComponentsInChildren<Image>();
        if (own)
        {
            for (int i = 0; i < images.Length; i++)
            {
                // An owned card puts the optimized material on every collected image.
                images[i].material = m_OptimizedMaterial;
            }
        }
        else
        {
            for (int i = 0; i < images.Length; i++)
            {
                // An unowned card grays only images on objects named Grid or Icon; all other
                // images keep whatever material they already had.
                if (images[i].gameObject.name == "Grid" || images[i].gameObject.name == "Icon")
                {
                    images[i].material = m_GrayMaterial;
                }
            }
        }
    }
    void SetQuestionOwn(bool own)
    {
        // When the item is not owned, the icon object is deactivated here, so the
        // GetComponentsInChildren call below does not collect it.
        m_IconImage.gameObject.SetActive(own);
        m_QuestionSpr.gameObject.SetActive(!own);
        Image[] images = GetComponentsInChildren<Image>();
        if (own)
        {
            for (int i = 0; i < images.Length; i++)
            {
                images[i].material = m_OptimizedMaterial;
            }
        }
        else
        {
            for (int i = 0; i < images.Length; i++)
            {
                if (images[i].gameObject.name == "Grid" || images[i].gameObject.name == "Icon")
                {
                    images[i].material = m_GrayMaterial;
                }
            }
        }
    }
}
