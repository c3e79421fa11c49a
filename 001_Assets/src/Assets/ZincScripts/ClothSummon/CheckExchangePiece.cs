/*
 * Adds up the player's cloth pieces that qualify and shows m_Tips only when that total is above
 * 500.
 */
using UnityEngine;
public class CheckExchangePiece : MonoBehaviour
{
    public GameObject m_Tips;

    void Start()
    {
    }

    void Check()
    {
        GameMessages.SkinPieceInfo[] skinPieceOwned = LocalPlayerDatabase.PlayerInfo.skinsOwnedPiece;
        int count = 0;
        for (int i = 0; i < skinPieceOwned.Length; i++)
        {
            GameMessages.SkinStoreItemInfo skinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(skinPieceOwned[i].skinID, StoreData.BuyForeverSec);
            if (skinStoreItemInfo == null)
                continue;
            // A piece counts only if its skin ID is non-zero, has a forever store entry and is
            // already owned forever, and only if its piece number is positive.
            if (skinPieceOwned[i].skinID != 0 && LocalPlayerDatabase.HasForeverOfSkin(skinPieceOwned[i].skinID) && skinPieceOwned[i].pieceNum > 0)
            {
                count += skinPieceOwned[i].pieceNum;
            }
        }


        if (count > 500)
        {
            m_Tips.SetActive(true);
        }
        else
        {
            m_Tips.SetActive(false);
        }
    }
}
