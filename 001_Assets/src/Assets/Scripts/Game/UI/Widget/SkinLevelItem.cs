/*
 * One entry in the evolution skin list. SetInfo shows the skin's icon and level, adds a red dot
 * when the skin's own pieces cover the next level-up, and greys out images for a skin the player
 * does not own. A click passes m_SkinId to the owner's callback, and OnLevelUpper changes only the
 * entry whose id matches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Slither;

public class SkinLevelItem : UIMaskItem
{
    public DropItemUI m_DropItemUI;
    public Text m_LevelText;
    public GameObject m_RedPoint;
    public Material m_GrayMaterial;
    public Material m_OptimizedMaterial;
    private Action<int> m_OnClickNotice;
    [HideInInspector]
    public int m_SkinId;

    public void SetInfo(int skinId, int level, Action<int> onClick, bool own = true)
    {
        m_OnClickNotice = onClick;
        m_SkinId = skinId;

        // The icon is driven by the skin's drop item. If it is missing, only an error is logged
        // and the icon stays as it was.
        DropItem item = LocalPlayerDatabase.FindDropItemFromTypeId(skinId, DropItemType.Skin);
        if (item != null)
        {
            m_DropItemUI.SetInfo(item.Id, 1, 0, 0, null, null);
        }
        else
        {
            Debugger.LogError("找不到皮肤" + skinId + "的对应itemId");
        }
        if (own)
        {
            // The level label's parent is hidden for a skin that is not owned, so no level is
            // shown and no red-dot check runs.
            m_LevelText.transform.parent.gameObject.SetActive(true);
            m_LevelText.text = string.Format(Localization.LevelFormat2, level);
            CheckRedPoint(skinId, level);
        }
        else
        {
            m_LevelText.transform.parent.gameObject.SetActive(false);
        }
        SetOwn(own);
    }

    public void OnLevelUpper(int skinId, int level)
    {
        if (skinId == m_SkinId)
        {
            m_LevelText.text = string.Format(Localization.LevelFormat2, level);
            CheckRedPoint(skinId, level);
        }
    }

    public void CheckRedPoint(int skinId, int level)
    {
        EvolutionInfo info = EvolutionData.GetEvolutionInfo(skinId, level);
        if (info != null)
        {
            // The dot shows only when the level is within the tier, is below the skin's top level,
            // and the skin's own pieces reach CostPieces. Universal pieces are not counted here,
            // although EvolutionUI counts them for its cost check.
            if (info.MaxLevel >= level && level != EvolutionData.GetSkinMaxLevel(skinId))
            {
                var pieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(skinId);
                var pieceNum = pieceInfo == null ? 0 : pieceInfo.pieceNum;
                m_RedPoint.gameObject.SetActive(pieceNum >= info.CostPieces);
            }
            else
            {
                m_RedPoint.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("config == null");
        }

    }

    public void OnButtonClick()
    {
        if (m_OnClickNotice != null)
        {
            m_OnClickNotice(m_SkinId);
        }
    }

    void SetOwn(bool own)
    {
        Image[] imgs = GetComponentsInChildren<Image>();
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
                // Images named Frame keep their existing material when the entry is greyed.
                if (imgs[i].gameObject.name != "Frame")
                {
                    imgs[i].material = m_GrayMaterial;
                }
            }
        }
    }
}
