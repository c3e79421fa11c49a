/*
 * Reuses HttpRequestNewRanks unchanged, only assigning it id 30534.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30534)]
	public class HttpRequestUnionRanks : HttpRequestNewRanks
	{
	}
}
