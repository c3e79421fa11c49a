/*
 * Response to HttpRequestUnionReviewList, returning its ReviewPlayerInfo entries in reviewList.
 */
namespace GameMessages
{
	public class HttpResponseUnionReviewList : HttpResponseBase
	{
		public ReviewPlayerInfo[] reviewList;
	}
}
