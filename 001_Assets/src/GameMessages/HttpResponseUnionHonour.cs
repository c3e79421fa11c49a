/*
 * Response to HttpRequestUnionHonour, holding two int arrays, rank and session.
 */
namespace GameMessages
{
	public class HttpresponseUnionHonour : HttpResponseBase
	{
		public int[] rank;
		public int[] session;
	}
}
