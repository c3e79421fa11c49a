/*
 * DoPay gets an order from the server, hands its fields to the channel's Payment, and validates
 * the receipt on a paid answer. With OfficialAdapter it uses the Android check; otherwise it uses
 * the server's generic validation with the order's ID and signature. RestorePay asks the channel
 * for an unfinished payment and sends any it finds to the Android check, with no failure callback.
 * A failure at any stage goes to onFailure.
 */
using System;
using GameMessages;

// Purchases: the order from the game server, payment through the channel adapter, the receipt back to the server.
// Only a purchase the channel answered paid and the server validated reaches onPaid.
public static class PaymentUtility
{
	public static void DoPay(int goodsID, string desc, Delegates.VoidCallback onFailure, Action<int> onPaid, string param = "")
	{
		BaseAdapter adapter = AndroidSDKAdapter.Instance.Adapter;
		HttpRequestGetCpOrderID request = new HttpRequestGetCpOrderID();
		request.goodsID = goodsID;
		request.openID = adapter.OpenID;
		request.openKey = adapter.OpenKey;
		request.pf = adapter.Pf;
		request.pfKey = adapter.PfKey;
		request.payType = adapter.PayType;
		request.dataeyeUID = adapter.DataeyeID;
		request.param = param;
		GameHttpManager.Inst.Send(request, delegate(HttpResponseGetCpOrderID order)
		{
			PaymentParams paymentParams = new PaymentParams(order.cpOrderID, order.channelProductID, order.price, order.count,
				LocalPlayerDatabase.LoginInfo.roleID.ToString(), LocalPlayerDatabase.PlayerInfo.publicInfo.name,
				LocalPlayerDatabase.PlayerInfo.diamonds.ToString(), GameRuntimeMP.AreaID.ToString(), desc, null,
				order.transNo, order.signature, order.payCallbackURL, order.channelProductID, order.cpOrderInfo);
			// An unpaid answer ends in onFailure without any validation request.
			AndroidSDKAdapter.Instance.Payment(paymentParams, delegate(bool paid, string result)
			{
				if (!paid)
				{
					Fail(onFailure);
					return;
				}
				ValidateReceipt(order, result, onPaid, onFailure);
			});
		}, null, onFailure);
	}

	public static void RestorePay(ModuleType module, Action<int> onPaid)
	{
		AndroidSDKAdapter.Instance.CheckPayment(delegate(bool paid, string result)
		{
			if (paid)
			{
				ValidateAndroidReceipt(result, onPaid, null);
			}
		});
	}

	private static void ValidateReceipt(HttpResponseGetCpOrderID order, string result, Action<int> onPaid, Delegates.VoidCallback onFailure)
	{
		if (AndroidSDKAdapter.Instance.Adapter is OfficialAdapter)
		{
			ValidateAndroidReceipt(result, onPaid, onFailure);
			return;
		}
		HttpRequestValidateReceipt request = new HttpRequestValidateReceipt();
		request.channelProductID = order.channelProductID;
		request.receipt = order.cpOrderID;
		request.dataeyeUID = AndroidSDKAdapter.Instance.Adapter.DataeyeID;
		request.sign = order.signature;
		GameHttpManager.Inst.Send(request, delegate(HttpResponseValidateReceipt response)
		{
			// An empty receipt from the server counts as a failure. Otherwise onPaid gets the
			// goods ID the server returned, not the one requested.
			if (response.isEmptyReceipt)
			{
				Fail(onFailure);
			}
			else if (onPaid != null)
			{
				onPaid(response.goodsID);
			}
		}, null, onFailure);
	}

	// The official channel answers "state&goodsID&purchaseData&dataSignature".
	private static void ValidateAndroidReceipt(string result, Action<int> onPaid, Delegates.VoidCallback onFailure)
	{
		string[] parts = result.Split('&');
		int goodsID;
		// Example: "1&42&data&sig" splits into four parts and gives goodsID 42. Fewer than four
		// parts, or a non-numeric second part, fails before any request. parts[0] is not checked.
		if (parts.Length < 4 || !int.TryParse(parts[1], out goodsID))
		{
			Fail(onFailure);
			return;
		}
		HttpRequestValidateReceiptAndroid request = new HttpRequestValidateReceiptAndroid();
		request.purchaseData = parts[2];
		request.dataSignature = parts[3];
		GameHttpManager.Inst.Send(request, delegate(HttpResponseValidateReceiptAndroid response)
		{
			// The purchase is consumed with the server's token before onPaid runs.
			AndroidSDKAdapter.Instance.ConsumePurchase(response.token);
			if (onPaid != null)
			{
				// Here onPaid gets the goods ID parsed from the channel's result.
				onPaid(goodsID);
			}
		}, null, onFailure);
	}

	private static void Fail(Delegates.VoidCallback onFailure)
	{
		if (onFailure != null)
		{
			onFailure();
		}
	}
}
