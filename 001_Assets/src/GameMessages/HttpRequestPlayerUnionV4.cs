/*
 * Declares two plain data classes with no message id: UnionMatchPreliminary, which holds round
 * state and a cups array, and KnockoutUnion, which pairs a UnionBaseInfo with preliminary rank and
 * score.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchPreliminary
	{
		public int finishTimestamp;
		public int curScore;
		public int curRank;
		public int curRound;
		public int[] cups;
		public int needCount;
	}

	[Serializable]
	public class KnockoutUnion
	{
		public UnionBaseInfo unionInfo;
		public int preliminaryRank;
		public int curScore;
	}
}
