/*
 * Messages for the jackpot feature: reading its time window and counters, claiming a benefit,
 * starting a game at a chosen level, claiming the newbie starting benefit, and giving sugar beans
 * to another player. The start-game reply carries a host address, port, time and room auth key,
 * along with ticket and sugar-bean balances and newbie counters.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotInfo)]
	public class HttpRequestJackpotInfo : HttpRequestCommon<HttpResponseJackpotInfo>
	{
		public HttpRequestJackpotInfo()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotInfo : HttpResponseBase
	{
		public int beginTime;
		public int endTime;
		/// <summary>
		/// Benefit counters come as a total, a used count and a limit; the benefit reply sends back
		/// its own benefitUsedCnt.
		/// </summary>
		public int benefitTotalCnt;
		public int benefitUsedCnt;
		public int benefitLimit;
		public int giveTotalCnt;
		public int giveCnt;
		public int newbieFirstRound;
		public int newbieSecondRound;
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotBenefit)]
	public class HttpRequestJackpotBenefit : HttpRequestCommon<HttpResponseJackpotBenefit>
	{
		public HttpRequestJackpotBenefit()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotBenefit : HttpResponseBase
	{
		public int benefit;
		public int benefitExtra;
		public int benefitUsedCnt;
	}
	
	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotStartGame)]
	public class HttpRequestJackpotStartGame : HttpRequestCommon<HttpResponseJackpotStartGame>
	{
		public int jackpotLevel;

		public HttpRequestJackpotStartGame()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotStartGame : HttpResponseBase
	{
		public int jackpotLevel;
		public string ip;
		public int port;
		public int time;
		public string roomAuthKey;
		public int jackpotTicket;
		/// <summary>
		/// The sugar-bean balance is a double, unlike the int counters around it.
		/// </summary>
		public double sugarBean;

		public bool existGame;
		public int failTimes;
		public int newbieCount;
    }
	//奖池新手初始
	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotInitialBenefit)]
	public class HttpRequestJackpotInitialBenefit : HttpRequestCommon<HttpResponseJackpotInitialBenefit>
    {
		public HttpRequestJackpotInitialBenefit()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotInitialBenefit : HttpResponseBase
	{
		public int benefit;
	}

	//送糖果
	[Serializable]
	[MessageID((ushort)GameMessageID.JackpotGiveSugarBean)]
	public class HttpRequestJackpotGiveSugarBean : HttpRequestCommon<HttpResponseJackpotGiveSugarBean>
	{
		/// <summary>
		/// Role ID of the recipient, a uint like the other role IDs in these messages.
		/// </summary>
		public uint to;

		public HttpRequestJackpotGiveSugarBean()
		{
		}
	}

	[Serializable]
	public class HttpResponseJackpotGiveSugarBean : HttpResponseBase
	{
		public int giveCnt;
		public int ret;
	}
}
