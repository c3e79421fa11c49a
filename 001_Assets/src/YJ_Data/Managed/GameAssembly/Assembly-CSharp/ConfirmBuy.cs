/*
 * Confirms buying a skin with coins. ShowConfirmInfo takes a store item ID and fills the cost,
 * icon, name and frame. OnBuy looks the item up again by the same ID. It stops if the skin is
 * already owned forever, then checks gold, then diamonds, and only then sends the purchase. On
 * success it closes the popup, refreshes assets, and runs the caller's callback last.
 */
using UnityEngine;
using UnityEngine.UI;
using GameTools;
using GameMessages;

public class ConfirmBuy : MonoBehaviour
{
    public Image m_SkinImg;
    public Image m_Bg;
    public Text m_SkinName;
    public StoreItemCost m_CostNum;
    
    /// <summary>
    /// Store item ID set by ShowConfirmInfo and read again by OnBuy, so ShowConfirmInfo must run
    /// before OnBuy.
    /// </summary>
    int m_CurrBuyID;
    int m_CurrStoreID;
    Delegates.VoidCallback m_OnSuccess;


    void Start()
    {

    }

    void Update()
    {

    }


    public void ShowConfirmInfo(object data, Delegates.VoidCallback onSuccess = null)
    {
        // Unboxing cast: data must be a boxed int, or this throws.
        m_CurrBuyID = (int)data ;
        
        m_OnSuccess = onSuccess;

        GameMessages.SkinStoreItemInfo storeItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(m_CurrBuyID);
		// skinInfo stays null when the store item is missing, and every use below checks for that.
		SkinInfo skinInfo = storeItemInfo != null ? LocalResources.SkinTable.Find(storeItemInfo.skinID) : null;
        if (storeItemInfo != null)
        {
            if (m_CostNum != null)
            {
                m_CostNum.SetCost(storeItemInfo);
            }
            
			if (m_SkinImg != null && skinInfo != null)
            {
				m_SkinImg.sprite = SpriteSource.Inst.FindSprite(skinInfo.ShopIcon);
            }

			if (m_SkinName != null && skinInfo != null)
            {
				m_SkinName.text = Localization.BuySkinStr + skinInfo.Name;
            }

			// Only the first drop item whose TypeId equals the skin ID sets the frame; with no
			// match the background keeps its sprite.
			foreach (var dropItem in LocalResources.DropItemTable)
            {
				if (dropItem.TypeId == storeItemInfo.skinID)
                {
					m_Bg.sprite = SpriteSource.Inst.FindSprite(dropItem.Frame);
                    break;
                }
            }
        }
    }

    public void OnBuy()
    {
        string tips = Localization.TipsNoEnoughMoney;

        GameMessages.SkinStoreItemInfo storeItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfoFromID(m_CurrBuyID);

		if(StoreData.HasForeverOfSkin(storeItemInfo.skinID))
		{
			UILobby.Current.ShowTips(Localization.HasForeverSkin);
			return;
		}

        // Gold is checked first. For example, with 100 gold and costCoin 150, only the coin tip
        // appears and diamonds are never checked.
        if (LocalPlayerDatabase.PlayerInfo.gold < storeItemInfo.costCoin)
        {
            UILobby.Current.ShowTips(string.Format(tips, Localization.Coin));
        }
        else if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, storeItemInfo.costDiamond))
        {
            LocalPlayerDatabase.BuySkin(m_CurrBuyID, StoreData.BuyStoreTypeOfGold, onSuccess);
        }
    }

    void onSuccess()
    {
        UILobby.Current.GoBack();
        // The stored callback runs only after the asset refresh completes.
        LocalPlayerDatabase.RefreshAssetsInfo(delegate { if (m_OnSuccess != null) { m_OnSuccess(); } });
    }
}
