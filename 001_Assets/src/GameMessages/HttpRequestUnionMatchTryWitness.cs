/*
 * Sends a unionID under id 30615; its response returns an int roleID.
 */
using LightNet;
using System;

namespace GameMessages
{
	[Serializable]
	[MessageID(30615)]
	public class HttpRequestUnionMatchTryWitness : HttpRequestCommon<HttpResponseUnionMatchTryWitness>
	{
		public int unionID;
	}

	public class HttpResponseUnionMatchTryWitness : HttpResponseBase
	{
		public int roleID;
	}
}
