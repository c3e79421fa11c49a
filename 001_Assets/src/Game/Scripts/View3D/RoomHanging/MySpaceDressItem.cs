/*
 * Fills one icon cell for either a skin or a hanging widget, chosen by m_DropItemType, and opens
 * the detail popup for skins on demand. SetInfo stores the player info first because both branches
 * and OpenDetail read it. A skin cell remembers its id so that OpenDetail can gather that skin's
 * decorations, tail pipes and wings. OpenDetail then either shows a tip when all three are empty
 * or hands the lists to MySpaceDressDetail.Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MySpaceDressItem : MonoBehaviour
{
    public DropItemType m_DropItemType;
    public Image m_IconImage;
    public Image m_FrameImage;
    public MySpaceDressDetail m_DetailUI;
    public Text m_LevelText;
    public Text m_DropNameText; //挂件名称
    private int m_SkinId;
    private GameMessages.HttpResponsePlayerInfo m_PlayerInfo;

    public void SetInfo(int id, GameMessages.HttpResponsePlayerInfo playerInfo)
    {
        m_PlayerInfo = playerInfo;
        if (m_DropItemType == DropItemType.Skin)
        {
            SetSkinInfo(id);
        }
        else
        {
            SetHangWidgetInfo(id);
        }
    }

    void SetSkinInfo(int skinId)
    {
        // OpenDetail reads this id, so it only has a meaningful value after SetInfo was called
        // with a skin.
        m_SkinId = skinId;
        DropItem skinDropItem = LocalPlayerDatabase.FindDropItemFromTypeId(skinId, DropItemType.Skin);
        m_FrameImage.sprite = SpriteSource.Inst.FindSprite(skinDropItem.Frame);
        GameMessages.SkinRelation skinRelation = LocalPlayerDatabase.FindSkinRelationFromSkinID(skinId, m_PlayerInfo);
        // A nonzero ornamentID means an ornament is attached, so its icon replaces the skin's
        // icon, while the frame still comes from the skin.
        if (skinRelation.ornamentID != 0)
        {
            var dropItem = LocalResources.DropItemTable.Find(skinRelation.ornamentID);
            m_IconImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
        }
        else
        {
            m_IconImage.sprite = SpriteSource.Inst.FindSprite(skinDropItem.Icon);
        }
        GameMessages.SkinInfo skinInfo = LocalPlayerDatabase.FindSkinsOwnedItemInfo(skinId, m_PlayerInfo);
        m_LevelText.text = string.Format(Localization.LevelFormat2, skinInfo.level);
        gameObject.name = skinDropItem.Name;
    }

    public void OpenDetail()
    {
        List<int> decoration = LocalPlayerDatabase.CollectDecorationOfSkin(m_SkinId);
        List<int> tailPite = LocalPlayerDatabase.CollectTailPipeOfSkin(m_SkinId);
        List<int> wings = LocalPlayerDatabase.CollectWingsOfSkin(m_SkinId);
        // The popup is skipped only when all three lists are empty; one non-empty list is enough
        // to open it.
        if (decoration.Count == 0 && tailPite.Count == 0 && wings.Count == 0)
        {
            UILobby.Current.ShowTips(Localization.SpaceDressSkinNotDress);
        }
        else
        {
            MySpaceDressDetail.Show(m_DetailUI, m_SkinId, decoration, tailPite, wings, m_PlayerInfo);
        }
    }

    void SetHangWidgetInfo(int itemId)
    {
        var dropItem = LocalResources.DropItemTable.Find(itemId);
        if (dropItem != null)
        {
            m_FrameImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Frame);
            m_IconImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
            gameObject.name = dropItem.Name;
            m_DropNameText.text = dropItem.Name;
        }
        else
        {
            // An unknown id leaves the previous sprites, name and text in place and only logs the
            // id.
            Debugger.LogError(itemId);
        }
    }
}
