/*
 * A field-less request under id 30529; its response class adds no fields.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30529)]
	public class HttpRequestUnionChatLiveness : HttpRequestCommon<HttpResponseUnionChatLiveness>
	{
	}
}
