/*
 * Two messages that read mess info. One sends an isGameOver flag as an int and the other sends
 * nothing, but both replies carry the same skills, awards and rule fields.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID((ushort)GameMessageID.MessInfo)]
	public class HttpRequestMessInfo : HttpRequestCommon<HttpResponseMessInfo>
	{
        public int isGameOver;
		public HttpRequestMessInfo()
		{
		}
	}

	[Serializable]
	public class HttpResponseMessInfo : HttpResponseBase
	{
		public int[] skills;
		public MessAwardInfo[] awards;
		public string rule;
	}

	[Serializable]
	[MessageID((ushort)GameMessageID.SkillMessInfo)]
	public class HttpRequestSkillMessInfo : HttpRequestCommon<HttpResponseSkillMessInfo>
	{
		public HttpRequestSkillMessInfo()
		{
		}
	}

	[Serializable]
	public class HttpResponseSkillMessInfo : HttpResponseBase
	{
		public int[] skills;
		public MessAwardInfo[] awards;
		public string rule;
	}
}
