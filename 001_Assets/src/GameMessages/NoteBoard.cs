/*
 * Messages for a player's note board: loading the first page, paging through more notes, writing,
 * deleting, marking a note as highlighted or pinned, loading replies, and changing board
 * permission. Requests that target a board name it by a uint masterID, and paging uses a lastMsgID
 * cursor together with a msgNum count. Writing returns the created NoteInfo, while delete, mark
 * and permission changes return only base response fields.
 */
using System;
using LightNet;

namespace GameMessages // 留言板
{
	// 留言板
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestNoteBoard)]
	public class HttpRequestNoteBoard: HttpRequestCommon<HttpResponseNoteBoard>
	{
		/// <summary>
		/// A uint role ID; the other masterID fields in this file are UInt32 as well.
		/// </summary>
		public UInt32 masterID;  // 留言板主ID

		public HttpRequestNoteBoard()
		{
		}
	}
	[Serializable]
	public class HttpResponseNoteBoard : HttpResponseBase
	{
		public int msgNum;       // 当前返回膜ID留言数量
		public NoteInfo[] tops;    // 置顶信息
		public NoteInfo[] hots;    // 精彩留言
		public NoteInfo[] normals; // 普通留言
		public int inputLimit;     // 留言字元个数限制
		public int permission; 	   // 留言板权限
		public int remainSeconds;  // 距离permission修改，剩余可发言时间
		public int timeSpace;      // 间隔时间:如果不做限制，则值为0
		public int pullCount;      // 上拉条数
	}

	// 查看更多留言
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestMoreNotes)]
	public class HttpRequestMoreNotes:HttpRequestCommon<HttpResponseMoreNotes>
	{
		public UInt32 masterID; // 留言板主ID
		public int msgNum;      // 每次返回请求留言条数
		public int lastMsgID;   // 当前页最后一条留言ID

		public HttpRequestMoreNotes(){}
	}
	[Serializable]
	public class HttpResponseMoreNotes : HttpResponseBase
	{
		/// <summary>
		/// Paging returns only normal notes; the top and highlighted lists are part of
		/// HttpResponseNoteBoard.
		/// </summary>
		public NoteInfo[] normals;   // 普通留言
	}

	// 发送留言
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestWriteNote)]
	public class HttpRequestWriteNote : HttpRequestCommon<HttpResponseWriteNote>
	{
		public UInt32 masterID;   // 留言板主ID
		public int refMsgID;      // 回复留言ID（非回复 为0）
		public UInt32 refRoleID;  // 回复留言用户ID
		public string content;    // 留言内容（非HTML编码）

		public HttpRequestWriteNote(){}
	}
	[Serializable]
	public class HttpResponseWriteNote: HttpResponseBase
	{
		/// <summary>
		/// A single NoteInfo for the written note, not an array.
		/// </summary>
		public NoteInfo normal;    // 留言信息
	}

	// 删除留言
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestDeleteNote)]
	public class HttpRequestDeleteNote : HttpRequestCommon<HttpResponseBase>
	{
		public UInt32 masterID; // 留言板主ID
		public int msgID;       // 留言ID

		public HttpRequestDeleteNote(){}
	}

	// 精彩留言
	// 置顶留言
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestMarkNote)]
	public class HttpRequestMarkNote : HttpRequestCommon<HttpResponseBase>
	{
		public UInt32 masterID; // 留言板主ID
		public int msgID;       // 留言ID
		public int type;        // 1:精彩留言 2:置顶

		public HttpRequestMarkNote(){}
	}

	// 回复留言
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestReplyNotes)]

	public class HttpRequestReplyNotes : HttpRequestCommon<HttpResponseReplyNotes>
	{
		/// <summary>
		/// Reply paging sends only a count and a cursor, with no masterID.
		/// </summary>
		public int msgNum; 	  // 返回留言条数
		public int lastMsgID; // 当前页上最后一条留言

		public HttpRequestReplyNotes(){}
	}

	[Serializable]
	public class HttpResponseReplyNotes : HttpResponseBase
	{
		public int msgNum;     // 当前请求返回的回复留言数量
		public NoteInfo[] msgs; 
	}

	// 修改我的留言板权限
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestChangePermission)]
	public class HttpRequestChangePermission : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// The board reply reports this value in its own permission field, together with
		/// remainSeconds.
		/// </summary>
		public int permission;  // 权限

		public HttpRequestChangePermission(){}
	}
}
