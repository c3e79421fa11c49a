/*
 * Drives the wardrobe panel for one selected skin. It shows the skin's name, quality colour and
 * quality effect, the residence bonus tip, and whichever of the use, buy and compose actions
 * apply. SetSkinInfo stores the store entry and rebuilds the panel at once, while player-data
 * events only raise a dirty flag so that Update rebuilds at most once per frame. Button clicks
 * send equip, purchase or compose requests to LocalPlayerDatabase, and their success callbacks
 * chain the gain-new-role popup, a level-up animation and directional gift checks. Each rebuild
 * also writes the shown skin id into static fields on this class, GarderobeUI and WardrobeUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WardrobeSkinButtons : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance; each UpdateData overwrites it, which means it
	/// holds the skin last shown by whichever instance rebuilt most recently.
	/// </summary>
	public static int m_CurrSkinID;

	public AudioItem m_UsingSound;

	public GainNewRoleUI m_GainNewRoleUI;

	public Text m_SkinName;

	public Text m_ObtainText;

	public Color m_SatisfyColor;

	public GameObject m_ObtainTextGroup;

	public GameObject m_InfoGroup;

	public GameObject m_ObtainGroup;

	public GameObject m_PieceGroup;

	public GameObject m_CostGroup;

	public GameObject m_PieceLable;

	public StoreItemCost m_CostNum;

	public GameObject m_BuyBtn;

	public GameObject m_ComposeBtn;

	public GameObject m_UseBtn;

	public GameObject m_UsingIcon;

	public Image m_ResidenceEnhance;

	public GameObject m_DressRedPoint;

	public GameObject m_ComposeRedPoint;

	public UIStateItem m_SkinNameBgStatus;

	public List<Color> m_SkinNameColorList;

	public Image m_SkinNameBg;

	public Image m_PieceIcon;

	public GameObject m_OrangeSkinEff;

	public GameObject m_PurpleSkinEff;

	public Text m_SkinCharmText;

	private GameObject m_InstEff;

	/// <summary>
	/// Store entry currently shown; it is null until SetSkinInfo is first called, and ShowSkillInfo
	/// returns early while it is null.
	/// </summary>
	private GameMessages.SkinStoreItemInfo m_Info;

	/// <summary>
	/// Raised by MarkDirty from player-data events and cleared in Update after the rebuild.
	/// </summary>
	private bool m_Dirty;

	private Delegates.VoidCallback m_OnUseClicked;

	private Delegates.VoidCallback m_OnBuyClicked;

	/// <summary>
	/// Reused zero-piece record that GetComposeStatus substitutes when the player holds none of the
	/// skin's pieces, so repeated calls do not allocate a new record each time.
	/// </summary>
	private GameMessages.SkinPieceInfo m_LastMyPiece;

	private Delegates.VoidCallback m_OnComposeClicked;

	/// <summary>
	/// Wires the three buttons and subscribes to the static player-data events; OnDestroy removes
	/// the same method groups, and Delegate.Remove matches by target and method, so new delegate
	/// instances are enough to unsubscribe.
	/// </summary>
	private void Awake()
	{
		this.m_UseBtn.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnUseClicked));
		this.m_BuyBtn.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnBuyClicked));
		this.m_ComposeBtn.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnComposeClicked));
		// Player info and new-skin changes only mark the panel dirty, deferring the full rebuild
		// to Update; residence award changes refresh just the bonus tip immediately.
		LocalPlayerDatabase.OnPlayerInfoChanged = (Delegates.VoidCallback)Delegate.Combine(LocalPlayerDatabase.OnPlayerInfoChanged, new Delegates.VoidCallback(this.MarkDirty));
		LocalPlayerDatabase.OnNewSkinAndDressInfoChanged = (Delegates.VoidCallback)Delegate.Combine(LocalPlayerDatabase.OnNewSkinAndDressInfoChanged, new Delegates.VoidCallback(this.MarkDirty));
		LocalPlayerDatabase.OnResidenceAwardStatusChanged = (Delegates.VoidCallback)Delegate.Combine(LocalPlayerDatabase.OnResidenceAwardStatusChanged, new Delegates.VoidCallback(this.ShowSkillInfo));
		if (this.m_DressRedPoint != null)
		{
			this.m_DressRedPoint.SetActive(false);
		}
	}

	/// <summary>
	/// Without these removals the static events would keep the destroyed component reachable and
	/// keep invoking its handlers.
	/// </summary>
	private void OnDestroy()
	{
		LocalPlayerDatabase.OnPlayerInfoChanged = (Delegates.VoidCallback)Delegate.Remove(LocalPlayerDatabase.OnPlayerInfoChanged, new Delegates.VoidCallback(this.MarkDirty));
		LocalPlayerDatabase.OnNewSkinAndDressInfoChanged = (Delegates.VoidCallback)Delegate.Remove(LocalPlayerDatabase.OnNewSkinAndDressInfoChanged, new Delegates.VoidCallback(this.MarkDirty));
		LocalPlayerDatabase.OnResidenceAwardStatusChanged = (Delegates.VoidCallback)Delegate.Remove(LocalPlayerDatabase.OnResidenceAwardStatusChanged, new Delegates.VoidCallback(this.ShowSkillInfo));
	}

	private void MarkDirty()
	{
		this.m_Dirty = true;
	}

	/// <summary>
	/// However many events arrive within one frame, the panel is rebuilt once here.
	/// </summary>
	private void Update()
	{
		if (this.m_Dirty)
		{
			this.UpdateData();
			this.m_Dirty = false;
		}
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Uses a reference comparison, so passing the same object again skips the rebuild even if its
	/// fields have changed; later refreshes then come only through the dirty events.
	/// </summary>
	public void SetSkinInfo(GameMessages.SkinStoreItemInfo info)
	{
		if (this.m_Info != info)
		{
			this.m_Info = info;
			this.UpdateData();
		}
	}

	/// <summary>
	/// Publishes the skin id, hides every optional element, and then enables only the elements that
	/// apply. Quality is used as an index into m_SkinNameColorList, so that list needs an entry for
	/// every quality value.
	/// </summary>
	private void UpdateData()
	{
		WardrobeSkinButtons.m_CurrSkinID = this.m_Info.skinID;
		GarderobeUI.m_NowSelectingSkinID = this.m_Info.skinID;
		WardrobeUI.nowSelectingSkinID = this.m_Info.skinID;
		SkinInfo skinInfo = LocalResources.SkinTable.Get(this.m_Info.skinID);
		this.m_SkinName.text = skinInfo.Name;
		this.m_SkinNameBgStatus.State = skinInfo.Quality;
		this.m_SkinName.color = this.m_SkinNameColorList[skinInfo.Quality];
		if (this.m_SkinCharmText != null)
		{
			this.m_SkinCharmText.text = skinInfo.Charm.ToString();
		}
		// Resetting everything first lets each branch below only switch elements on; without it,
		// buttons left over from the previous skin would stay visible.
		this.m_ObtainGroup.SetActive(false);
		this.m_PieceGroup.SetActive(false);
		this.m_CostGroup.SetActive(false);
		this.m_BuyBtn.SetActive(false);
		this.m_UseBtn.SetActive(false);
		this.m_ComposeBtn.SetActive(false);
		this.m_ComposeRedPoint.SetActive(false);
		this.m_UsingIcon.SetActive(false);
		this.m_ObtainTextGroup.SetActive(false);
		this.m_OrangeSkinEff.SetActive(false);
		this.m_PurpleSkinEff.SetActive(false);
		// Quality 3 shows the orange effect and quality 2 the purple one; every other quality
		// shows neither.
		if (skinInfo.Quality == 3)
		{
			this.m_OrangeSkinEff.SetActive(true);
		}
		else if (skinInfo.Quality == 2)
		{
			this.m_PurpleSkinEff.SetActive(true);
		}
		this.ShowSkillInfo();
		// The dress red point appears only after new-obtain data exists and at least one of the
		// four new-item checks succeeds.
		if (LocalPlayerDatabase.GarderobeNewObtain != null)
		{
			bool flag = LocalPlayerDatabase.CheckNewOrnamentForSkin(this.m_Info.skinID) || LocalPlayerDatabase.CheckHasNewPendant() || LocalPlayerDatabase.CheckNewTailPipeForSkin(this.m_Info.skinID) || LocalPlayerDatabase.CheckNewWingsForSkin(this.m_Info.skinID);
			if (this.m_DressRedPoint != null)
			{
				this.m_DressRedPoint.SetActive(flag);
			}
		}
		else if (this.m_DressRedPoint != null)
		{
			this.m_DressRedPoint.SetActive(false);
		}
		// A skin in use shows the using icon in place of the use button; a skin that is owned but
		// not in use shows the use button.
		if (this.IsSkinUsing())
		{
			this.m_UsingIcon.SetActive(true);
		}
		else
		{
			this.m_UseBtn.SetActive(this.IsSkinOwned());
		}
		if (!this.IsSkinOwned())
		{
			// Each obtain flag is tested on its own, so a skin with both the Buy and Compose flags
			// shows both buttons together.
			if (GameMessages.SkinObtainType.TestFlag(this.m_Info.obtainType, GameMessages.SkinObtainType.Buy))
			{
				this.m_BuyBtn.gameObject.SetActive(true);
				this.m_CostGroup.SetActive(true);
				this.m_CostNum.SetCost(this.m_Info);
			}
			if (GameMessages.SkinObtainType.TestFlag(this.m_Info.obtainType, GameMessages.SkinObtainType.Compose))
			{
				this.m_ComposeBtn.gameObject.SetActive(true);
				this.m_PieceGroup.SetActive(true);
				this.m_PieceLable.SetActive(true);
				DropItem item = LocalPlayerDatabase.FindDropItemFromTypeId(this.m_Info.skinID, DropItemType.SkinPiece);
				if (item != null)
				{
					this.m_PieceIcon.sprite = SpriteSource.Inst.FindSprite(item.Icon);
				}
				// For example, holding 7 of 10 needed pieces shows both amounts in red with no red
				// point; holding 10 or more turns the label m_SatisfyColor and lights the compose
				// red point.
				GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(this.m_Info.skinID);
				if (skinPieceInfo != null)
				{
					this.m_PieceLable.GetComponent<Text>().text = string.Format(Localization.StoreItemNeedPiece, StringUtility.FormatAmount(skinPieceInfo.pieceNum), StringUtility.FormatAmount(this.m_Info.needPiece));
					this.m_PieceLable.GetComponent<Text>().color = ((skinPieceInfo.pieceNum >= this.m_Info.needPiece) ? this.m_SatisfyColor : Color.red);
					this.m_ComposeRedPoint.SetActive(skinPieceInfo.pieceNum >= this.m_Info.needPiece);
				}
				else
				{
					// With no piece record the label shows zero in red, and the compose red point
					// stays off from the reset above.
					this.m_PieceLable.GetComponent<Text>().text = string.Format(Localization.StoreItemNeedPiece, "0", StringUtility.FormatAmount(this.m_Info.needPiece));
					this.m_PieceLable.GetComponent<Text>().color = Color.red;
				}
			}
			// The Level and Grade flags both show the table's unlock-condition text instead of a
			// button.
			bool flag4 = GameMessages.SkinObtainType.TestFlag(this.m_Info.obtainType, GameMessages.SkinObtainType.Level);
			bool flag5 = GameMessages.SkinObtainType.TestFlag(this.m_Info.obtainType, GameMessages.SkinObtainType.Grade);
			if (flag4 || flag5)
			{
				this.m_ObtainText.text = skinInfo.UnlockCondition;
				this.m_ObtainTextGroup.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Created lazily and cached, so every read returns the same delegate instance, and a
	/// subscriber can later remove it.
	/// </summary>
	public Delegates.VoidCallback OnUseClickedCallback
	{
		get
		{
			if (this.m_OnUseClicked == null)
			{
				this.m_OnUseClicked = new Delegates.VoidCallback(this.OnUseClicked);
			}
			return this.m_OnUseClicked;
		}
	}

	/// <summary>
	/// Offline, the skin is switched locally and the sound plays at once; online, any new mark is
	/// cleared first, and the sound and OnUsingSkin event wait for the server callback.
	/// </summary>
	public void OnUseClicked()
	{
		if (OfflineManager.Inst.IsOffline)
		{
			LocalPlayerDatabase.ChangeLocalUsingSkin(this.m_Info.skinID);
			SoundManager.PlayOnce(this.m_UsingSound);
			if (WardrobeUI.OnUsingSkin != null)
			{
				WardrobeUI.OnUsingSkin();
			}
			return;
		}
		if (LocalPlayerDatabase.CheckNewSkin(this.m_Info.skinID))
		{
			LocalPlayerDatabase.ClearNewSkinAndDress(this.m_Info.skinID, 0, null, 0, 0);
		}
		LocalPlayerDatabase.ChangeSkin(this.m_Info.skinID, delegate
		{
			SoundManager.PlayOnce(this.m_UsingSound);
			if (WardrobeUI.OnUsingSkin != null)
			{
				WardrobeUI.OnUsingSkin();
			}
		});
	}

	public Delegates.VoidCallback OnBuyClickedCallback
	{
		get
		{
			if (this.m_OnBuyClicked == null)
			{
				this.m_OnBuyClicked = new Delegates.VoidCallback(this.OnBuyClicked);
			}
			return this.m_OnBuyClicked;
		}
	}

	/// <summary>
	/// Checks run in order: skin already owned permanently, not enough gold, not enough diamonds,
	/// then confirm. The shortfall prompts pass skinID, while the purchase confirm passes the store
	/// entry id.
	/// </summary>
	private void OnBuyClicked()
	{
		if (StoreData.HasForeverOfSkin(this.m_Info.skinID))
		{
			UILobby.Current.ShowTips(Localization.HasForeverSkin);
		}
		else if (LocalPlayerDatabase.PlayerInfo.gold < this.m_Info.costCoin)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.GoldNotenough, this.m_Info.skinID, null, null, null);
		}
		else if (LocalPlayerDatabase.PlayerInfo.diamonds < this.m_Info.costDiamond)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.DiamondNotenough, this.m_Info.skinID, null, null, null);
		}
		else
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.Buy, this.m_Info.id, delegate
			{
				GainNewRoleUI.ShowGainNewRole(this.m_GainNewRoleUI, this.m_Info.skinID, delegate
				{
					LocalPlayerDatabase.ShowDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
				}, 1);
				LocalPlayerDatabase.CheckDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
			}, null, null);
		}
	}

	/// <summary>
	/// Returns 3 when the skin's own pieces cover needPiece, and 2 when own pieces plus universal
	/// pieces capped at canUseAll cover it. Otherwise it returns 1 if the skin's residence has
	/// IsCanShow equal to StoreData.IsCanShowTrue, else 0. Example: need 10, own 6, universal 8,
	/// cap 5 gives 6+5=11, so 2; with universal 3 the total is 9, so 1 or 0.
	/// </summary>
	public int GetComposeStatus(int skinID = 0)
	{
		if (this.m_Info == null && skinID == 0)
		{
			return 0;
		}
		GameMessages.SkinStoreItemInfo skinStoreItemInfo = null;
		// On the pendant or ornament tab the garderobe's selected skin takes priority; if it
		// appears more than once in its residence list, the last match wins.
		if (GarderobeUI.m_NowSelectingSkinID > 0 && (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant || GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament))
		{
			int residenceID = LocalResources.SkinTable.Find(GarderobeUI.m_NowSelectingSkinID).ResidenceID;
			List<GameMessages.SkinStoreItemInfo> list = GarderobeUI.Instance.m_WardrobeUI.m_WardrobeResidence.m_ResidenceSkinInfo[residenceID];
			for (int i = 0; i < list.Count; i++)
			{
				if (GarderobeUI.m_NowSelectingSkinID == list[i].skinID)
				{
					skinStoreItemInfo = list[i];
				}
			}
		}
		// Falls back to the panel's own entry when no garderobe selection matched.
		skinStoreItemInfo = ((skinStoreItemInfo != null) ? skinStoreItemInfo : this.m_Info);
		GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(skinStoreItemInfo.skinID);
		if (skinPieceInfo == null)
		{
			if (this.m_LastMyPiece == null)
			{
				this.m_LastMyPiece = new GameMessages.SkinPieceInfo();
			}
			skinPieceInfo = this.m_LastMyPiece;
			skinPieceInfo.skinID = skinStoreItemInfo.skinID;
			skinPieceInfo.pieceNum = 0;
		}
		GameMessages.SkinPieceInfo skinPieceInfo2 = LocalPlayerDatabase.FindSkinPieceInfo(StoreData.UniversalPieceId);
		int num;
		// Universal pieces count toward the need only up to canUseAll, even when the player holds
		// more.
		if (skinPieceInfo2 != null && skinPieceInfo2.pieceNum >= skinStoreItemInfo.canUseAll)
		{
			num = skinStoreItemInfo.canUseAll;
		}
		else
		{
			num = ((skinPieceInfo2 == null) ? 0 : skinPieceInfo2.pieceNum);
		}
		// Any status above 0 requires the universal piece record to exist.
		if (skinPieceInfo2 != null)
		{
			if (skinStoreItemInfo.needPiece <= skinPieceInfo.pieceNum)
			{
				return 3;
			}
			if (skinStoreItemInfo.needPiece <= skinPieceInfo.pieceNum + num)
			{
				return 2;
			}
			SkinInfo skinInfo = LocalResources.SkinTable.Find(skinStoreItemInfo.skinID);
			ResidenceInfo residenceInfo = LocalResources.ResidenceTable.Find(skinInfo.ResidenceID);
			if (residenceInfo.IsCanShow == StoreData.IsCanShowTrue)
			{
				return 1;
			}
			return 0;
		}
		return 0;
	}

	public Delegates.VoidCallback OnComposeClickedCallback
	{
		get
		{
			if (this.m_OnComposeClicked == null)
			{
				this.m_OnComposeClicked = new Delegates.VoidCallback(this.OnComposeClicked);
			}
			return this.m_OnComposeClicked;
		}
	}

	/// <summary>
	/// Chooses the store entry the same way GetComposeStatus does. Too few pieces even with
	/// universal ones opens an obtain channel; enough of the skin's own pieces composes without a
	/// confirm; otherwise a Compose confirm dialog is shown first.
	/// </summary>
	public void OnComposeClicked()
	{
		GameMessages.SkinStoreItemInfo storeInfo = null;
		if (GarderobeUI.m_NowSelectingSkinID > 0 && (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant || GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament))
		{
			int residenceID = LocalResources.SkinTable.Find(GarderobeUI.m_NowSelectingSkinID).ResidenceID;
			List<GameMessages.SkinStoreItemInfo> list = GarderobeUI.Instance.m_WardrobeUI.m_WardrobeResidence.m_ResidenceSkinInfo[residenceID];
			for (int i = 0; i < list.Count; i++)
			{
				if (GarderobeUI.m_NowSelectingSkinID == list[i].skinID)
				{
					storeInfo = list[i];
				}
			}
		}
		storeInfo = ((storeInfo != null) ? storeInfo : this.m_Info);
		if (StoreData.HasForeverOfSkin(storeInfo.skinID))
		{
			UILobby.Current.ShowTips(Localization.HasForeverSkin);
		}
		else
		{
			GameMessages.SkinPieceInfo skinPieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(storeInfo.skinID);
			if (skinPieceInfo == null)
			{
				// Uses a fresh zero record here rather than the shared m_LastMyPiece.
				skinPieceInfo = new GameMessages.SkinPieceInfo();
				skinPieceInfo.skinID = storeInfo.skinID;
				skinPieceInfo.pieceNum = 0;
			}
			GameMessages.SkinPieceInfo skinPieceInfo2 = LocalPlayerDatabase.FindSkinPieceInfo(StoreData.UniversalPieceId);
			int num;
			if (skinPieceInfo2 != null && skinPieceInfo2.pieceNum >= storeInfo.canUseAll)
			{
				num = storeInfo.canUseAll;
			}
			else
			{
				num = ((skinPieceInfo2 == null) ? 0 : skinPieceInfo2.pieceNum);
			}
			if (skinPieceInfo2 != null)
			{
				if (storeInfo.needPiece > skinPieceInfo.pieceNum + num)
				{
					SkinInfo skinInfo = LocalResources.SkinTable.Find(storeInfo.skinID);
					// Channel 4 is shown only when firstChargeStatus is neither 5 nor 2 and the
					// skin's SpecialObtainChannel is 4; every other case shows channel 3.
					if (LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 5 && LocalPlayerDatabase.PlayerInfo.firstChargeStatus != 2 && skinInfo.SpecialObtainChannel == 4)
					{
						ObtainChannelCtrl.Inst.ShowObtainChannel(4);
					}
					else
					{
						ObtainChannelCtrl.Inst.ShowObtainChannel(3);
					}
				}
				else if (skinPieceInfo.pieceNum >= storeInfo.needPiece)
				{
					// Buys with the piece store type, and its callback shows the gain popup, then
					// refreshes the adornment preview when the ornament or pendant tab is open.
					LocalPlayerDatabase.BuySkin(storeInfo.id, StoreData.BuyStoreTypeOfPiece, delegate
					{
						GainNewRoleUI.ShowGainNewRole(this.m_GainNewRoleUI, storeInfo.skinID, delegate
						{
							this.TryPopupFromGainNewRole();
							if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament || GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
							{
								GarderobeUI.Instance.m_AdornmentStoreUI.RefreshPreview();
							}
						}, 1);
						LocalPlayerDatabase.CheckDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
					});
				}
				else
				{
					ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.Compose, storeInfo.id, delegate
					{
						GainNewRoleUI.ShowGainNewRole(this.m_GainNewRoleUI, storeInfo.skinID, delegate
						{
							this.TryPopupFromGainNewRole();
							if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament || GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
							{
								GarderobeUI.Instance.m_AdornmentStoreUI.RefreshPreview();
							}
						}, 1);
						LocalPlayerDatabase.CheckDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
					}, null, null);
				}
			}
			else
			{
				// Without a universal piece record nothing is attempted; the method only logs the
				// error.
				Debugger.LogError("Error  StoreSkinItem::universalPiece is null", null);
			}
		}
	}

	/// <summary>
	/// Tries coin payment first when a coin cost exists and gold suffices, then diamonds; if
	/// neither applies, nothing happens.
	/// </summary>
	public void OnBuyBtnClick()
	{
		if (this.m_Info.costCoin > 0 && ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, this.m_Info.costCoin))
		{
			LocalPlayerDatabase.BuyCoinOrDiamondSkin(this.m_Info.id, StoreData.BuyStoreTypeOfGold, new Delegates.VoidCallback(this.OnBuySuccess));
		}
		else if (this.m_Info.costDiamond > 0 && ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, this.m_Info.costDiamond))
		{
			LocalPlayerDatabase.BuyCoinOrDiamondSkin(this.m_Info.id, StoreData.BuyStoreTypeOfDiamond, new Delegates.VoidCallback(this.OnBuySuccess));
		}
	}

	/// <summary>
	/// The gift check runs as soon as the popup is requested, while the level-up step and preview
	/// refresh wait for the popup's close callback.
	/// </summary>
	private void OnBuySuccess()
	{
		GainNewRoleUI.ShowGainNewRole(this.m_GainNewRoleUI, this.m_Info.skinID, delegate
		{
			this.TryPopupFromGainNewRole();
			if (GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Ornament || GarderobeUI.Instance.m_NowSelecting == GarderobeTabIndex.Pendant)
			{
				GarderobeUI.Instance.m_AdornmentStoreUI.RefreshPreview();
			}
		}, 1);
		LocalPlayerDatabase.CheckDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
	}

	/// <summary>
	/// The directional gift is shown from the animation's callback, so it follows the level-up
	/// animation rather than overlapping it.
	/// </summary>
	private void TryPopupFromGainNewRole()
	{
		DressLevelManager.Inst.TryShowLevelUpAnimation(delegate
		{
			LocalPlayerDatabase.ShowDirectionalGift(GameMessages.DirectionalGiftEnum.Evolution, null, null);
		});
	}

	/// <summary>
	/// For award types 1, 2 and 3 it counts the received award ids and sums AwardNum per type, then
	/// builds one line for each type with a positive sum. Example: sums of 5, 0 and 2 give the
	/// type-one line, a newline, then the type-three line.
	/// </summary>
	private void ShowSkillInfo()
	{
		if (this.m_Info == null)
		{
			return;
		}
		// Hidden first, so the tip stays hidden when there are no received ids or none of them is
		// of type 1 to 3.
		this.m_ResidenceEnhance.gameObject.SetActive(false);
		if (LocalPlayerDatabase.ResidenceAwardStatus != null && LocalPlayerDatabase.ResidenceAwardStatus.receiveID.Length > 0)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			foreach (int id in LocalPlayerDatabase.ResidenceAwardStatus.receiveID)
			{
				ResidenceAwardInfo residenceAwardInfo = LocalResources.ResidenceAwardTable.Find(id);
				if (residenceAwardInfo.Award == 1)
				{
					num++;
					num2 += residenceAwardInfo.AwardNum;
				}
				else if (residenceAwardInfo.Award == 2)
				{
					num++;
					num3 += residenceAwardInfo.AwardNum;
				}
				else if (residenceAwardInfo.Award == 3)
				{
					num++;
					num4 += residenceAwardInfo.AwardNum;
				}
			}
			if (num != 0)
			{
				this.m_ResidenceEnhance.gameObject.SetActive(true);
				string text = string.Empty;
				text += ((num2 <= 0) ? string.Empty : (string.Format(Localization.ResidenceEnhanceOne, num2.ToString()) + ((num3 <= 0) ? string.Empty : "\n")));
				text += ((num3 <= 0) ? ((num4 <= 0) ? string.Empty : "\n") : (string.Format(Localization.ResidenceEnhanceTwo, num3.ToString()) + ((num4 <= 0) ? string.Empty : "\n")));
				text += ((num4 <= 0) ? string.Empty : string.Format(Localization.ResidenceEnhanceThree, num4.ToString()));
				this.m_ResidenceEnhance.GetComponent<UITipsDialogController>().SetTips(text, null);
			}
		}
	}

	private bool IsSkinOwned()
	{
		return LocalPlayerDatabase.IsSkinOwned(this.m_Info.skinID);
	}

	/// <summary>
	/// A skin counts as in use only when it matches the player's current skin id; ownership is
	/// checked separately.
	/// </summary>
	private bool IsSkinUsing()
	{
		return LocalPlayerDatabase.PlayerInfo.currentSkin.skinID == this.m_Info.skinID;
	}
}
