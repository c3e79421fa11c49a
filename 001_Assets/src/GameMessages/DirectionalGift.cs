/*
 * Gift offer data whose two properties turn its stored timestamps into time remaining until expiry
 * and refresh.
 */
using System;

namespace GameMessages
{
	[Serializable]
	public class DirectionalGift
	{
		public int type;
		public int refreshTimeStamp;
		public int giftId;
		public int goodsId;
		public int price;
		public int oldPrice;
		public uint rebate;
		public int[] items;
		public int[] counts;
		public int expiredTimeStamp;

		public bool isShowed;

		/// <summary>
		/// A negative stamp returns -1; otherwise the result is clamped at 0. For stamp 1000 at Now
		/// 900 it gives 100; at Now 1200 it gives 0.
		/// </summary>
		public int expiredTimeLeft
		{
			get
			{
				return expiredTimeStamp < 0 ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now);
			}
		}

		/// <summary>
		/// Follows the same rule as expiredTimeLeft, applied to refreshTimeStamp.
		/// </summary>
		public int refreshTimeLeft
		{
			get
			{
				return refreshTimeStamp < 0 ? -1 : Math.Max(0, refreshTimeStamp - UtcTimeStamp.Now);
			}
		}
	}
}
