/*
 * One row of the piece-exchange list. UpdateInfo fills the name, quality colour, piece count and
 * icon from a store entry. The chose toggle decides whether the row's piece count and skin ID are
 * reported when the owning list adds up the chosen rows. Toggle changes reach that list through
 * m_ItemValueChaned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExchangePieceSkinItem : MonoBehaviour
{
    public Image m_PieceIcon;

    public GameObject m_PieceLable;

    public Text m_SkinName;

    private GameMessages.SkinStoreItemInfo m_SkinStoreItemInfo;

    public List<Color> m_SkinNameColorList;

    public Toggle m_ChoseToggle;

    public Delegates.VoidCallback m_ItemValueChaned;

    private int m_PieceNum;

    public void UpdateInfo(GameMessages.SkinStoreItemInfo info)
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Find(info.skinID);
        GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(info.skinID);
        DropItem dropItem = LocalPlayerDatabase.FindDropItemFromTypeId(info.skinID, DropItemType.SkinPiece);
        m_SkinStoreItemInfo = info;
        m_SkinName.text = skinInfo.Name;
        // Quality is cast to int and used as an index, so the colour list needs one entry for each
        // quality value.
        m_SkinName.color = m_SkinNameColorList[(int)skinInfo.Quality];
        m_PieceLable.GetComponent<Text>().text = ((skinPieceInfo == null) ? "x0" : StringUtility.FormatAmountX(skinPieceInfo.pieceNum));
        m_PieceIcon.sprite = ((dropItem == null) ? null : SpriteSource.Inst.FindSprite(dropItem.Icon));
        // Missing piece info counts as zero pieces, matching the "x0" label above.
        m_PieceNum = ((skinPieceInfo == null) ? 0 : skinPieceInfo.pieceNum);
    }

    public GameMessages.SkinStoreItemInfo GetDataInfo()
    {
        return m_SkinStoreItemInfo;
    }

    public void OnToggleChanged()
    {
        if (m_ItemValueChaned != null)
        {
            m_ItemValueChaned();
        }
    }

    public int GetChoseSkinPiece()
    {
        return m_ChoseToggle.isOn ? m_PieceNum : 0;
    }

    public int GetChoseSkinID()
    {
        return m_ChoseToggle.isOn ? m_SkinStoreItemInfo.skinID : 0;
    }
}
