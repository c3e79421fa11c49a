/*
 * Holds static wardrobe and store state shared across screens: change callbacks, preview choices,
 * a list of skins marked new, and codes for purchase currency and rental length. Its helpers query
 * LocalPlayerDatabase for owned pieces and permanent ownership. They also keep the lobby wardrobe
 * red point in step with the new-skin list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreData
{
    public static Delegates.VoidCallback OnSelectedItemChanged;
    public static Delegates.VoidCallback OnSelectedExchangeItemChanged;
    public static Delegates.VoidCallback OnHasNewSkins;
    public static ExchangePieceSkinItem m_ExchangePieceSelectInfo;
    public static GameObject PreviewingSkinIcon;
    public static List<int> m_NewsSkins = new List<int>();

    public static int UniversalPieceId = 0;

    public static int BuyStoreTypeOfGold = 0;
    public static int BuyStoreTypeOfPiece = 1;
    public static int BuyStoreTypeOfDiamond = 2;

    /// <summary>
    /// Durations in seconds: 259200 is 3 days, 2592000 is 30 days and 604800 is 7 days. -1 marks a
    /// permanent item, matching the negative expiry that HasForeverOfSkin checks.
    /// </summary>
    public static int BuyThereDaySec = 259200;
    public static int BuyThirtyDaySec = 2592000;
    public static int BuySevenDaySec = 604800;
    public static int BuyForeverSec = -1;

    public static int IsCanShowTrue = 1;
    public static int IsCanShowFalse = 0;

    public static int ShowCurrType = 1;

    public static int PreviewType = 0;
    public static int PreviewSkinID = 0;
    public static int PreviewOrnamentID = 0;
    public static int PreviewPendantID = 0;

    public static List<int> SoonExpiredList = new List<int>();

    public static void SetCost(GameObject gameObject, GameMessages.SkinStoreItemInfo info)
    {
        StoreItemCost costscript = gameObject.GetComponent<StoreItemCost>();
        costscript.SetCost(info);
    }

    /// <summary>
    /// Returns true at the first owned piece entry whose skin has a permanent store entry with the
    /// Compose flag, is already owned and has a positive piece count. Entries with no permanent
    /// store entry are skipped.
    /// </summary>
    public static bool HasAnyOnePiece()
    {

        GameMessages.SkinPieceInfo[] ownedPieces = LocalPlayerDatabase.PlayerInfo.skinsOwnedPiece;

        for (int i = 0; i < ownedPieces.Length; i++)
        {
            GameMessages.SkinStoreItemInfo info = LocalPlayerDatabase.FindSkinStoreItemInfo(ownedPieces[i].skinID, StoreData.BuyForeverSec);
            if (info == null)
            {
                continue;
            }

            bool ret = GameMessages.SkinObtainType.TestFlag(info.obtainType, GameMessages.SkinObtainType.Compose);

            if (ownedPieces[i].skinID != 0 && ret && LocalPlayerDatabase.IsSkinOwned(ownedPieces[i].skinID) && ownedPieces[i].pieceNum > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A negative expiry timestamp counts as permanent. A skin missing from the owned items returns
    /// false.
    /// </summary>
    public static bool HasForeverOfSkin(int skinID)
    {
        GameMessages.SkinInfo info = LocalPlayerDatabase.FindSkinsOwnedItemInfo(skinID, null);

        if (info != null)
        {
            return (info.expiredTimeStamp < 0) ? true : false;
        }
        return false;
    }

    /// <summary>
    /// True if any owned piece entry has this skin ID, whatever its piece count.
    /// </summary>
    public static bool IsCanExchange(int skinID)
    {
        GameMessages.SkinPieceInfo[] ownedPieces = LocalPlayerDatabase.PlayerInfo.skinsOwnedPiece;

        for (int i = 0; i < ownedPieces.Length; i++)
        {
            if (ownedPieces[i].skinID == skinID)
            {
                return true;
            }
        }
        return false;
    }

    public static void AddNewSkins(int skinID)
    {
        // Skips duplicates and owned skins. The red point turns on only when a skin is actually
        // added and the lobby panel exists.
        if (m_NewsSkins.IndexOf(skinID) == -1 && !LocalPlayerDatabase.IsSkinOwned(skinID))
        {
            m_NewsSkins.Add(skinID);
            if (LobbySkinPanel.Instance != null)
            {
                LobbySkinPanel.Instance.m_GarderobeRedPoint.SetActive(true);
            }
        }
    }

    public static void Reset()
    {
        // Replaces the list rather than clearing it, so any reference to the old list keeps its
        // contents.
        m_NewsSkins = new List<int>();
        if (LobbySkinPanel.Instance != null)
        {
            LobbySkinPanel.Instance.m_GarderobeRedPoint.SetActive(false);
        }
    }
}
