/*
 * One skin-piece entry in the union wish list. One setter fills the icon, frame and progress bar
 * for an owned skin, taking the cost from the skin's evolution data at its level. The other does
 * the same for an unowned skin, with the cost passed in. Both remember the piece ID and the
 * display data. Clicking the entry hands the piece ID to the parent UnionWishPieceUI and opens a
 * confirmation popup built from the stored data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnionWishPieceItem : MonoBehaviour
{
    //碎片图标
    public Image m_PieceIcon;
    //选择Toggle
    public Toggle m_ChoseToggle;
    public UIStateImage m_PieceProgressImage;
    public Text m_PieceProgressText;
    //皮肤等级框图片
    public Image m_SkinFrame;
    //皮肤等级所在模块
    public GameObject m_SkinLevelObj;
    //皮肤等级
    public Text m_SkinLevelText;
    public UIPopup m_UnionConfirmWishUI;
    public GameObject m_DoublePiece;

    //碎片id
    private int m_SelectPieceID;
    private Sprite m_SkinIcon;
    private string m_SkinName;
    private Sprite m_Frame;
    private int m_SkinQuality;

    /// <summary>
    /// Set by either setter and read by ShowDouble and OnToggleClick, so a setter must run before
    /// those are used.
    /// </summary>
    private SkinInfo skinInfo;

    //设置信息,有皮肤
    public void SetOwnedSkinInfo(GameMessages.SkinStoreItemInfo info,int level, int pieceNum)
    {
        var piece = LocalPlayerDatabase.FindDropItemFromTypeId(info.skinID, DropItemType.SkinPiece);
        skinInfo = LocalResources.SkinTable.Find(info.skinID);
        m_SkinIcon = piece != null ? SpriteSource.Inst.FindSprite(piece.Icon) : null;
        m_PieceIcon.sprite = m_SkinIcon;
        m_Frame = piece != null ? SpriteSource.Inst.FindSprite(piece.Frame) : null;
        m_SkinFrame.sprite = m_Frame;
        //打开皮肤等级显示
        m_SkinLevelObj.SetActive(true);
       
        m_SkinLevelText.text = level.ToString();
        m_SkinQuality = skinInfo.Quality;
        m_SkinName = skinInfo.Name;
        var complete = EvolutionData.GetEvolutionInfo(info.skinID, level).CostPieces;
        // Example: 15 pieces against a cost of 30 gives 0.5 fill, state 0 and the text "15/30"; 30
        // or more pieces gives state 1. The division is done in float, so a zero cost gives
        // Infinity (NaN with zero pieces) instead of throwing.
        var rete = (float)pieceNum / complete;
        m_PieceProgressImage.gameObject.GetComponent<Image>().fillAmount = rete;
        m_PieceProgressImage.State = (rete >= 1) ? 1 : 0;
        m_PieceProgressText.text = pieceNum + "/" + complete;
        // Stays 0 when no piece item is found for the skin.
        m_SelectPieceID = piece != null ? piece.Id : 0;
        ShowDouble();
    }

    //设置信息,无皮肤
    public void SetNoOwnedSkinInfo(int skinId, int pieceNum, int needPieceNum)
    {
        var piece = LocalPlayerDatabase.FindDropItemFromTypeId(skinId, DropItemType.SkinPiece);
        skinInfo = LocalResources.SkinTable.Find(skinId);
        m_SkinIcon = piece != null ? SpriteSource.Inst.FindSprite(piece.Icon) : null;
        m_PieceIcon.sprite = m_SkinIcon;
        m_Frame = piece != null ? SpriteSource.Inst.FindSprite(piece.Frame) : null;
        m_SkinFrame.sprite = m_Frame;

        m_SkinName = skinInfo.Name;
        m_SkinQuality = skinInfo.Quality;
        //关闭皮肤等级显示
        m_SkinLevelObj.SetActive(false);
        m_PieceProgressText.text = pieceNum + "/" + needPieceNum;
        var rete = (float)pieceNum / needPieceNum;
        m_PieceProgressImage.gameObject.GetComponent<Image>().fillAmount = rete;
        m_PieceProgressImage.State = (rete >= 1) ? 1 : 0;
        m_SelectPieceID = piece != null ? piece.Id : 0;
        ShowDouble();
    }

    //选中时候调用
    public void OnToggleClick()
    {
        // The piece ID is handed to UnionWishPieceUI before the confirmation popup opens.
        UILobby.Current.CurrentPopup().GetComponentInChildren<UnionWishPieceUI>().SetSelectPieceID(m_SelectPieceID);
        UILobby.Current.Popup(m_UnionConfirmWishUI);
        // CurrentPopup here is the confirmation popup that was just opened.
        UILobby.Current.CurrentPopup().GetComponent<UnionConfirmWishUI>().SetInfo(m_SkinIcon, m_Frame, m_SkinName, m_SkinQuality, OnConfirm, LocalPlayerDatabase.IsDoublePiece(skinInfo.ResidenceID));
    }

    private void OnConfirm()
    {
        // Goes back from the popup that contains this entry.
        this.GetComponentInParent<UIPopup>().GoBack();
    }

    private void ShowDouble()
    {
        if (m_DoublePiece == null)
        {
            return;
        }
        // Reset to hidden, then shown only when the skin's residence has double pieces.
        m_DoublePiece.SetActive(false);

        if (LocalPlayerDatabase.IsDoublePiece(skinInfo.ResidenceID))
            m_DoublePiece.SetActive(true);
    }
}
