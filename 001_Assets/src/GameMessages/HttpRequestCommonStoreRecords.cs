/*
 * A request carrying only a startIndex under id 30552; its response is an array of
 * CommonStoreRecords, each a time, id and count.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30552)]
	public class HttpRequestCommonStoreRecords : HttpRequestCommon<HttpResponseCommonStoreRecords>
	{
		public int startIndex;
	}

	[Serializable]
	public class HttpResponseCommonStoreRecords : HttpResponseBase
	{
		public CommonStoreRecords[] records;
	}

	[Serializable]
	public class CommonStoreRecords
	{
		public int time;
		public int id;
		public int count;
	}
}
