/*
 * Wraps the player's server calls for cosmetics, social actions, settings, unions, gifts, mail and
 * the random store. Each call builds a GameMessages request and sends it through
 * GameHttpManager.Inst. A response handler then copies the result into LocalPlayerDatabase's
 * static state (PlayerInfo, Settings, MailParcel, the union and gift lists, RandomStoreInfo) and
 * raises the matching change event. A few calls check OfflineManager first and either apply the
 * change locally, load cached data, or return null without sending anything. Mail and random-store
 * calls read MailParcel and RandomStoreInfo, so those must have been loaded by an earlier refresh.
 */
using GameMessages;
using System.Collections.Generic;
using UnityEngine;

public static partial class LocalPlayerDatabase
{
	/// <summary>
	/// Applies a dress change to the local PlayerInfo.skinRelation array. The type chooses which
	/// slot gets dressID: Ornament, TailPipe or Wing. Any other type still counts as a match for
	/// the skin but writes nothing.
	/// </summary>
	private static void ChangeDressComplete(int skinID, int dressID, GameMessages.LayoutBoxState type)
	{
		// Records whether any entry matched skinID. The loop has no break, so if the array holds
		// duplicate entries for one skin, all of them get the new value.
		bool flag = false;
		GameMessages.SkinRelation[] skinRelation = PlayerInfo.skinRelation;
		for (int i = 0; i < skinRelation.Length; i++)
		{
			GameMessages.SkinRelation skinRelation2 = skinRelation[i];
			if (skinRelation2.skinID == skinID)
			{
				flag = true;
				GameMessages.LayoutBoxState layoutBoxState = type;
				// These nested ifs act as a three-way switch on type: Ornament goes to ornamentID,
				// TailPipe to tailPipeID and Wing to wingsID.
				if (layoutBoxState != GameMessages.LayoutBoxState.Ornament)
				{
					if (layoutBoxState != GameMessages.LayoutBoxState.TailPipe)
					{
						if (layoutBoxState == GameMessages.LayoutBoxState.Wing)
						{
							skinRelation2.wingsID = dressID;
						}
					}
					else
					{
						skinRelation2.tailPipeID = dressID;
					}
				}
				else
				{
					skinRelation2.ornamentID = dressID;
				}
			}
		}
		// Only a nonzero dressID creates a new relation, so clearing a slot on a skin that has no
		// entry leaves the array unchanged. Example: skinID 5 absent, type Wing, dressID 12 → a
		// new entry {skinID 5, wingsID 12} is appended.
		if (!flag && dressID != 0)
		{
			GameMessages.SkinRelation skinRelation3 = new GameMessages.SkinRelation();
			skinRelation3.skinID = skinID;
			// Uses the same slot choice as the matching branch above, this time on the freshly
			// created relation.
			GameMessages.LayoutBoxState layoutBoxState = type;
			if (layoutBoxState != GameMessages.LayoutBoxState.Ornament)
			{
				if (layoutBoxState != GameMessages.LayoutBoxState.TailPipe)
				{
					if (layoutBoxState == GameMessages.LayoutBoxState.Wing)
					{
						skinRelation3.wingsID = dressID;
					}
				}
				else
				{
					skinRelation3.tailPipeID = dressID;
				}
			}
			else
			{
				skinRelation3.ornamentID = dressID;
			}
			// C# arrays cannot grow, so the helper takes the field by ref in order to store the
			// enlarged array back into PlayerInfo.skinRelation.
			ArrayUtility.Add<GameMessages.SkinRelation>(ref PlayerInfo.skinRelation, skinRelation3);
		}
		// Raised on every call, even when no entry changed and nothing was appended.
		LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);
	}

	/// <summary>
	/// Sends only the item id. There is no response handler here, so no local state is touched and
	/// onSuccess is the caller's only hook.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangePendantForUsing(int pendantId, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestChangePendantForUsing httpRequestChangePendantForUsing = new GameMessages.HttpRequestChangePendantForUsing();
		httpRequestChangePendantForUsing.itemID = pendantId;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestChangePendantForUsing, null, onSuccess, null, true);
	}

	/// <summary>
	/// Offline, the change is applied locally and onSuccess runs synchronously, and the method
	/// returns null rather than a callback handle, so callers must allow a null return. Online, the
	/// same local update runs from the response handler.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangePendant(int skinID, int pendantId, Delegates.VoidCallback onSuccess = null)
	{
		if (OfflineManager.Inst.IsOffline)
		{
			LocalPlayerDatabase.ChangePendantComplete(skinID, pendantId);
			if (onSuccess != null)
			{
				onSuccess();
			}
			return null;
		}
		GameMessages.HttpRequestChangePendant httpRequestChangePendant = new GameMessages.HttpRequestChangePendant();
		httpRequestChangePendant.skinID = skinID;
		httpRequestChangePendant.pendantID = pendantId;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestChangePendant, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			// The lambda captures skinID and pendantId, so the values applied locally are the ones
			// that were sent.
			LocalPlayerDatabase.ChangePendantComplete(skinID, pendantId);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Same update pattern as ChangeDressComplete, but with a single pendantID slot. Every matching
	/// entry is overwritten, and a new entry is appended only when none matched and pendantId is
	/// nonzero.
	/// </summary>
	private static void ChangePendantComplete(int skinID, int pendantId)
	{
		bool flag = false;
		GameMessages.SkinRelation[] skinRelation = PlayerInfo.skinRelation;
		for (int i = 0; i < skinRelation.Length; i++)
		{
			GameMessages.SkinRelation skinRelation2 = skinRelation[i];
			if (skinRelation2.skinID == skinID)
			{
				flag = true;
				skinRelation2.pendantID = pendantId;
			}
		}
		// Example: skinID 3 has no relation and pendantId 8 → {skinID 3, pendantID 8} is appended.
		// With pendantId 0 nothing is added.
		if (!flag && pendantId != 0)
		{
			GameMessages.SkinRelation skinRelation3 = new GameMessages.SkinRelation();
			skinRelation3.skinID = skinID;
			skinRelation3.pendantID = pendantId;
			ArrayUtility.Add<GameMessages.SkinRelation>(ref PlayerInfo.skinRelation, skinRelation3);
		}
		LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);
	}

	/// <summary>
	/// After the server confirms the sale, removes the first pendant whose pendantID equals itemID
	/// from PlayerInfo.pendants and then detaches it from skin relations.
	/// </summary>
	public static GameMessages.GameAsyncCallback SellDropItem(int itemID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestSellDropItem httpRequestSellDropItem = new GameMessages.HttpRequestSellDropItem();
		httpRequestSellDropItem.itemID = itemID;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestSellDropItem, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			for (int i = 0; i < PlayerInfo.pendants.Length; i++)
			{
				GameMessages.PendantInfo pendantInfo = PlayerInfo.pendants[i];
				if (pendantInfo.pendantID == itemID)
				{
					// RemoveAt shifts later elements down, so the loop has to stop here; only the
					// first match is removed.
					ArrayUtility.RemoveAt<GameMessages.PendantInfo>(ref PlayerInfo.pendants, i);
					LocalPlayerDatabase.RemoveNotOwnedPendantFromSkinRelation(itemID);
					break;
				}
			}
			// Raised whether or not a pendant was found and removed.
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// The response goes to OnHttpChangeSkin, which does any local update; this method only builds
	/// and sends the request.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeSkin(int skinID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestChangeSkin httpRequestChangeSkin = new GameMessages.HttpRequestChangeSkin();
		httpRequestChangeSkin.skinID = skinID;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseChangeSkin>(httpRequestChangeSkin, new Delegates.ObjectCallback<GameMessages.HttpResponseChangeSkin>(LocalPlayerDatabase.OnHttpChangeSkin), onSuccess, null, true);
	}

	/// <summary>
	/// Takes no caller callback. The success path always raises OnBubbleChanged and shows the
	/// ChangeSuccess tip, and the local bubble id is set from the response handler.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeBubble(int bubbleId)
	{
		GameMessages.HttpRequestChangeBubble httpRequestChangeBubble = new GameMessages.HttpRequestChangeBubble();
		httpRequestChangeBubble.Id = bubbleId;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestChangeBubble, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			PlayerInfo.currentBubbleBox = bubbleId;
		}), delegate()
		{
			LocalPlayerDatabase.OnBubbleChanged.Invoke();
			UILobby.Current.ShowTips(Localization.ChangeSuccess);
		}, null, true);
	}

	/// <summary>
	/// Replaces ChatChannelInfos with the whole response object, then signals listeners from the
	/// success callback.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshChatChannel()
	{
		GameMessages.HttpRequestGetChatChannelInfos httpRequestGetChatChannelInfos = new GameMessages.HttpRequestGetChatChannelInfos();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseGetChatChannelInfos>(httpRequestGetChatChannelInfos, new Delegates.ObjectCallback<GameMessages.HttpResponseGetChatChannelInfos>(delegate(GameMessages.HttpResponseGetChatChannelInfos response)
		{
			LocalPlayerDatabase.ChatChannelInfos = response;
		}), delegate()
		{
			LocalPlayerDatabase.OnRefreshChatChannelChanged.Invoke();
		}, null, true);
	}

	/// <summary>
	/// The current LoginInfo.accountName is attached to the advice text. No local state changes.
	/// </summary>
	public static GameMessages.GameAsyncCallback SubmitAdvice(string advice, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestSubmitAdvice httpRequestSubmitAdvice = new GameMessages.HttpRequestSubmitAdvice();
		httpRequestSubmitAdvice.advice = advice;
		httpRequestSubmitAdvice.accountName = LoginInfo.accountName;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestSubmitAdvice, null, onSuccess, null, true);
	}

	/// <summary>
	/// The local description is updated only after the server answers, so a failed request leaves
	/// PlayerInfo.description as it was. onFailure is forwarded to Send.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeDescription(string description, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestChangeDescription httpRequestChangeDescription = new GameMessages.HttpRequestChangeDescription();
		httpRequestChangeDescription.description = description;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestChangeDescription, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			PlayerInfo.description = description;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);
		}), onSuccess, onFailure, true);
	}

	/// <summary>
	/// Local state is updated by OnHttpChangeSexAndAge from the typed response.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeSexAndAge(int sex, int age, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestResetSexAge httpRequestResetSexAge = new GameMessages.HttpRequestResetSexAge();
		httpRequestResetSexAge.age = age;
		httpRequestResetSexAge.sex = sex;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseResetSexAge>(httpRequestResetSexAge, new Delegates.ObjectCallback<GameMessages.HttpResponseResetSexAge>(LocalPlayerDatabase.OnHttpChangeSexAndAge), onSuccess, onFailure, true);
	}

	/// <summary>
	/// The rename is applied locally by OnHttpChangeAccountName once the response arrives.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeAccountName(string newAccountName, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestResetAccountName httpRequestResetAccountName = new GameMessages.HttpRequestResetAccountName();
		httpRequestResetAccountName.newAccountName = newAccountName;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseResetAccountName>(httpRequestResetAccountName, new Delegates.ObjectCallback<GameMessages.HttpResponseResetAccountName>(LocalPlayerDatabase.OnHttpChangeAccountName), onSuccess, onFailure, true);
	}

	/// <summary>
	/// The new password goes through MathUtility.SHA1Encode before it is put in the request, so the
	/// request carries only the hashed value along with the phone number and auth code.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangePassword(string newPwd, string phone, string phoneAuthCode, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.PlatformRequestResetPassword platformRequestResetPassword = new GameMessages.PlatformRequestResetPassword();
		platformRequestResetPassword.newPassword = MathUtility.SHA1Encode(newPwd);
		platformRequestResetPassword.phone = phone;
		platformRequestResetPassword.phoneAuthCode = phoneAuthCode;
		return GameHttpManager.Inst.Send<GameMessages.PlatformResponseResetPassword>(platformRequestResetPassword, new Delegates.ObjectCallback<GameMessages.PlatformResponseResetPassword>(LocalPlayerDatabase.OnHttpChangePassword), onSuccess, onFailure, true);
	}

	/// <summary>
	/// On success, the returned friend record and the followed id are handed to OnHttpFollow to
	/// update local follow data.
	/// </summary>
	public static GameMessages.GameAsyncCallback Follow(uint id, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestFollow httpRequestFollow = new GameMessages.HttpRequestFollow();
		httpRequestFollow.followRoleID = id;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseFollow>(httpRequestFollow, new Delegates.ObjectCallback<GameMessages.HttpResponseFollow>(delegate(GameMessages.HttpResponseFollow response)
		{
			LocalPlayerDatabase.OnHttpFollow(response.friend, id);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// The id captured here, not anything in the response, tells OnHttpCancelFollow which relation
	/// to drop.
	/// </summary>
	public static GameMessages.GameAsyncCallback CancelFollow(uint id, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestCancelFollow httpRequestCancelFollow = new GameMessages.HttpRequestCancelFollow();
		httpRequestCancelFollow.followRoleID = id;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestCancelFollow, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			LocalPlayerDatabase.OnHttpCancelFollow(id);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// isFree is encoded on the wire as byte 1 or 0. count defaults to 1.
	/// </summary>
	public static GameMessages.GameAsyncCallback SendFlower(uint id, bool isFree, Delegates.VoidCallback onSuccess = null, int count = 1)
	{
		GameMessages.HttpRequestSendFlower httpRequestSendFlower = new GameMessages.HttpRequestSendFlower();
		httpRequestSendFlower.receiverRoleID = id;
		httpRequestSendFlower.free = (byte)(isFree ? 1 : 0);
		httpRequestSendFlower.count = count;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestSendFlower, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			// Only paid flowers cost local coins. The deduction is Settings.flowerCostCoin,
			// negated and passed with 0 as the second currency argument.
			if (!isFree)
			{
				LocalPlayerDatabase.ChangeLocalCurrency(-Settings.flowerCostCoin, 0);
			}
			Debugger.Log("SendFlower:" + id, null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// The request has no fields. The typed response is received but not read; the handler only
	/// deducts the configured word cost.
	/// </summary>
	public static GameMessages.GameAsyncCallback SendCustomWords(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestSendCustomWords httpRequestSendCustomWords = new GameMessages.HttpRequestSendCustomWords();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseWitnessList>(httpRequestSendCustomWords, new Delegates.ObjectCallback<GameMessages.HttpResponseWitnessList>(delegate(GameMessages.HttpResponseWitnessList response)
		{
			LocalPlayerDatabase.ChangeLocalCurrency(-Settings.wordsCostCoin, 0);
			// Logging the cost is gated on the debugger's normal level.
			if (Debugger.IsNormalLevel)
			{
				Debugger.Log("SendCustomWords cost:" + Settings.wordsCostCoin, null);
			}
		}), onSuccess, null, true);
	}

	/// <summary>
	/// After the server accepts, deducts Settings.voiceChatCostCoin from local currency.
	/// </summary>
	public static GameMessages.GameAsyncCallback SendVoiceChat(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestVoiceChat httpRequestVoiceChat = new GameMessages.HttpRequestVoiceChat();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestVoiceChat, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			LocalPlayerDatabase.ChangeLocalCurrency(-Settings.voiceChatCostCoin, 0);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Marks a guide step as done by writing "1" to the server storage field named by the guide
	/// table's FlagName. Offline, it returns null and neither sends nor marks anything locally.
	/// </summary>
	public static GameMessages.GameAsyncCallback SetGuide(int guideID, Delegates.VoidCallback onSuccess = null)
	{
		if (OfflineManager.Inst.IsOffline)
		{
			return null;
		}
		Debug.LogFormat("SetGuide {0}", new object[]
		{
			guideID
		});
		GameMessages.HttpRequestSetStorage httpRequestSetStorage = new GameMessages.HttpRequestSetStorage();
		// The guide table lookup has to succeed for guideID, because its FlagName becomes the
		// storage key.
		httpRequestSetStorage.field = LocalResources.GuideTable.Get(guideID).FlagName;
		httpRequestSetStorage.value = "1";
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestSetStorage, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			// The local flag is set only after the server stores the value, and then
			// OnGuideInfoChanged is raised.
			LocalPlayerDatabase.GuideValues[guideID] = true;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnGuideInfoChanged);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Parsing and storing the share info is left to OnHttpShareInfo.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshShareInfo(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestShareInfo request = new GameMessages.HttpRequestShareInfo();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseShareInfo>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseShareInfo>(LocalPlayerDatabase.OnHttpShareInfo), onSuccess, null, true);
	}

	/// <summary>
	/// Linear scan of the goods table that returns the Id of the first entry whose AppStoreKey
	/// equals key. It returns 0 when nothing matches, so 0 doubles as "not found".
	/// </summary>
	public static int GetTheGoodsInfoAppStoreKey(string key)
	{
		foreach (GoodsInfo current in LocalResources.GoodsTable)
		{
			if (current.AppStoreKey == key)
			{
				return current.Id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Same lookup as the App Store version but on GpStoreKey. The first match wins and 0 means not
	/// found.
	/// </summary>
	public static int GetTheGoodsInfoGooglePlayStoreKey(string key)
	{
		foreach (GoodsInfo current in LocalResources.GoodsTable)
		{
			if (current.GpStoreKey == key)
			{
				return current.Id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Checks a single module's status with SendNoWait. The status captured in the closure starts
	/// at 0, is filled in by the response handler and is then judged by the completion delegate.
	/// </summary>
	public static void QueryRechargeRecordsNoWait(GameMessages.ModuleType moduleType, Delegates.IntCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		int moduleType2 = (int)moduleType;
		int status = 0;
		GameMessages.HttpRequestModuleStatus httpRequestModuleStatus = new GameMessages.HttpRequestModuleStatus();
		// Only one module is requested, though the response handler still scans whatever arrays
		// come back.
		httpRequestModuleStatus.module = new int[]
		{
			moduleType2
		};
		GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseModuleStatus>(httpRequestModuleStatus, new Delegates.ObjectCallback<GameMessages.HttpResponseModuleStatus>(delegate(GameMessages.HttpResponseModuleStatus response)
		{
			// response.module and response.status are read as parallel arrays. Example: module {m}
			// and status {3} for the requested m gives status 3. If the module is absent, status
			// stays 0.
			for (int i = 0; i < response.module.Length; i++)
			{
				if (response.module[i] == moduleType2)
				{
					status = response.status[i];
					break;
				}
			}
		}), delegate()
		{
			// A positive status counts as success, and anything 0 or below goes to onFailure.
			if (status > 0)
			{
				// For the VIP or diamond recharge modules, a firstChargeStatus of 0 is raised to
				// 1. Any other value is left as it is.
				if (moduleType == GameMessages.ModuleType.RECHARGE_VIP || moduleType == GameMessages.ModuleType.RECHARGE_DIAMOND)
				{
					if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus == 0)
					{
						LocalPlayerDatabase.PlayerInfo.firstChargeStatus = 1;
					}
				}
				if (onSuccess != null)
				{
					onSuccess(status);
				}
				// Raised after onSuccess, and only on the positive-status path.
				LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnRechargeRecordChanged);
			}
			else if (onFailure != null)
			{
				onFailure();
			}
		});
	}

	/// <summary>
	/// Returns void, so the handle that Send returns is discarded. OnHttpFollowList handles the
	/// response.
	/// </summary>
	public static void RefreshFollowList(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestFollowList request = new GameMessages.HttpRequestFollowList();
		GameHttpManager.Inst.Send<GameMessages.HttpResponseFollowList>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseFollowList>(LocalPlayerDatabase.OnHttpFollowList), onSuccess, null, true);
	}

	/// <summary>
	/// onSuccess is not passed to Send here (null is). It is invoked from inside the response
	/// handler, after the six counters are copied and OnPlayerInfoChanged is raised.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshRelationCount(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestRelationCount httpRequestRelationCount = new GameMessages.HttpRequestRelationCount();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseRelationCount>(httpRequestRelationCount, new Delegates.ObjectCallback<GameMessages.HttpResponseRelationCount>(delegate(GameMessages.HttpResponseRelationCount response)
		{
			LocalPlayerDatabase.PlayerInfo.followNum = response.followNum;
			LocalPlayerDatabase.PlayerInfo.fansNum = response.fansNum;
			LocalPlayerDatabase.PlayerInfo.friendNum = response.friendNum;
			LocalPlayerDatabase.PlayerInfo.flowerSenderNum = response.flowerSenderNum;
			LocalPlayerDatabase.PlayerInfo.flowerTotalNum = response.flowerTotalNum;
			LocalPlayerDatabase.PlayerInfo.flowerSenderWeekNum = response.flowerSenderWeekNum;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerInfoChanged);
			LocalPlayerDatabase.Invoke(onSuccess);
			Debugger.Log("RefreshRelationCount", null);
		}), null, null, true);
	}

	/// <summary>
	/// Replaces WitnessList with the response and raises OnWitnessListChanged.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshWitnessList(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestWitnessList request = new GameMessages.HttpRequestWitnessList();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseWitnessList>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseWitnessList>(delegate(GameMessages.HttpResponseWitnessList response)
		{
			LocalPlayerDatabase.WitnessList = response;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnWitnessListChanged);
			Debugger.Log("RefreshWitnessList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// A unionID of 0, or the player's own curUnionID, fetches the player's own union. Any other id
	/// fetches another union into a separate field. Example: curUnionID 40 and a call with 40 →
	/// normalized to 0 → own path; a call with 55 → OtherPlayerUnionInfo.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshPlayerUnionInfo(int unionID = 0, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestPlayerUnionInfo httpRequestPlayerUnionInfo = new GameMessages.HttpRequestPlayerUnionInfo();
		// Normalizing the id lets callers pass their own union id and still have PlayerUnionInfo,
		// grade and job refreshed.
		if (unionID == LocalPlayerDatabase.PlayerInfo.curUnionID)
		{
			unionID = 0;
		}
		if (unionID != 0)
		{
			httpRequestPlayerUnionInfo.requestUnionID = unionID;
			// Only OtherPlayerUnionInfo is written on this path. The same OnPlayerUnionInfoChanged
			// event fires on both paths, so the event alone does not say which one changed.
			return GameHttpManager.Inst.Send<GameMessages.HttpResponsePlayerUnionInfo>(httpRequestPlayerUnionInfo, new Delegates.ObjectCallback<GameMessages.HttpResponsePlayerUnionInfo>(delegate(GameMessages.HttpResponsePlayerUnionInfo response)
			{
				LocalPlayerDatabase.OtherPlayerUnionInfo = response;
				LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerUnionInfoChanged);
				Debugger.Log("RefreshOtherPlayerUnionInfo", null);
			}), onSuccess, null, true);
		}
		// Here requestUnionID is left unset on the request.
		return GameHttpManager.Inst.Send<GameMessages.HttpResponsePlayerUnionInfo>(httpRequestPlayerUnionInfo, new Delegates.ObjectCallback<GameMessages.HttpResponsePlayerUnionInfo>(delegate(GameMessages.HttpResponsePlayerUnionInfo response)
		{
			LocalPlayerDatabase.PlayerUnionInfo = response;
			// Reads response.unionPublicinfo.grade, so the own-union response is expected to
			// include the public info block.
			LocalPlayerDatabase.PlayerInfo.curUnionGrade = response.unionPublicinfo.grade;
			LocalPlayerDatabase.MyUnionJob = response.curUnionJob;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnPlayerUnionInfoChanged);
			Debugger.Log("RefreshPlayerUnionInfo", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// showNeedReview is forwarded as is. The whole recommended list is replaced by the response.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshUnionRecommendList(int showNeedReview, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestUnionItemList httpRequestUnionItemList = new GameMessages.HttpRequestUnionItemList();
		httpRequestUnionItemList.showNeedReview = showNeedReview;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionItemList>(httpRequestUnionItemList, new Delegates.ObjectCallback<GameMessages.HttpResponseUnionItemList>(delegate(GameMessages.HttpResponseUnionItemList response)
		{
			LocalPlayerDatabase.UnionItemList = response;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnUnionRecommendItemListChanged);
			Debugger.Log("RefreshUnionItemList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Replaces UnionDonatePieceList with the response and raises OnUnionPieceDonateListChanged.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshUnionPieceDonateList(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestUnionPieceDonateList request = new GameMessages.HttpRequestUnionPieceDonateList();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionPieceDonateList>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseUnionPieceDonateList>(delegate(GameMessages.HttpResponseUnionPieceDonateList response)
		{
			LocalPlayerDatabase.UnionDonatePieceList = response;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnUnionPieceDonateListChanged);
			Debugger.Log("RefreshUnionPieceDonateList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Replaces UnionReviewList with the response and raises OnUnionReviewListChanged.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshUnionReviewList(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestUnionReviewList httpRequestUnionReviewList = new GameMessages.HttpRequestUnionReviewList();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionReviewList>(httpRequestUnionReviewList, new Delegates.ObjectCallback<GameMessages.HttpResponseUnionReviewList>(delegate(GameMessages.HttpResponseUnionReviewList response)
		{
			LocalPlayerDatabase.UnionReviewList = response;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnUnionReviewListChanged);
			Debugger.Log("RefreshUnionReviewList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// startIndex picks the page. The response replaces UnionNewsList instead of being appended, so
	/// earlier pages are not kept.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshUnionNewsList(int startIndex, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestUnionNews httpRequestUnionNews = new GameMessages.HttpRequestUnionNews();
		httpRequestUnionNews.startIndex = startIndex;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseUnionNews>(httpRequestUnionNews, new Delegates.ObjectCallback<GameMessages.HttpResponseUnionNews>(delegate(GameMessages.HttpResponseUnionNews response)
		{
			LocalPlayerDatabase.UnionNewsList = response;
			LocalPlayerDatabase.Invoke(LocalPlayerDatabase.OnUnionNewsListChanged);
			Debugger.Log("RefreshUnionNewsList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Stores the response in WishingTreeNewsList without raising any event, so listeners only
	/// learn of it through onSuccess.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshWishingTreeNewsList(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestWishingTreeNews httpRequestWishingTreeNews = new GameMessages.HttpRequestWishingTreeNews();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseWishingTreeNews>(httpRequestWishingTreeNews, new Delegates.ObjectCallback<GameMessages.HttpResponseWishingTreeNews>(delegate(GameMessages.HttpResponseWishingTreeNews response)
		{
			LocalPlayerDatabase.WishingTreeNewsList = response;
			Debugger.Log("RefreshUnionNewsList", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Whatever requestRoleID was asked for, the result lands in MySpaceGiftNews, overwriting the
	/// previous range. No event is raised.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshSpaceGiftNewsLists(int start, int end, uint requestRoleID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestGiftNews httpRequestGiftNews = new GameMessages.HttpRequestGiftNews();
		httpRequestGiftNews.requestRoleID = requestRoleID;
		httpRequestGiftNews.start = start;
		httpRequestGiftNews.end = end;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseGiftNews>(httpRequestGiftNews, new Delegates.ObjectCallback<GameMessages.HttpResponseGiftNews>(delegate(GameMessages.HttpResponseGiftNews response)
		{
			LocalPlayerDatabase.MySpaceGiftNews = response;
		}), onSuccess, null, true);
	}

	/// <summary>
	/// The role, gift id and start/end range are forwarded, and the response replaces GiftHisList.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshGiftHistoryList(int start, int end, uint roleID, int giftID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestMyGiftHistoryList httpRequestMyGiftHistoryList = new GameMessages.HttpRequestMyGiftHistoryList();
		httpRequestMyGiftHistoryList.requestRoleID = roleID;
		httpRequestMyGiftHistoryList.giftID = giftID;
		httpRequestMyGiftHistoryList.start = start;
		httpRequestMyGiftHistoryList.end = end;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseMyGiftHistoryList>(httpRequestMyGiftHistoryList, new Delegates.ObjectCallback<GameMessages.HttpResponseMyGiftHistoryList>(delegate(GameMessages.HttpResponseMyGiftHistoryList response)
		{
			LocalPlayerDatabase.GiftHisList = response;
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Stores the owned-gift list and raises OnMyOwnedGiftsChanged. onFailure is forwarded.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshMyOwnedGifts(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null)
	{
		GameMessages.HttpRequestMyOwnedGifts request = new GameMessages.HttpRequestMyOwnedGifts();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseMyOwnedGifts>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseMyOwnedGifts>(delegate(GameMessages.HttpResponseMyOwnedGifts response)
		{
			LocalPlayerDatabase.MyOwnedGifts = response;
			LocalPlayerDatabase.OnMyOwnedGiftsChanged.Invoke();
			Debugger.Log("RefreshMyOwnedGifts", null);
		}), onSuccess, onFailure, true);
	}

	/// <summary>
	/// MyGiftValueInfo is always overwritten with the response. MyGiftScore changes only when
	/// roleID is the logged-in role.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshMyGiftValueInfo(uint roleID, int type, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestGiftValue httpRequestGiftValue = new GameMessages.HttpRequestGiftValue();
		httpRequestGiftValue.requestRoleID = roleID;
		httpRequestGiftValue.type = type;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseGiftValue>(httpRequestGiftValue, new Delegates.ObjectCallback<GameMessages.HttpResponseGiftValue>(delegate(GameMessages.HttpResponseGiftValue response)
		{
			LocalPlayerDatabase.MyGiftValueInfo = response;
			if (roleID == LocalPlayerDatabase.LoginInfo.roleID)
			{
				LocalPlayerDatabase.MyGiftScore = response.myGiftScore;
			}
			Debugger.Log("RefreshMyGiftsInfo", null);
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Stores the server settings and also saves them through OfflineManager under the "Settings"
	/// key. reportErrors is passed through as Send's last argument, where every other method here
	/// passes true.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshSettings(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null, bool reportErrors = true)
	{
		GameMessages.HttpRequestSettings request = new GameMessages.HttpRequestSettings();
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseSettings>(request, new Delegates.ObjectCallback<GameMessages.HttpResponseSettings>(delegate(GameMessages.HttpResponseSettings response)
		{
			LocalPlayerDatabase.Settings = response;
			// Later cost deductions such as the flower, word and voice-chat costs read
			// LocalPlayerDatabase.Settings, so this refresh has to run first.
			OfflineManager.Inst.SaveOfflineObject("Settings", LocalPlayerDatabase.Settings);
			Debugger.Log("RefreshSettings", null);
		}), onSuccess, onFailure, reportErrors);
	}

	/// <summary>
	/// Sends the highest mail id and last time held for the system and private parcels so the
	/// request reflects what is already loaded. With no parcel yet, all four values are zero.
	/// </summary>
	public static void RefreshMailParcel(Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestMailParcel httpRequestMailParcel = new GameMessages.HttpRequestMailParcel();
		if (LocalPlayerDatabase.MailParcel == null)
		{
			httpRequestMailParcel.sMaxID = 0u;
			httpRequestMailParcel.sLastTime = 0;
			httpRequestMailParcel.pMaxID = 0u;
			httpRequestMailParcel.pLastTime = 0;
		}
		else
		{
			httpRequestMailParcel.sMaxID = LocalPlayerDatabase.MailParcel.systemParcel.maxID;
			httpRequestMailParcel.sLastTime = LocalPlayerDatabase.MailParcel.systemParcel.lastTime;
			httpRequestMailParcel.pMaxID = LocalPlayerDatabase.MailParcel.privateParcel.maxID;
			httpRequestMailParcel.pLastTime = LocalPlayerDatabase.MailParcel.privateParcel.lastTime;
		}
		// Returns void. Applying the response to MailParcel is left to OnHttpMailParcel.
		GameHttpManager.Inst.Send<GameMessages.HttpResponseMailParcel>(httpRequestMailParcel, new Delegates.ObjectCallback<GameMessages.HttpResponseMailParcel>(LocalPlayerDatabase.OnHttpMailParcel), onSuccess, null, true);
	}

	/// <summary>
	/// Fills in the body of a mail that is already listed. MailParcel must already be loaded,
	/// because the handler dereferences it directly.
	/// </summary>
	public static GameMessages.GameAsyncCallback RequestMailContent(uint mailID, int typeID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestMailContent httpRequestMailContent = new GameMessages.HttpRequestMailContent();
		httpRequestMailContent.mailID = mailID;
		httpRequestMailContent.typeID = typeID;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseMailContent>(httpRequestMailContent, new Delegates.ObjectCallback<GameMessages.HttpResponseMailContent>(delegate(GameMessages.HttpResponseMailContent response)
		{
			Debugger.Log("RequestMailContent", null);
			GameMessages.MailInfo mailInfo = null;
			// typeID 0 selects the system parcel and 1 the private parcel. Any other value finds
			// nothing and reaches the log branch below.
			if (response.typeID == 0)
			{
				mailInfo = LocalPlayerDatabase.MailParcel.systemParcel.Find(response.mailID);
			}
			if (response.typeID == 1)
			{
				mailInfo = LocalPlayerDatabase.MailParcel.privateParcel.Find(response.mailID);
			}
			// Status, content and url are copied onto the existing MailInfo object, and
			// OnMailOpened is raised only when it has subscribers.
			if (mailInfo != null)
			{
				mailInfo.status = response.status;
				mailInfo.content = response.content;
				mailInfo.url = response.url;
				if (LocalPlayerDatabase.OnMailOpened != null)
				{
					LocalPlayerDatabase.OnMailOpened.Invoke();
				}
			}
			else
			{
				Debugger.Log("can't find the mail Id : " + response.mailID, null);
			}
		}), onSuccess, null, true);
	}

	/// <summary>
	/// The handler uses the captured mailID and typeID, not the response, to find the mail. As
	/// above, 0 means system, 1 means private, and MailParcel must be loaded.
	/// </summary>
	public static GameMessages.GameAsyncCallback ChangeMailStatus(GameMessages.MailStatus status, uint mailID, int typeID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestChangeMailStatus httpRequestChangeMailStatus = new GameMessages.HttpRequestChangeMailStatus();
		httpRequestChangeMailStatus.mailID = mailID;
		httpRequestChangeMailStatus.typeID = typeID;
		httpRequestChangeMailStatus.status = (int)status;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestChangeMailStatus, new Delegates.ObjectCallback<GameMessages.HttpResponseBase>(delegate(GameMessages.HttpResponseBase response)
		{
			GameMessages.MailInfo mailInfo = null;
			if (typeID == 0)
			{
				mailInfo = LocalPlayerDatabase.MailParcel.systemParcel.Find(mailID);
			}
			if (typeID == 1)
			{
				mailInfo = LocalPlayerDatabase.MailParcel.privateParcel.Find(mailID);
			}
			if (mailInfo != null)
			{
				// Only ReadClaimed and Deleted change local state. Any other status is sent to the
				// server but leaves the found MailInfo untouched.
				if (status == GameMessages.MailStatus.ReadClaimed)
				{
					mailInfo.status = status;
				}
				else if (status == GameMessages.MailStatus.Deleted)
				{
					// A deleted mail is removed from its parcel before OnMailDeleted fires with
					// the same id and type, so subscribers see the parcel without it.
					if (typeID == 0)
					{
						LocalPlayerDatabase.MailParcel.systemParcel.Remove(mailID);
					}
					if (typeID == 1)
					{
						LocalPlayerDatabase.MailParcel.privateParcel.Remove(mailID);
					}
					if (LocalPlayerDatabase.OnMailDeleted != null)
					{
						LocalPlayerDatabase.OnMailDeleted.Invoke(mailID, typeID);
					}
				}
			}
			else
			{
				Debugger.Log("can't find the mail Id : " + mailID, null);
			}
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Passes response.count to OnSugarBeanRecharged subscribers. This method changes no local
	/// balance itself.
	/// </summary>
	public static GameMessages.GameAsyncCallback RechargeSugarBean(int goodsID, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestRechargeSugarBean httpRequestRechargeSugarBean = new GameMessages.HttpRequestRechargeSugarBean();
		httpRequestRechargeSugarBean.goodsID = goodsID;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseRechargeSugarBean>(httpRequestRechargeSugarBean, new Delegates.ObjectCallback<GameMessages.HttpResponseRechargeSugarBean>(delegate(GameMessages.HttpResponseRechargeSugarBean response)
		{
			if (LocalPlayerDatabase.OnSugarBeanRecharged != null)
			{
				LocalPlayerDatabase.OnSugarBeanRecharged.Invoke(response.count);
			}
		}), onSuccess, null, true);
	}

	/// <summary>
	/// Offline, uses the cached "RandomStore" object, or the local default data when the cache is
	/// empty. It feeds that through the same handler as the online path and calls onSuccess
	/// synchronously.
	/// </summary>
	public static void RequestRandomStore(Delegates.VoidCallback onSuccess = null)
	{
		if (OfflineManager.Inst.IsOffline)
		{
			GameMessages.HttpResponseRandomStore httpResponseRandomStore = OfflineManager.Inst.GetOfflineObject<GameMessages.HttpResponseRandomStore>("RandomStore");
			if (httpResponseRandomStore == null)
			{
				httpResponseRandomStore = OfflineManager.Inst.GetLocalRandomStoreData();
			}
			LocalPlayerDatabase.OnHttpRandomStoreInfo(httpResponseRandomStore);
			LocalPlayerDatabase.Invoke(onSuccess);
			return;
		}
		Debugger.Log("HttpRequestRandomStore", null);
		GameHttpManager.Inst.Send<GameMessages.HttpResponseRandomStore>(new GameMessages.HttpRequestRandomStore(), new Delegates.ObjectCallback<GameMessages.HttpResponseRandomStore>(LocalPlayerDatabase.OnHttpRandomStoreInfo), onSuccess, null, true);
	}

	/// <summary>
	/// Uses a separate refresh request, but the response goes through OnHttpRandomStoreInfo just
	/// like RequestRandomStore.
	/// </summary>
	public static GameMessages.GameAsyncCallback RefreshRandomStore(Delegates.VoidCallback onSuccess = null)
	{
		Debugger.Log("RefreshRandomStore", null);
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseRandomStore>(new GameMessages.HttpRequestRefreshRandomStore(), new Delegates.ObjectCallback<GameMessages.HttpResponseRandomStore>(LocalPlayerDatabase.OnHttpRandomStoreInfo), onSuccess, null, true);
	}

	/// <summary>
	/// RandomStoreInfo must already be loaded. Its refreshTime is sent along with the slot pos and
	/// goods id.
	/// </summary>
	public static GameMessages.GameAsyncCallback BuyRandomGoods(int pos, int id, Delegates.VoidCallback onSuccess = null)
	{
		GameMessages.HttpRequestBuyRandomGoods httpRequestBuyRandomGoods = new GameMessages.HttpRequestBuyRandomGoods();
		httpRequestBuyRandomGoods.refreshTime = LocalPlayerDatabase.RandomStoreInfo.refreshTime;
		httpRequestBuyRandomGoods.pos = pos;
		httpRequestBuyRandomGoods.id = id;
		return GameHttpManager.Inst.Send<GameMessages.HttpResponseBuyRandomGoods>(httpRequestBuyRandomGoods, new Delegates.ObjectCallback<GameMessages.HttpResponseBuyRandomGoods>(delegate(GameMessages.HttpResponseBuyRandomGoods response)
		{
			LocalPlayerDatabase.RandomGoodsBoughtInfo = response;
			// The slot is marked sold only if it still holds the goods id the server returned, so
			// a slot that now holds different goods is not marked.
			if (LocalPlayerDatabase.RandomStoreInfo.items[pos].id == response.id)
			{
				LocalPlayerDatabase.RandomStoreInfo.items[pos].sold = true;
			}
			// OnRandomGoodsBought receives the slot position and the item from the response, and
			// fires only when it has subscribers.
			if (LocalPlayerDatabase.OnRandomGoodsBought != null)
			{
				LocalPlayerDatabase.OnRandomGoodsBought.Invoke(pos, response.item);
			}
		}), onSuccess, null, true);
	}
}
