/*
 * Real-name messages: registering a name and ID number with a reply of base fields only, and an
 * init request whose reply class, HttpRequestRealNameAward, derives from HttpResponseBase and
 * carries an ItemInfo awards array.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.RealNameRegister)]
	public class HttpRequestRealNameRegister : HttpRequestCommon<HttpResponseBase>
	{
		public string playerRealName;
		public string playerRealID;

		public HttpRequestRealNameRegister()
		{
		}
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.RealNameInit)]
	public class HttpRequestRealNameInit : HttpRequestCommon<HttpRequestRealNameAward>
	{
		public HttpRequestRealNameInit()
		{
		}
	}
	[Serializable]
	public class HttpRequestRealNameAward : HttpResponseBase
	{
		public ItemInfo[] awards;
	}
}
