/*
 * Confirmation popup for random-store goods, also used as a preview with buying disabled. SetInfo
 * or OnPreviewOnly stores a record, hides the optional widgets and sets which buy button shows.
 * UpdateContent then fills the description and icon and changes the layout by item type: skin
 * piece progress with a combine button, a hang widget preview, or a decoration preview with a
 * duplicate tip. OnClickBuy checks offline status and currency before calling BuyRandomGoods, and
 * the ad button calls OnClickBuy only from the ad callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomGoodsConfirmUI : MonoBehaviour
{
	public Button m_BuyBtn;
	public Button m_CombineBtn;
	public Button m_AdBtn;
	public Text m_Price;
	public UIStateImage m_PriceType;
	public UIStateItem m_StateItem;

	public Text m_RepeatDecorationTip;

	public UIPage m_WardrobeUI;
	public GameObject m_Item;
	private Text m_ItemDescText;
	private UIStateItem m_SkinStatus;
	private Image m_ProgressValue;
	private Text m_ProgressText;

	public GameObject m_BestHangWidget;
	private Text m_BestDescText;

	public RandomStorePreviewUI m_PreviewUI;

	private GameMessages.RandomGoodsInfo m_RandomGoodsInfo;

	private bool m_AdShowed = false;

	/// <summary>
	/// The child lookups run once here. SetInfo and UpdateContent use these references, so Awake
	/// must run before either is called.
	/// </summary>
	private void Awake()
	{
		m_ItemDescText = m_Item.transform.Find("Container/Desc/Label").GetComponent<Text>();
		m_SkinStatus = m_StateItem.transform.Find("SkinPiece").GetComponent<UIStateItem>();
		m_ProgressText = m_SkinStatus.transform.Find("Progress/Label").GetComponent<Text>();
		m_ProgressValue = m_SkinStatus.transform.Find("Progress/ValueImg").GetComponent<Image>();
		m_BestDescText = m_BestHangWidget.transform.Find("Container/Desc/Label").GetComponent<Text>();
		m_BuyBtn.onClick.AddListener(OnClickBuy);
		m_AdBtn.onClick.AddListener(OnClickAd);
		m_CombineBtn.onClick.AddListener(OnClickCombine);
		// Hidden at start; UpdateContent shows it only when the collected pieces reach the
		// required count.
		m_CombineBtn.gameObject.SetActive(false);
	}

	public void SetInfo(GameMessages.RandomGoodsInfo info)
	{
		m_RandomGoodsInfo = info;
		m_Price.text = StringUtility.FormatAmount(info.realPrice);
		m_PriceType.State = info.priceType - 1;
		m_CombineBtn.gameObject.SetActive(false);
		m_BestHangWidget.SetActive(false);
		m_PreviewUI.gameObject.SetActive(false);
		m_RepeatDecorationTip.gameObject.SetActive(false);
		m_BuyBtn.gameObject.SetActive(!info.IsAdGoods);
		m_AdBtn.gameObject.SetActive(info.IsAdGoods);

		// Cleared on every setup; only the ad callback sets it to true.
		m_AdShowed = false;

		UpdateContent();
	}

	/// <summary>
	/// Builds a temporary record marked as a sold hang widget. OnClickBuy ignores it and both buy
	/// buttons stay hidden, while the preview still renders.
	/// </summary>
	public void OnPreviewOnly(int itemID)
	{
		GameMessages.RandomGoodsInfo info = new GameMessages.RandomGoodsInfo();
		info.id = itemID;
		info.pos = 0;
		info.type = (int)DropItemType.HangWidget;
		info.count = 1;
		info.sold = true;// 均设置为售出状态
		m_RandomGoodsInfo = info;

		m_CombineBtn.gameObject.SetActive(false);
		m_BestHangWidget.SetActive(false);
		m_PreviewUI.gameObject.SetActive(false);
		m_RepeatDecorationTip.gameObject.SetActive(false);
		m_BuyBtn.gameObject.SetActive(false);
		m_AdBtn.gameObject.SetActive(false);

		m_AdShowed = false;

		UpdateContent();
	}

	public void TryReportAdReject()
	{
	}

	private void UpdateContent()
	{
		SetItemInfo();
		var dropItemData = LocalResources.DropItemTable.Get(m_RandomGoodsInfo.id);

		if (m_RandomGoodsInfo.type == (int)DropItemType.SkinPiece) // 皮肤碎片
		{
			m_StateItem.State = 0;

			var skinInfo = LocalPlayerDatabase.FindSkinsOwnedItemInfo(dropItemData.TypeId);
			RandomShopInfo shopInfo = LocalResources.GetRandomShopInfo(dropItemData.Id);
			if (skinInfo == null) // 未拥有皮肤
			{
				var pieceInfo = LocalPlayerDatabase.FindSkinPieceInfo(dropItemData.TypeId);
				// With no piece record the count is 0; with no shop info the total falls back to
				// 999999, so progress stays near empty and combine stays hidden.
				float curNum = pieceInfo != null ? pieceInfo.pieceNum : 0;
				float totalNum = shopInfo != null ? shopInfo.NeedPiece : 999999;
				m_SkinStatus.State = 0;
				m_ProgressText.text = curNum + " / " + totalNum;
				// For example, 30 of 50 pieces fills 0.6; 50 of 50 fills 1 and also shows the
				// combine button.
				m_ProgressValue.fillAmount = curNum / totalNum;
				m_CombineBtn.gameObject.SetActive(curNum >= totalNum);
			}
			else
			{
				m_SkinStatus.State = 1;
			}
		}
		else if (m_RandomGoodsInfo.type == (int)DropItemType.HangWidget) // 挂件
		{
			m_StateItem.State = 1;
			var hangWidgetInfo = LocalResources.HangWidgetTable.Find(dropItemData.TypeId);
			m_PreviewUI.PreviewHangWidget(hangWidgetInfo.Id);
		}
		else if (m_RandomGoodsInfo.type == (int)DropItemType.Decoration) //装饰品
		{
			m_StateItem.State = 2;
			m_PreviewUI.PreviewOrnament(dropItemData.TypeId);
			// An owned decoration shows a tip with its sell value formatted into
			// DecorationRepeatTip.
			if (LocalPlayerDatabase.IsOrnamentOwned(dropItemData.TypeId))
			{
				var decorationInfo = LocalResources.DecorationTable.Find(dropItemData.TypeId);
				m_RepeatDecorationTip.text = string.Format(Localization.DecorationRepeatTip, StringUtility.FormatAmount(decorationInfo.Sell));
				m_RepeatDecorationTip.gameObject.SetActive(true);
			}
		}
		else
		{
			// Other types get state 3 and show only the description and icon from SetItemInfo.
			m_StateItem.State = 3;
			return;
		}
	}

	private void SetHangWidget(DropItem item, SkillInfo skill)
	{
		m_BestHangWidget.GetComponent<DropItemUI>().SetInfo(item.Id);
		m_BestDescText.text = skill.DescInBattle;
	}

	private void SetItemInfo()
	{
		var dropItemData = LocalResources.DropItemTable.Get(m_RandomGoodsInfo.id);
		// 信息
		var shopInfo = LocalResources.GetRandomShopInfo(dropItemData.Id);
		// Missing shop info only logs a warning, so the description keeps whatever text it had
		// before.
		if (shopInfo != null)
		{
			m_ItemDescText.text = shopInfo.Desc;
		}
		else
		{
			Debugger.LogWarning("shopInfo == null");
		}

		// 物品
		m_Item.GetComponent<DropItemUI>().SetInfo(dropItemData.Id, m_RandomGoodsInfo.count);
	}

	private void OnClickAd()
	{
		if (OfflineManager.Inst.IsOffline)
		{
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
			return;
		}

		AdSDKManager.Inst.ShowAd(GameMessages.AdScene.STORE, () =>
		{
			// The event report and the purchase both happen only after the ad SDK calls back.
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 7.ToString(), Application.identifier);
			m_AdShowed = true;
			OnClickBuy();
		});
	}

	private void OnClickBuy()
	{
		// Sold records, including preview-only ones, never reach the purchase call.
		if (!m_RandomGoodsInfo.sold)// 如果还没买才能买
		{
			if (OfflineManager.Inst.IsOffline)
			{
				ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
				return;
			}
			if (CheckEnought())
			{
				LocalPlayerDatabase.BuyRandomGoods(m_RandomGoodsInfo.pos, m_RandomGoodsInfo.id);
			}
		}
	}

	private void OnClickCombine()
	{
		// Closes this popup first, then moves the lobby to the wardrobe page.
		GetComponent<UIPopup>().GoBack();
		UILobby.Current.GoToPage(m_WardrobeUI);
	}
	/// <summary>
	/// Gold and diamond prices pass only when ConfirmCtrl reports enough of that currency, AD
	/// prices always pass, and any other priceType fails.
	/// </summary>
	private bool CheckEnought()
	{
		if (m_RandomGoodsInfo.priceType == (int)PriceType.GOLD)
		{
			if (ConfirmCtrl.Inst.IsGoldEnough(LocalPlayerDatabase.PlayerInfo.gold, m_RandomGoodsInfo.realPrice))
			{
				return true;
			}
		}
		else if (m_RandomGoodsInfo.priceType == (int)PriceType.DIAMOND)
		{
			if (ConfirmCtrl.Inst.IsDiamondEnough(LocalPlayerDatabase.PlayerInfo.diamonds, m_RandomGoodsInfo.realPrice))
			{
				return true;
			}
		}
		else if (m_RandomGoodsInfo.priceType == (int)PriceType.AD)
		{
			return true;
		}
		return false;
	}
}
