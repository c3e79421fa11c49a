/*
 * A field-less request under id 30580 whose response bundles an UpFrameInfo, a DownFrameInfo, a
 * lucky-toy activity id and five ActivityTime fields. Both frame classes repeat the draw6 and
 * luckyToyGift field group with the same names and types, so a change to that group in one class
 * has a same-named counterpart in the other.
 */
using System;
using LightNet;

namespace GameMessages
{
	[Serializable]
	[MessageID(30580)]
	public class HttpRequestSkinActivity : HttpRequestCommon<HttpResponseSkinActivity>
	{ }

	public class HttpResponseSkinActivity : HttpResponseBase
	{
		public UpFrameInfo upFrameInfo;
		public DownFrameInfo downFrameInfo;
		public uint luckyToyActivityId;
		public ActivityTime luckyToyTime;
		public ActivityTime pieceRestoreTime;
		public ActivityTime luckyToyGiftTime;
		public ActivityTime draw6YuanTime;
		public ActivityTime doublePieceTime;
	}

	[Serializable]
	public class UpFrameInfo
	{
		public uint activityId;
		public uint collectActivityId;
		public uint[] receivedCollectActivityAwards;
		public uint luckyToyRestoreActivityId;
		public uint useLuckyToyRestoreCount;
		public uint[] ReceivedluckyToyRestoreActivityAwards;
		/// <summary>
		/// The array holds uint ids while draw6_SkinID below is a signed int, so comparing one
		/// against the other needs a conversion.
		/// </summary>
		public uint[] draw6_SkinIDAry;
		public int draw6_SkinID;
		public uint luckyToyGiftActivityId;
		public int luckyToyGiftState;
		public bool isNewluckyToyGift;
		/// <summary>
		/// These four TheServer fields are separate from the luckyToyRestore fields above and exist
		/// only in UpFrameInfo.
		/// </summary>
		public uint TheServerLuckyToyRestoreActivityId;
		public uint[] TheServerLuckyToyRestoreAwardStates;
		public uint TheServerExpendLuckyToy;
		public uint MyExpendLuckyToy;
	}

	[Serializable]
	public class DownFrameInfo
	{
		public uint activityId;
		public uint pieceRestoreActivityId;
		public uint usePieceRestoreCount;
		public uint[] ReceivedPieceRestoreActivityAwards;
		public uint[] draw6_SkinIDAry;
		public int draw6_SkinID;
		public uint luckyToyGiftActivityId;
		public int luckyToyGiftState;
		public bool isNewluckyToyGift;
		/// <summary>
		/// This field is present only in DownFrameInfo; UpFrameInfo has no counterpart.
		/// </summary>
		public int  residenceID;
	}
}
