/*
 * Messages for audio upload and the personal space: getting an upload URL and signature, saving an
 * uploaded clip, reporting a play, opening the space, reading details, changing a label, listing
 * fans and fate recommendations, and clearing the space audio. Audio takes two calls. The
 * upload-info reply supplies uploadUrl and sign, then the save request sends a type, timeSec and
 * uploadUrl and gets back a downloadUrl. The fans and fate replies return their data as arrays of
 * IDs, states and public info.
 */
using System;
using LightNet;

namespace GameMessages
{
	//获取音频信息
	[Serializable]
	[MessageID((ushort)GameMessageID.AudioUploadInfo)]
	public class HttpRequestAudioUploadInfo : HttpRequestCommon<HttpResponseAudioUploadInfo>
	{
		public HttpRequestAudioUploadInfo()
		{
		}
	}
	
	[Serializable]
	public class HttpResponseAudioUploadInfo : HttpResponseBase
	{
		public string uploadUrl;
		public string sign;
	}
	//保存音频
	[Serializable]
	[MessageID((ushort)GameMessageID.SaveAudioInfo)]
	public class HttpRequestSaveAudioInfo : HttpRequestCommon<HttpResponseSaveAudioInfo>
	{
		public int type; //0表示随机，1表示个人空间

		/// <summary>
		/// Clip length in seconds as a uint; AudioUploadInfo stores the same timeSec and uploadUrl
		/// pair.
		/// </summary>
		public uint timeSec;
		public string uploadUrl;
		public HttpRequestSaveAudioInfo()
		{
		}
	}
	
	[Serializable]
	public class HttpResponseSaveAudioInfo : HttpResponseBase
	{
		public string downloadUrl;
	}

	/// <summary>
	/// Saved audio entry, used in the detail reply as mySpaceAudio.
	/// </summary>
	[Serializable]
	public class AudioUploadInfo
	{
		public uint timeSec;
		public string uploadUrl;
	}

	//上报播一次音频
	[Serializable]
	[MessageID((ushort)GameMessageID.ReportPlayAudio)]
	public class HttpRequestReportPlayAudio : HttpRequestCommon<HttpResponseBase>
	{

		public uint audioRoleID;

		public HttpRequestReportPlayAudio()
		{
		}
	}
	//打开个人详情首页
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpOpenMySpace)]
	public class HttpRequestOpenMySpace : HttpRequestCommon<HttpResponseBase>
	{
		public HttpRequestOpenMySpace()
		{
		}
	}
	//获取个人详情信息
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpMySpaceDetai)]
	public class HttpRequestPlayerDetaiInfo : HttpRequestCommon<HttpResponsePlayerDetaiInfo>
	{
		/// <summary>
		/// Defaults to the logged-in role ID, read from LocalPlayerDatabase when the request is
		/// constructed, so leaving it unset asks for the player's own details.
		/// </summary>
		public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
		public HttpRequestPlayerDetaiInfo()
		{
		}
	}
	/// <summary>
	/// Extends HttpResponsePhotoList, so detail replies also carry that type's fields.
	/// </summary>
	[Serializable]
	public class HttpResponsePlayerDetaiInfo : HttpResponsePhotoList
	{
		public int audioPlayNum;						//音频播放次数

		public AudioUploadInfo mySpaceAudio;  //我的空间列表-音频  
		public string description;
		public int gamePlayMode;                        //8 冒险模式  9无尽冒险
	}
	[Serializable]
	[MessageID((ushort)GameMessageID.ChangeLabel)]
	public class HttpRequestChangeLabel : HttpRequestCommon<HttpResponseBase>
	{
		/// <summary>
		/// Unlike the detail request, this role ID has no default and stays 0 unless it is set.
		/// </summary>
		public  uint requestRoleID;
		public string label;//—> ["扫二维码", "一切皆有可能"]  最长 8 个英文字符

		public HttpRequestChangeLabel()
		{
		}
	}
	//拿取theyAddMeIn theyFocus 两列表详情信息
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestFans_Details)]
	public class HttpRequestFansDetails : HttpRequestCommon<HttpResponseFansDetails>
	{
        /// <summary>
        /// -1:  they add me in;  1: I follow they;
        /// </summary>
		public int followType;
		/// <summary>
		/// startID and endID are plain ints sent as given; the reply has no count field, so its
		/// size comes from its array lengths.
		/// </summary>
		public int startID;
		public int endID;
		public HttpRequestFansDetails()
		{
		}
	}
	[Serializable]
	public class HttpResponseFansDetails : HttpResponseBase
    {
		public uint[] roleID;
        /// <summary>
        /// # roleID 新增状态 {0: 无状态更新; 1: 加入新用户}
        /// </summary>
		public uint[] newState;//与roleID 数组一致   0表示无状态更新  1新的关注
		public int[] flowers;
		public string[] status;
		public int[] gameMode;
		public PlayerPublicInfo[] publicInfos;
    }
	//随机出缘分的请求
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpRequestFate_Details)]
	public class HttpRequestFateDetails : HttpRequestCommon<HttpResponseFateDetails>
	{
		/// <summary>
		/// -1: 普通赞；1: 超级赞；
		/// </summary>
		public int fateType;
		/// <summary>
		///1:随机 2:地区赛
		/// </summary>
		public int filterType;
		public HttpRequestFateDetails()
		{
		}
	}
	[Serializable]
	public class HttpResponseFateDetails : HttpResponseBase 
	{
		public uint[] roleIDs;
		public RecommendType[] types;
		public PlayerPublicInfo[] players;
		public string[] fullPhotos;
		public int[] praisedTimes;// 被赞次数
		public bool[] isPraised;
		public int[] photoId;// 分享图片ID
	}

	//上报清除音频
	[Serializable]
	[MessageID((ushort)GameMessageID.HttpClearSpaceAudio)]
	public class HttpRequestClearSpaceAudio : HttpRequestCommon<HttpResponseBase>
	{
		public HttpRequestClearSpaceAudio()
		{
		}
	}
}
