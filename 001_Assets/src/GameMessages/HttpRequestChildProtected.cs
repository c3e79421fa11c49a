/*
 * Sends one integer, proceeds, under id 30492, answered by HttpResponseChildProtected.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30492)]
	public class HttpRequestChildProtected : HttpRequestCommon<HttpResponseChildProtected>
	{
		public int proceeds;
	}
}
