using UnityEngine;

/// <summary>
/// Tips content in "Common Tips" panel, it's used for all items.
/// 
/// All components of tips, such as background sprite, texts etc, are controlled by the prefab of each item.
/// This is from the ancient demand : just let teammates find it is possible.
/// 
/// Introduction about Tips:
/// While click an item (item maybe in bonus, team, shop, setting while playing etc.), tips will popup, 
/// with background sprite(if it is nature resource), tips title, tips content.
/// 
/// For now, it is seems that "Common tips" panel is a popup dialog, setting popup rules in editor.
/// Because it is more convenient for the designer.
/// </summary>
[RequireComponent(typeof(UITipsDialogController))]
public class DropItemTips : MonoBehaviour
{
    private int m_ItemID;
    private int m_SkillID;
    private DropItem m_Item;
    private UITipsDialogController m_TipDialog;

    private void Awake()
    {
        m_TipDialog = GetComponent<UITipsDialogController>();
    }

    public void OnDisable()
    {
        // Drops the cached item so a disabled tip holds no stale reference.
        m_Item = null;
    }

    public void Init(int itemID, int skillID = 0)
    {
        m_ItemID = itemID;
        m_SkillID = skillID;
        SetInfo();
    }

    private void SetInfo()
    {
        m_Item = LocalResources.DropItemTable.Find(m_ItemID);

        // On either early return the dialog keeps whatever text it showed before.
        if (m_Item == null)
        {
            Debugger.LogWarning("m_Item == null : " + m_ItemID);
            return;
        }
        // An item without Tips shows nothing, even when a skill ID was given.
        if (m_Item.Tips == null)
        {
            Debugger.LogWarning("m_Item.Tips == null : " + m_ItemID);
            return;
        }

        string title = m_Item.Title;
        string tips;
        switch (m_Item.Type)
        {
            case DropItemType.SkinPiece:
                tips = m_Item.Tips;
                break;
            case DropItemType.Skin:
                var skinInfo = LocalResources.SkinTable.Find(m_Item.TypeId);
                var ownedNum = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(skinInfo.ResidenceID);
                // For skins, Tips is a format string whose {0} receives the number of owned skins
                // of the same residence.
                tips = string.Format(m_Item.Tips, ownedNum);
                break;
            case DropItemType.HangWidget:
                // Skill ID 0 means no skill, so the item's own tips are used. Otherwise the
                // skill's obtain description replaces them.
                if (m_SkillID == 0)
                {
                    tips = m_Item.Tips;
                }
                else
                {
                    var skillInfo = LocalResources.SkillTable.Find(m_SkillID);
                    tips = skillInfo.DescObtain;
                }
                break;
            default:
                tips = m_Item.Tips;
                break;
        }

        m_TipDialog.SetTips(tips, title);
    }
}
