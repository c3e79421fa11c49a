/*
 * Confirms building a skin out of pieces. ShowConfirmInfo takes a store item ID and picks one of
 * three displays from the player's piece record for that skin: enough pieces, some pieces, or
 * none. ComposeSkin refuses if the skin is owned forever and otherwise buys with the piece
 * purchase type. On success the popup closes and assets refresh before the caller's callback.
 * OnObtainPiece closes the popup and opens the acquisition channels for skin pieces.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;

public class ConfirmCompose : MonoBehaviour
{
    public Image m_SkinImg;
    public Image m_Bg;
    public Text m_SkinName;
    /// <summary>
    /// Shows either the required count or the player's own count, depending on which display is
    /// chosen.
    /// </summary>
    public Text m_PieceNum;
	/// <summary>
	/// In the partial case this shows needPiece minus owned pieces; in the no-record case it shows
	/// the full needPiece.
	/// </summary>
	public Text m_UniversalPieceNum;
	public GameObject m_PieceIcon;
	public GameObject m_UniversalPieceIcon;
    public GameObject m_Btn;
	public GameObject m_ObtainBtn;

	public Image m_PieceImg;
	public Text  m_Desc;
    /// <summary>
    /// Store item ID read again by ComposeSkin through HasForeverOfSkin.
    /// </summary>
    int m_CurrComposeID;
	SkinInfo m_CurrSkinInfo;
    Delegates.VoidCallback m_OnSuccess;

    void Start()
    {

    }

    void Update()
    {

    }

    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
    {
        // Unboxing cast: data must be a boxed int.
        m_CurrComposeID = (int)data;
        m_OnSuccess = onSuccess;

        GameMessages.SkinStoreItemInfo storeItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(m_CurrComposeID);
		m_CurrSkinInfo = storeItemInfo != null ? LocalResources.SkinTable.Find(storeItemInfo.skinID) : null;
        if (storeItemInfo != null)
        {
            if (m_SkinImg != null && m_CurrSkinInfo != null)
            {
                m_SkinImg.sprite = SpriteSource.Inst.FindSprite(m_CurrSkinInfo.ShopIcon);
            }
            
            if (m_SkinName != null && m_CurrSkinInfo != null)
            {
                m_SkinName.text = Localization.ComposeSkinStr + m_CurrSkinInfo.Name;
            }
            
            // A null piece record means the player holds none of this skin's pieces, which selects
            // the last display.
            GameMessages.SkinPieceInfo pieces = LocalPlayerDatabase.FindSkinPieceInfo(storeItemInfo.skinID); 
			SkinInfo skinInfo =LocalResources.SkinTable.Find(storeItemInfo.skinID); 
			// The residence record decides whether the obtain button is offered in the two
			// short-of-pieces displays.
			ResidenceInfo residenceInfo = LocalResources.ResidenceTable.Find(skinInfo.ResidenceID);


            // Enough pieces, for example needPiece 30 with 40 owned: this shows "30", hides the
            // universal count and icon, and hides the obtain button.
            if (pieces != null && pieces.pieceNum >= storeItemInfo.needPiece)
            {
                DropItem dropItem = LocalPlayerDatabase.FindDropItemFromTypeId(storeItemInfo.skinID, DropItemType.SkinPiece);
				m_PieceImg.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
				m_PieceNum.text = StringUtility.FormatAmountX(storeItemInfo.needPiece);
                m_PieceNum.gameObject.SetActive(true);
                m_UniversalPieceNum.gameObject.SetActive(false);
                m_PieceIcon.SetActive(true);
                m_UniversalPieceIcon.SetActive(false);
				m_Desc.text = Localization.CanComposeStr;
				m_ObtainBtn.SetActive(false);
            }
			else if(pieces != null)
			{
				DropItem dropItem = LocalPlayerDatabase.FindDropItemFromTypeId(storeItemInfo.skinID, DropItemType.SkinPiece);
				m_PieceImg.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
				m_PieceNum.text = StringUtility.FormatAmountX(pieces.pieceNum);
                m_UniversalPieceNum.text = StringUtility.FormatAmountX(storeItemInfo.needPiece - pieces.pieceNum);
                m_PieceNum.gameObject.SetActive(true);
                m_UniversalPieceNum.gameObject.SetActive(true);
                m_PieceIcon.SetActive(true);
                m_UniversalPieceIcon.SetActive(true);
                m_Desc.text = Localization.ComposeNotenoughStr;

                // The obtain button appears only when the residence's IsCanShow equals
                // StoreData.IsCanShowTrue.
                if (StoreData.IsCanShowTrue == residenceInfo.IsCanShow)
                {
                    m_ObtainBtn.SetActive(true);
                }
                else
                {
                    m_ObtainBtn.SetActive(false);
                }
                
                
			}
			else
			{
                // No piece record: only the remainder side is shown, holding the full requirement,
                // and the own-piece icon is hidden.
                m_UniversalPieceNum.text = StringUtility.FormatAmountX(storeItemInfo.needPiece);
                m_PieceNum.gameObject.SetActive(false);
                m_UniversalPieceNum.gameObject.SetActive(true);
                m_PieceIcon.SetActive(false);
                m_UniversalPieceIcon.SetActive(true);
                m_Desc.text = Localization.ComposeNotenoughStr;

                if (StoreData.IsCanShowTrue == residenceInfo.IsCanShow)
                {
                    m_ObtainBtn.SetActive(true);
                }
                else
                {
                    m_ObtainBtn.SetActive(false);
                }
                
            }

        }
    }

	public void ComposeSkin()
	{       
        // HasForeverOfSkin shows its own tip when it returns true, so a blocked compose needs no
        // further message.
        if(!HasForeverOfSkin())
        {
            // buy skin by piece
            LocalPlayerDatabase.BuySkin(m_CurrComposeID, StoreData.BuyStoreTypeOfPiece, onSuccess);
        }
    }

    /// <summary>
    /// Returns true and shows the tip when the skin is already owned forever; the store item is
    /// looked up again by m_CurrComposeID.
    /// </summary>
    private bool HasForeverOfSkin()
    {
        GameMessages.SkinStoreItemInfo storeItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(m_CurrComposeID);

        if (StoreData.HasForeverOfSkin(storeItemInfo.skinID))
        {
            UILobby.Current.ShowTips(Localization.HasForeverSkin);
            return true;
        }

        return false;
    }

	void onSuccess()
	{
		UILobby.Current.GoBack();
			// The stored callback runs only after the asset refresh completes.
			LocalPlayerDatabase.RefreshAssetsInfo(delegate { if (m_OnSuccess != null) { m_OnSuccess(); } });
	}


    public void OnObtainPiece()
    {
        UILobby.Current.GoBack();
        // The popup closes before the channel list opens.
        ObtainChannelCtrl.Inst.ShowObtainChannel((int)DropItemType.SkinPiece);
    }
}
