/*
 * Reply type for HttpRequestUnionReviewStatus; it adds no fields to HttpResponseBase.
 */
namespace GameMessages
{
	public class HttpResponseUnionReviewStatus : HttpResponseBase
	{
	}
}
