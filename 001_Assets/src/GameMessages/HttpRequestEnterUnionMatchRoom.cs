/*
 * A field-less request under id 30616, answered by plain HttpResponseBase.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30616)]
	public class HttpRequestEnterUnionMatchRoom : HttpRequestCommon<HttpResponseBase>
	{
	}
}
