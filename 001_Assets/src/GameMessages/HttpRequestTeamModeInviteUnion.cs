/*
 * A field-less request under id 30528, answered by the field-less HttpResponseTeamModeInviteUnion.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30528)]
	public class HttpRequestTeamModeInviteUnion : HttpRequestCommon<HttpResponseTeamModeInviteUnion>
	{
	}
}
