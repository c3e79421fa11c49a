/*
 * Request and reply for an evolution point: the request sends an evolution ID and a skin ID, and
 * the reply returns one item ID.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.EvolutionPoint)]
	public class HttpRequestEvolutionPoint : HttpRequestCommon<HttpResponseEvolutionPoint>
	{
		public int evolutionID;
        public int skinID;
		public HttpRequestEvolutionPoint()
		{
		}
	}
	public class HttpResponseEvolutionPoint : HttpResponseBase
	{
		public int itemID;
		public HttpResponseEvolutionPoint()
        {
		}
	}
}
