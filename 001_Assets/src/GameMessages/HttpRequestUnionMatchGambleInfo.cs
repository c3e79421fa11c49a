/*
 * Sends an array of union ids under id 30608; the response returns three arrays: amount, float
 * odds and preRanks.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30608)]
	public class HttpRequestUnionMatchGambleInfo : HttpRequestCommon<HttpResponseUnionMatchGambleInfo>
	{
		public int[] unionID;
	}

	public class HttpResponseUnionMatchGambleInfo : HttpResponseBase
	{
		public int[] amount;
		public float[] odds;
		public int[] preRanks;
	}
}
