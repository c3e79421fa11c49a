/*
 * Declares ReviewPlayerInfo (head info and grade) and a field-less request under id 30518 that
 * returns them.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	public class ReviewPlayerInfo
	{
		public HeadInfo playerInfo;
		public int grade;
	}

	[Serializable]
	[MessageID(30518)]
	public class HttpRequestUnionReviewList : HttpRequestCommon<HttpResponseUnionReviewList>
	{
	}
}
