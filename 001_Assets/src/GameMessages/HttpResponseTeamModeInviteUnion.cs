/*
 * Reply to HttpRequestTeamModeInviteUnion; it adds no fields to HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseTeamModeInviteUnion : HttpResponseBase
	{
	}
}
