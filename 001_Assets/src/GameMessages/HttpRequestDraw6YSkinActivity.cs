/*
 * A field-less request under id 30584; its response returns a uint DrawSkinID and an int
 * skincount.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30584)]
	public class HttpRequestDraw6YSkinActivity : HttpRequestCommon<HttpResponseDraw6YSkinActivity>
	{ 
	}

	public class HttpResponseDraw6YSkinActivity:HttpResponseBase
	{
		public uint DrawSkinID;
		public int  skincount;
	}
}
