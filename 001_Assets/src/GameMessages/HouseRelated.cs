/*
 * Messages for looking up a peer server address, changing the room bubble, refusing an invitation,
 * listing chat channels and changing channel. Requests that need no data back use HttpResponseBase
 * as their reply type, and the others pair with their own reply class.
 */
using System;
using LightNet;

namespace GameMessages
{
	//查询外网ip和端口
	[Serializable]
	[MessageID((ushort)GameMessageID.GetIRCPeerServer)]
	public class HttpRequestIRCPeerServer : HttpRequestCommon<HttpResponseIRCPeerServer>
	{
		public HttpRequestIRCPeerServer()
		{
		}
	}

	[Serializable]
	public class HttpResponseIRCPeerServer : HttpResponseBase 
	{	
		public string ip ;
		public int port ; //端口
		public int timeStamp ; //时间戳
		public string authKey;  
	}

	//改变房间气泡
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangeBubble)]
	public class HttpRequestChangeBubble : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// Bubble ID to switch to; it stays 0 if the caller builds the request without setting it.
		/// </summary>
		public int Id = 0 ;
		public HttpRequestChangeBubble() : base() 
		{
		}
	}

	//拒绝邀请
	[Serializable]
	[MessageID((ushort)GameMessageID.RefuseInvitation)]
	public class HttpRequestRefuseInvitation : HttpRequestCommon<HttpResponseBase> 
	{	
		public HttpRequestRefuseInvitation() 
		{
		}
	}

	//拿取聊天频道的信息
	[Serializable]
	[MessageID((ushort)GameMessageID.GetChatChannelInfos)]
	public class HttpRequestGetChatChannelInfos :  HttpRequestCommon<HttpResponseGetChatChannelInfos>
	{
		public HttpRequestGetChatChannelInfos()
		{
		}
	}

	[Serializable]
	public class HttpResponseGetChatChannelInfos : HttpResponseBase 
	{	
		/// <summary>
		/// One entry per chat channel, each with a mask ID and a type.
		/// </summary>
		public ChatChannelInfo[] servers;  
	}
	[Serializable]
	public class ChatChannelInfo
	{	
		public int channelMaskID ; //这个频道栏目Mask，方便加入多个栏目
		public int type ; //这个频道栏目类型
	}

	//改变频道
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangeChannel)]
	public class HttpRequestChangeChannel : HttpRequestCommon<HttpResponseBase>
	{
		public HttpRequestChangeChannel() : base() 
		{
		}
	}
}
