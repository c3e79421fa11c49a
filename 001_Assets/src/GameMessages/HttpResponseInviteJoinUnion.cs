/*
 * Answers HttpRequestInviteJoinUnion and adds nothing beyond HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseInviteJoinUnion : HttpResponseBase
	{
	}
}
