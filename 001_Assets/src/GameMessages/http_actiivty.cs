/*
 * Declares the request and reply shapes for a group of HTTP messages. Each request class derives
 * from HttpRequestCommon, with its reply type as the generic argument, and carries a numeric
 * MessageID; each reply derives from HttpResponseBase. The requests tagged 30054 and 30055 are
 * typed to the bare HttpResponseBase, so their replies expose no fields beyond it.
 */
namespace GameMessages
{
    using LightNet;
    using System;

    [MessageID(30051), Serializable]
    public class HttpRequestBlueVipBatch : HttpRequestCommon<HttpResponseBlueVipBatch>
    {
        public string openID;
        public string openKey;
        public uint[] roleIDs;
    }

    [Serializable]
    public class HttpResponseBlueVipBatch : HttpResponseBase
    {
        /// <summary>
        /// Has the same name and type as the roleIDs field sent in HttpRequestBlueVipBatch, so the
        /// reply restates which role IDs it answers for, next to the infos array.
        /// </summary>
        public uint[] roleIDs;
        public BlueVipInfo[] infos;
    }

    [MessageID(30052), Serializable]
    public class HttpRequestBlueVipPackage : HttpRequestCommon<HttpResponseBlueVipPackage>
    {
    }

    [Serializable]
    public class HttpResponseBlueVipPackage : HttpResponseBase
    {
        public uint roleID;
        public bool isReceive;
    }

    [MessageID(30053), Serializable]
    public class HttpRequestReceiveVipPackage : HttpRequestCommon<HttpResponseReceiveBlueVipPackage>
    {
    }

    [Serializable]
    public class HttpResponseReceiveBlueVipPackage : HttpResponseBase
    {
        public bool isReceive;
    }

    [MessageID(30054), Serializable]
    public class HttpRefreshQQOpenInfo : HttpRequestCommon<HttpResponseBase>
    {
        public string openID;
        public string openKey;
    }

    [MessageID(30055), Serializable]
    public class HttpUploadExitGame : HttpRequestCommon<HttpResponseBase>
    {
        public string openKey;
        public string openID;
        public int onlineTimsSec;
        public int grade;
    }

    [MessageID(30056), Serializable]
    public class HttpGetInviteQQFriendInfo : HttpRequestCommon<HttpInviteQQFriendInfo>
    {
    }

    public class HttpInviteQQFriendInfo : HttpResponseBase
    {
        public string awardTxt;
        public int boxId;
        public int awardType;
        public int inviteNum;
    }
}
