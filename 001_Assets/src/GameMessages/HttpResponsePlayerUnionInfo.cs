/*
 * A response carrying UnionPublicInfo, a UnionJob, three liveness counters and the ints
 * hadRequestPiece, openBoxGrade, impeach and curUnionRank.
 */
namespace GameMessages
{
	public class HttpResponsePlayerUnionInfo : HttpResponseBase
	{
		public UnionPublicInfo unionPublicinfo;
		public UnionJob curUnionJob;
		public int perSeasonLiveness;
		public int perWeekUnionLiveness;
		public int unionLiveness;
		public int hadRequestPiece;
		public int openBoxGrade;
		public int impeach;
		public int curUnionRank;
	}
}
