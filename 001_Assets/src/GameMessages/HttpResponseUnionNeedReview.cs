/*
 * Answers HttpRequestUnionNeedReview and adds no fields to HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseUnionNeedReview : HttpResponseBase
	{
	}
}
