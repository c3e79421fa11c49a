/*
 * A field-less request under id 30526, answered by the field-less HttpResponseQuitUnion.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30526)]
	public class HttpRequestQuitUnion : HttpRequestCommon<HttpResponseQuitUnion>
	{
	}
}
