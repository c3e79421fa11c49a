/*
 * Shows one random-store slot and turns a tap into a purchase. SetInfo stores the goods record,
 * picks a category state from the item type and fills either plain or discounted prices. It then
 * applies state overrides and fades the slot in. OnClickBuy reads the stored record: unsold ad
 * goods play an ad and buy when it completes, other unsold goods open the confirm popup, and sold
 * goods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RandomGoodsItem : MonoBehaviour
{
	public Text m_PriceText;
	public UIStateImage m_PriceType;
	public UIPopup m_ConfirmRandomGoodsUI;
	public UIStateItem m_State;
	public GameObject m_DiscountMask;
	public Text m_OldPriceText;
	public Text m_DiscountPriceText;
	public UIStateImage m_DiscountPriceType;
	public UIStateImage m_OldPriceType;

	private GameMessages.RandomGoodsInfo m_RandomGoodsInfo;

	private void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClickBuy);
	}

	public void SetInfo(GameMessages.RandomGoodsInfo info)
	{
		m_RandomGoodsInfo = info;
		ProcessItemType((DropItemType)info.type);
		m_PriceText.text = StringUtility.FormatAmount(info.realPrice);
		m_PriceType.State = info.priceType - 1;

		// Prices are compared with a tolerance, so any gap of 0.0001 or more counts as a discount.
		var isDiscount = !(Mathf.Abs(info.realPrice - info.price) < 0.0001);
		m_DiscountMask.SetActive(isDiscount);
		if (isDiscount)
		{
			var discountText = m_DiscountMask.GetComponentInChildren<Text>();
			// The percentage rounds up. Price 120 with realPrice 90 gives 25, shown as "25%";
			// price 3 with realPrice 2 gives 33.3, shown as "34%".
			discountText.text = System.Math.Ceiling(((float)info.price - (float)info.realPrice) / info.price * 100f).ToString() + "%";

			m_OldPriceText.text = StringUtility.FormatAmount(info.price);
			m_DiscountPriceText.text = StringUtility.FormatAmount(info.realPrice);
			m_DiscountPriceType.State = info.priceType - 1;
			m_OldPriceType.State = info.priceType - 1;
		}

		GetComponent<DropItemUI>().SetInfo(info.id, info.count);//物品

		UIStateItem state = gameObject.GetComponent<UIStateItem>();
		if (state != null)//物品类型
		{
			// Unsold ad goods take state 1, discounted goods 2 and plain goods 0; SetSoldStatus
			// later may replace this with 3.
			state.State = info.IsAdGoods && !info.sold ? 1 : (isDiscount ? 2 : 0);
		}

		if (info.IsAdGoods)
		{
			// Replaces the category state that ProcessItemType set at the start of SetInfo.
			m_State.State = 5;
		}

		SetSoldStatus(info.sold);
		ShowEffect();
	}


	private void ShowEffect()
	{
		var m_cg = GetComponent<CanvasGroup>();
		m_cg.alpha = 0;
		m_cg.DOFade(1, 1f);
	}

	private void ProcessItemType(DropItemType type)
	{
		switch (type)
		{
		case DropItemType.HangWidget:
			m_State.State = 2;
			break;
		case DropItemType.Decoration:
			m_State.State = 3;
			break;
		default:
			m_State.State = 4;
			break;
		}
	}

	public void SetSoldStatus(bool arg)
	{
		if (arg)
		{
			var item = gameObject.GetComponent<UIStateItem>();
			if (item != null)
			{
				item.State = 3;
			}
		}
	}

	private void OnClickBuy()
	{
		// 看完广告出来的商品 
		if (m_RandomGoodsInfo.IsAdGoods && !m_RandomGoodsInfo.sold)
		{
			if (OfflineManager.Inst.IsOffline)
			{
				ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin);
				return;
			}
			LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 7.ToString(), Application.identifier);

			// The purchase request is sent only from the ad callback, so nothing is bought unless
			// the ad SDK invokes it.
			AdSDKManager.Inst.ShowAd(GameMessages.AdScene.STORE, () =>
			{
				LocalPlayerDatabase.BuyRandomGoods(m_RandomGoodsInfo.pos, m_RandomGoodsInfo.id);
			});
		}
		else if (!m_RandomGoodsInfo.sold)// 普通商品
		{
			UILobby.Current.Popup(m_ConfirmRandomGoodsUI);
			// Reads the popup back through CurrentPopup, so it relies on the Popup call just above
			// making it current.
			var ui = UILobby.Current.CurrentPopup().GetComponent<RandomGoodsConfirmUI>();
			ui.SetInfo(m_RandomGoodsInfo);
			UILobby.Current.CurrentPopup().OnCloseOnce = ui.TryReportAdReject;
		}
	}
}
