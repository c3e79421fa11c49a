/*
 * Answers cloth questions for the wardrobe: whether a skin or drop item is a cloth or cloth
 * material, which clothes the local player owns or owns permanently, and how far owned materials
 * go toward the next star of each cloth type. IDs are linked by decimal arithmetic: a cloth ID is
 * its type ID times ten plus its star, and its permanent store ID is that cloth ID times ten plus
 * four. Ownership and materials come from LocalPlayerDatabase.PlayerInfo and definitions from
 * LocalResources tables. New-cloth and gift flags live in LocalPlayerDatabase.GarderobeNewObtain;
 * the clear methods change that local copy first, then send a request to the server.
 */
using System.Collections.Generic;
using GameMessages;

public static class ClothManager
{
    /// <summary>
    /// Joined with a cloth ID to form one player-pref key per cloth; a stored value of 1 marks that
    /// cloth's summon prompt as read.
    /// </summary>
    private static readonly string CANSUMMMONNEWCLOTHSTR = "CanSummonNewCloth";// 检验可登场新款衣服标记的字符
	/// <summary>
	/// 是否是衣服
	/// </summary>
	public static bool IsCloth(this SkinInfo skinInfo)
	{
		return skinInfo != null && !string.IsNullOrEmpty(skinInfo.ClothHeadPath);
	}

	/// <summary>
	/// 是否是衣服
	/// </summary>
	public static bool IsCoth(this int skinID)
	{
		SkinInfo skinInfo = LocalResources.SkinTable.Get(skinID);
		return IsCloth(skinInfo);
	}

	/// <summary>
	/// 是否为材料
	/// </summary>
	public static bool IsClothMaterial(this DropItem dropInfo)
	{
		return dropInfo != null && dropInfo.Type == DropItemType.ClothMaterial;
	}
	
	/// <summary>
	/// 是否为材料
	/// </summary>
	public static bool IsClothMaterial(this int dropItemID)
	{
		DropItem dropInfo = LocalResources.DropItemTable.Get(dropItemID);
		return IsClothMaterial(dropInfo);
	}

	public static bool IsForeverCloth(this DropItem dropItemInfo)
	{ 
		// Permanent cloth items have an ID ending in the digit 4, the same form GarderobeUI gets
		// from GetClothForeverStoreID; for example, store ID 1234 is cloth 123's permanent entry.
		return dropItemInfo != null && dropItemInfo.Type == DropItemType.Cloth && dropItemInfo.Id % 10  == 4;
	}

	public static bool IsForeverCloth(this int clothDropItemID)
	{ 
		DropItem dropItemInfo =  LocalResources.DropItemTable.Find(clothDropItemID);
		return IsForeverCloth(dropItemInfo);
	}


	public static bool IsClothOpen()
	{
        // Always false, so GarderobeUI hides the cloth tab button and sends any request for the
        // cloth tab to the skin tab instead.
        return false;
	}


    public static bool IsClothForeverOwned(int clothID)
    {
         ClothInfo info = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == clothID);

         if (info != null)
         {
             // A negative expiry timestamp means permanent ownership. Only the first entry that
             // matches is checked.
             return info.expiredTimeStamp < 0;
         }
         return false;
    }

    public static bool IsClothOwned(int clothID)
    {
        // Any matching entry counts, timed or permanent, and its expiry is not compared with the
        // current time.
        ClothInfo info = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == clothID);

        if (info != null)
        {
            return true;
        }
        return false;
    }

	public static int GetClothForeverStoreID(int clothID)
	{
		// Example: cloth 123 gives store ID 1234; StoreIDToClothID reverses this by integer
		// division (1234 / 10 = 123).
		return clothID * 10 + 4;
	}

	public static int StoreIDToClothID(int storeID)
	{
		return storeID / 10;
	}

    /// <summary>
    /// Returns the next-summonable cloth IDs whose materials are fully held, whose type has fewer
    /// than three permanent stars, and whose prompt has not been marked read by
    /// ClearCanSummonNewClothMark. GarderobeUI lights the cloth red point when this list is not
    /// empty.
    /// </summary>
    public static List<int> CanSummonNewCloth()
    {
        List<int> resultList = new List<int>();
        List<SkinInfo> summonClothList = GetSummonClothList();

        for (int i = 0; i < summonClothList.Count; i++)
        {
             if (
                GetClothSummonProgress(summonClothList[i].Id) >=1
                 && GetSummonedClothMaxStar(summonClothList[i].Id) < 3
                && LocalPlayerDatabase.GetPrefValueInt(CANSUMMMONNEWCLOTHSTR + summonClothList[i].Id.ToString(), 0) < 1//登场页面点击过后即为已读，不再提示
                 )
             {
                 resultList.Add(summonClothList[i].Id);
             }
        }

        return resultList;
    }

    ///描述：登场过后，请求存储，清除PlayerPref标记
    public static void ClearCanSummonNewClothMark(int clothID)
    {
        // Writing 1 makes the pref check in CanSummonNewCloth fail, because it needs a value below
        // 1, so the prompt for this cloth is hidden.
        LocalPlayerDatabase.SetPrefValue(CANSUMMMONNEWCLOTHSTR + clothID, 1);
    }

    public static bool HaveFreeClothStoreGift()
    {
        // Reports no gift unless both data objects are loaded and the player's bestGrade is at
        // least 11.
        if (LocalPlayerDatabase.GarderobeNewObtain == null || LocalPlayerDatabase.PlayerInfo == null || LocalPlayerDatabase.PlayerInfo.bestGrade < 11)
        {
            return false;
        }
    

        return LocalPlayerDatabase.GarderobeNewObtain.freeClothGift == 1;
    }

	/// <summary>
	/// 当前向玩家开发的衣服的道具列表
	/// </summary>
	public static List<SkinInfo> GetSummonClothList()
	{
		// Takes the first 1-star skin of each cloth type; typeList makes later 1-star skins of the
		// same type be skipped.
		List<SkinInfo> retVal = new List<SkinInfo>();

		List<int> typeList = new List<int>();

        IdBasedList<SkinInfo> skinTable = LocalResources.SkinTable;

        for (int i = 0; i < skinTable.Count; i++)
		{
            int summonID = 0; 

            if (skinTable[i].Star == 1)
			{
                int cloathTypeID = ClothIDToTypeID(skinTable[i].Id);
				if (typeList.Contains(cloathTypeID))
				{
					continue;
				}
				typeList.Add(cloathTypeID);

				int ownClothMaxStar = GetSummonedClothMaxStar(skinTable[i].Id);
				// Picks one star above the player's highest permanent star, staying at 3 once
				// reached. Example: type 12 with 122 owned permanently gives max star 2, so
				// summonID is 123; owning 123 also gives 123.
				switch (ownClothMaxStar)
				{
					case 0:
                        summonID = TypeIDToClothID(cloathTypeID, 1);
						break;
					case 1:
                        summonID = TypeIDToClothID(cloathTypeID, 2);
						break;
					case 2:
					case 3:
                        summonID = TypeIDToClothID(cloathTypeID, 3);
						break;
				}

                // A target ID that is not in the skin table is left out of the result.
                SkinInfo skinInfo = skinTable.Find(summonID);

                if (skinInfo != null)
				{
                    retVal.Add(skinInfo);
				}

			}
		}

		return retVal;
	}

    public static bool HaveNewCloth()
    {
        if (LocalPlayerDatabase.GarderobeNewObtain != null && LocalPlayerDatabase.GarderobeNewObtain.newCloth != null)
        {
            return LocalPlayerDatabase.GarderobeNewObtain.newCloth.Length > 0;
        }

        return false;
    }


    public static bool IsNewCloth(int clothID)
    {
        if (LocalPlayerDatabase.GarderobeNewObtain != null && LocalPlayerDatabase.GarderobeNewObtain.newCloth != null)
        {
            int clothIndex = ArrayUtility.Find(LocalPlayerDatabase.GarderobeNewObtain.newCloth, p => p == clothID);
            return clothIndex != 0;
        }

        return false;
    }

    public static void ClearNewCloth(int clothID, Delegates.VoidCallback callBack = null)
    {
        // The local array is changed before the request goes out, so red-point checks see the
        // cleared state at once; callBack runs only from the response handler.
        ArrayUtility.Remove(ref LocalPlayerDatabase.GarderobeNewObtain.newCloth, clothID);

        HttpRequestClearWardrobeNewObtain req = new HttpRequestClearWardrobeNewObtain();
        req.newCloth = clothID;
        GameHttpManager.Inst.Send<HttpResponseBase>(req,
            (response) =>
            {
                if (callBack != null)
                {
                    callBack();
                }
            }, null, null, true);
    }

    public static void ClearNewClothGiftArrival(Delegates.VoidCallback callBack = null)
    {
        if (LocalPlayerDatabase.GarderobeNewObtain == null)
        {
            return;
        }
        // The local flag is cleared first; setting the request field to 1 names the gift flag to
        // be cleared on the server.
        LocalPlayerDatabase.GarderobeNewObtain.newArrivalsClothGift = 0;

        HttpRequestClearWardrobeNewObtain req = new HttpRequestClearWardrobeNewObtain();
        req.newArrivalsClothGift = 1;
        GameHttpManager.Inst.Send<HttpResponseBase>(req,
        (response) =>
        {
            if (callBack != null)
            {
                callBack();
            }
        }, null, null, true);
	}

	/// <summary>
	/// 获取衣服连锁的最大星数
	/// </summary>
	public static int GetClothMaxStar(int clothID)
	{
        // Every cloth type has the same top star of 3, whatever clothID is passed.
        return 3;
	}
	/// <summary>
	/// 获取最大星数的衣服ID
	/// </summary>
	public static int GetClothMaxID(int clothID)
	{
		int starNum = GetClothMaxStar(clothID);
        // Example: cloth 121 of type 12 gives 12 * 10 + 3 = 123.
        return TypeIDToClothID( ClothIDToTypeID(clothID), starNum);
	}

	/// <summary>
	/// 获取1星衣服ID
	/// </summary>
	public static int GetClothMinID(int clothID)
	{ 
		return TypeIDToClothID(ClothIDToTypeID(clothID), 1);
	}

	/// <summary>
	/// 玩家已经开发出来的衣服的类型的最高星数
	/// </summary>
	public static int GetSummonedClothMaxStar(int clothID)
	{
		// Checks star 3, then 2, then 1, so the highest permanently owned star wins and timed
		// entries are ignored. Example: owning 121 and 123 permanently returns 3.
		int clothTypeID = ClothIDToTypeID(clothID);

		int starCount01 = TypeIDToClothID(clothTypeID, 1);
		int starCount02 = TypeIDToClothID(clothTypeID, 2);
		int starCount03 = TypeIDToClothID(clothTypeID, 3);

		if (LocalPlayerDatabase.PlayerInfo.clothOwned != null)
        {
            if (ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == starCount03 && p.expiredTimeStamp < 0) != null)
            {
                return 3;
            }
            if (ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == starCount02 && p.expiredTimeStamp < 0) != null)
            {
                return 2;
            }
            if (ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == starCount01 && p.expiredTimeStamp < 0) != null)
            {
                return 1;
            }
		}

		return 0;
	}
	/// <summary>
	/// 根据衣服ID获取衣服类型ID
	/// </summary>
	public static int ClothIDToTypeID(int clothID)
	{
        // Uses the table's ClothTypeID when the skin exists; otherwise drops the last digit, so
        // 125 gives 12.
        SkinInfo skinInfo = LocalResources.SkinTable.Find(clothID);

        if (skinInfo != null)
        {
            return skinInfo.ClothTypeID;
        }

		return clothID / 10;
	}
	/// <summary>
	/// 查找指定衣服ID
	/// </summary>
	/// <param name="typeID"> 衣服类型ID</param>
	/// <param name="star"> 星数</param>
	public static int TypeIDToClothID(int typeID, int star)
	{
		// Stars 1 to 3 take the last decimal digit; for example, type 12 at star 2 gives 122.
		return typeID * 10 + star;
	}

	/// <summary>
	/// 根据衣服ID获取衣服皮肤星数
	/// </summary>
	public static int GetClothStarNumber(int clothID)
	{
        SkinInfo skinInfo = LocalResources.SkinTable.Find(clothID);

        if (skinInfo == null)
        {
            return 0;
        }

        return skinInfo.Star;
	}

	/// <summary>
	/// 获取永久衣服数量
	/// </summary>
	public static int GetForeverClothCount()
	{
		int foreverCloth = 0;
        if (LocalPlayerDatabase.PlayerInfo.clothOwned != null)
        {	
            for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.clothOwned.Length;i++)
            {
                // Counts every permanent entry, across all cloth types.
                if (LocalPlayerDatabase.PlayerInfo.clothOwned[i].expiredTimeStamp < 0)
                {
					foreverCloth++;
				}
			}
		}

		return foreverCloth;
	}

    /// <summary>
    /// 获取永久时装列表
    /// </summary>
    public static ClothInfo[] GetForeverClothList(HttpResponsePlayerInfo playerInfo = null)
    {
        // Falls back to the local player, so another player's info can be passed in.
        if (playerInfo == null)
        {
            playerInfo = LocalPlayerDatabase.PlayerInfo;
        }
        List< ClothInfo> clothList = new List< ClothInfo>();
        if (playerInfo.clothOwned != null)
        {
            for (int i = 0; i < playerInfo.clothOwned.Length; i++)
            {
                if (playerInfo.clothOwned[i].expiredTimeStamp < 0)
                {
                    clothList.Add(playerInfo.clothOwned[i]);
                }
            }
        }

       return clothList.ToArray();
    }

    /// <summary>
    /// 获取衣服的开发进度
    /// </summary>
	public static float GetClothSummonProgress(int clothID)
	{
		// Material needs come from the cloth's permanent store entry; a cloth with no such entry
		// has zero progress.
		int storeID = GetClothForeverStoreID(clothID);
        ClothStoreInfo storeInfo = LocalResources.ClothStoreTable.Find(storeID);
		if (storeInfo == null)
		{
			return 0.0f;
		}

		float feasible = 0.0f;

		int totalItemCount = 0;
		int haveItemCount = 0;

        // If the player has no material array, haveItemCount stays 0.
        if (LocalPlayerDatabase.PlayerInfo.clothMaterialOwned != null)
		{
			for(int i = 0; i < storeInfo.MaterialID.Length;i++)
			{
                ItemInfo itemInfo = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothMaterialOwned, p => p.itemID == storeInfo.MaterialID[i]);
                if (itemInfo != null)
				{
                    int itemCount = itemInfo.itemCount;
					// Each material counts only up to its required amount, so a surplus of one
					// cannot make up for another. Example: needs [5, 5] with [8, 2] owned gives 5
					// + 2 = 7 of 10, so the result is 0.7.
					itemCount = UnityEngine.Mathf.Min(itemCount, storeInfo.MaterialCount[i]);
					
					haveItemCount += itemCount;
				}
			}
		}

		for(int i = 0; i < storeInfo.MaterialCount.Length; i++)
		{
			totalItemCount += storeInfo.MaterialCount[i];
		}

		feasible = (float)haveItemCount / (float)totalItemCount;
		// Any nonzero progress shows at least 0.001, and anything short of complete is capped at
		// 0.999, so only a full set returns exactly 1. Example: 1 of 2000 gives 0.0005, which
		// becomes 0.001.
		if (feasible > 0)
			feasible = UnityEngine.Mathf.Clamp(feasible, 0.001f, 1.00f);
		else
			feasible = 0;
			
		if (feasible < 1)
			feasible = UnityEngine.Mathf.Clamp(feasible, 0 ,0.999f);
			
		return feasible;
	}
}
