/*
 * A field-less request under id 30617; replies use plain HttpResponseBase.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30617)]
	public class HttpRequestExitUnionMatchRoom : HttpRequestCommon<HttpResponseBase>
	{
	}
}
