/*
 * Response to HttpRequestUnionPieceRank, reusing UnionPieceItemInfo for its rankPlayer entries.
 */
namespace GameMessages
{
	public class HttpResponseUnionPieceRank : HttpResponseBase
	{
		public UnionPieceItemInfo[] rankPlayer;
	}
}
