/*
 * Confirmation dialog for evolving a skin. SetConfirmInfo must be called first. It stores the
 * skin, the EvolutionInfo and the success callback, shows the coin cost, and decides how the piece
 * cost is covered: by the skin's own pieces alone (compose type 0), or with universal pieces
 * making up the shortfall (type 1). OnComposeClick then checks gold through ConfirmCtrl. If the
 * check passes, it calls LocalPlayerDatabase.LevelUpper with that compose type and passes a
 * callback that goes back from this object's UIPopup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmEvolutionUI : MonoBehaviour
{
    public Image m_SkinImg;
    public Image m_Bg;
    public Text m_SkinName;
    public Text m_PieceNum;
    public Text m_UniversalPieceNum;
    public GameObject m_PieceIcon;
    public GameObject m_UniversalPieceIcon;
    public Image m_PieceImg;
    public Text m_Desc;
    public Text m_CostCoinTxt;
    private int m_SkinID;
    private EvolutionInfo m_EvolutionInfo;
    /// <summary>
    /// Set to 0 only when the skin's own pieces alone cover the cost and 1 in every other case; the
    /// value is sent to LevelUpper.
    /// </summary>
    private int m_ComposeType;
    private Action<GameMessages.HttpResponseLevelUpper> m_OnSuccess;

    public void SetConfirmInfo(int skinID, EvolutionInfo evolutionInfo, Action<GameMessages.HttpResponseLevelUpper> onLevelUpper)
    {
        m_SkinID = skinID;
        m_EvolutionInfo = evolutionInfo;
        m_OnSuccess = onLevelUpper;
        m_CostCoinTxt.text = evolutionInfo.CostCoins.ToString();
        var skinItem = LocalResources.SkinTable.Find(skinID);
        if (skinItem != null)
        {
            m_SkinImg.sprite = SpriteSource.Inst.FindSprite(skinItem.ShopIcon);
            m_SkinName.text = Localization.LevelUpSkinStr + skinItem.Name;
        }
        //查找皮肤碎片属性信息
        var skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(skinID);
        int skinPieceNum = (skinPieceInfo == null ? 0 : skinPieceInfo.pieceNum);

        //查找万能碎片信息
        var universalPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(StoreData.UniversalPieceId);
        int universalPieceNum = (universalPieceInfo == null ? 0 : universalPieceInfo.pieceNum);
        // With a cost of 10, 4 own pieces and 8 universal ones, the total of 12 is enough but own
        // pieces fall short, so the middle branch shows 4 own and 6 universal.
        if (skinPieceNum + universalPieceNum >= evolutionInfo.CostPieces)//可以合成
        {
            // Own pieces are preferred: when they suffice, no universal pieces are shown.
            if (skinPieceNum >= evolutionInfo.CostPieces)//碎片足够的情况
            {
                var skinItem2 = LocalPlayerDatabase.FindDropItemFromTypeId(skinID, DropItemType.SkinPiece);
                m_PieceImg.sprite = SpriteSource.Inst.FindSprite(skinItem2.Icon);
                m_PieceNum.text = StringUtility.FormatAmountX(evolutionInfo.CostPieces);
                m_PieceIcon.SetActive(true);
                m_UniversalPieceIcon.SetActive(false);
                m_Desc.text = Localization.LevelUpSkinStr;
                m_ComposeType = 0;
            }
            else if (skinPieceNum > 0)//碎片不足的情况
            {
                var skinItem2 = LocalPlayerDatabase.FindDropItemFromTypeId(skinID, DropItemType.SkinPiece);
                m_PieceImg.sprite = SpriteSource.Inst.FindSprite(skinItem2.Icon);//皮肤碎片图标

                m_PieceNum.text = StringUtility.FormatAmountX(skinPieceNum);
                m_UniversalPieceNum.text = StringUtility.FormatAmountX(evolutionInfo.CostPieces - skinPieceNum);
                m_PieceIcon.SetActive(true);
                m_UniversalPieceIcon.SetActive(true);
                m_Desc.text = Localization.ComposeNotenoughStr;
                m_ComposeType = 1;
            }
            else//纯用万能碎片
            {
                // With no own pieces at all, the whole cost is shown as universal pieces and the
                // skin piece icon is hidden.
                m_ComposeType = 1;
                m_UniversalPieceNum.text = StringUtility.FormatAmountX(evolutionInfo.CostPieces);
                m_PieceIcon.SetActive(false);
                m_UniversalPieceIcon.SetActive(true);
                m_Desc.text = Localization.ComposeNotenoughStr;
                Debug.Log("纯用万能碎片");
            }
        }
        else
        {
            // When own and universal pieces together fall short, the type is still 1 and the piece
            // texts and icons are left as they were.
            m_ComposeType = 1;
        }
    }

    public void OnComposeClick()
    {
        if (m_ComposeType != -1)
        {
            int ownCoin = LocalPlayerDatabase.PlayerInfo.gold;
            int needCoin = m_EvolutionInfo.CostCoins;
            Debug.Log(ownCoin + "/" + needCoin);
            // The gold check runs on the client before the request, and LevelUpper is called only
            // if it passes.
            if (ConfirmCtrl.Inst.IsGoldEnough(ownCoin, needCoin))
            {
                LocalPlayerDatabase.LevelUpper(m_SkinID, m_ComposeType, m_OnSuccess, () =>
                {
                    GetComponent<UIPopup>().GoBack();
                });
            }
        }
    }
}
