/*
 * Response to HttpRequestUnionPieceDonateList: UnionDonatePieceInfo entries plus an int,
 * coinReachLimitTdy.
 */
namespace GameMessages
{
	public class HttpResponseUnionPieceDonateList : HttpResponseBase
	{
		public UnionDonatePieceInfo[] unionDonatePieceList;

		public int coinReachLimitTdy;
	}
}
