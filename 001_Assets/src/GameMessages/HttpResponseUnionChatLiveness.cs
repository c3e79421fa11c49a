/*
 * Answers HttpRequestUnionChatLiveness and adds nothing beyond HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseUnionChatLiveness : HttpResponseBase
	{

	}
}
