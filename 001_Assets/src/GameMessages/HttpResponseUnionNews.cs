/*
 * Response to HttpRequestUnionNews, holding its UnionNew entries in unionNews.
 */
namespace GameMessages
{
	public class HttpResponseUnionNews : HttpResponseBase
	{
		public UnionNew[] unionNews;
	}
}
