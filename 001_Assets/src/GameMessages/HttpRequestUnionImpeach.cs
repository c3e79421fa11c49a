/*
 * A field-less request under id 30532, answered by the field-less HttpresponseUnionImpeach.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30532)]
	public class HttpRequestUnionImpeach : HttpRequestCommon<HttpresponseUnionImpeach>
	{
	}
}
