// Stand-in for the game server's payment orders (HttpRequestGetCpOrderID, where the data folder gives no answer):
// each request gets a new order id and the store product the goods table (Resources/Tables/GoodsTable.csv) gives
// the asked goods. The payment itself is the device's: unanswered, it ends unpaid.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	static class PaymentOrders
	{
		static int s_Orders;

		public static string Answer(string request, string goodsID, Type response)
		{
			if (request != "HttpRequestGetCpOrderID") return null;
			object answer = GameTypes.New(response, 0);
			string order = "order-" + Interlocked.Increment(ref s_Orders);
			GameTypes.Set(answer, "cpOrderID", order);
			GameTypes.Set(answer, "cpOrderInfo", order);
			GameTypes.Set(answer, "goodsID", goodsID);
			GameTypes.Set(answer, "channelProductID", Product(goodsID));
			return GameTypes.ToJson(answer);
		}

		static string Product(string goodsID)
		{
			string[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", "GoodsTable.csv"));
			int key = Array.IndexOf(rows[0].Split(','), "GpStoreKey");
			foreach (string row in rows)
			{
				string[] cells = row.Split(',');
				if (cells[0] == goodsID) return cells[key];
			}
			return null;
		}
	}
}
