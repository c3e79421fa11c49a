/*
 * Request for one player's photo list. The response returns per-photo ids, URLs, review states,
 * praise and view counts and praise flags as separate arrays, plus the role ID and a stickID.
 */
using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30022)]
    public class HttpRequestPhotoList : HttpRequestCommon<HttpResponsePhotoList>
    {
        public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
    }

    [Serializable]
    public class HttpResponsePhotoList : HttpResponseBase
    {
        public uint roleID;
        public int[] id;
        public string[] iconURL;
        public string[] fullURL;
        public int[] reviewState;
        public int stickID;
        public int[] praisedTimes;//by default now only private photos have this
        public int[] scanedTimes;

        public bool[] isPraised;
    }
}
