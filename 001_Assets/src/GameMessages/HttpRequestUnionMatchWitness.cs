/*
 * A field-less request under id 30614; its response gives a UnionMatchType and
 * UnionMatchWitnessInfo entries, each with base info, grade, an int data array and a roleID.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	public class UnionMatchWitnessInfo
	{
		public UnionBaseInfo baseInfo;
		public int grade;
		public int[] data;
		public int roleID;
	}

	[Serializable]
	[MessageID(30614)]
	public class HttpRequestUnionMatchWitness : HttpRequestCommon<HttpResponseUnionMatchWitness>
	{
	}

	public class HttpResponseUnionMatchWitness : HttpResponseBase
	{
		public UnionMatchType type;
		public UnionMatchWitnessInfo[] infos;
	}
}
