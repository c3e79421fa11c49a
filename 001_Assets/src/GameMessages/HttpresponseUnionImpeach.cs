/*
 * Answers HttpRequestUnionImpeach and declares no fields beyond HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpresponseUnionImpeach : HttpResponseBase
	{
	}
}
