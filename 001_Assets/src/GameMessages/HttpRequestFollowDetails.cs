/*
 * Paged request for followed players by followType between startID and endID, with an onlineFirst
 * flag. The response returns per-player data as separate arrays, and SpaceStatus pairs an int key
 * with audio info.
 */
using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30014)]
    public class HttpRequestFollowDetails : HttpRequestCommon<HttpResponseFollowDetails>
    {
        public int followType;
        public int startID;
        public int endID;
        public bool onlineFirst;
    }

    [Serializable]
    public class HttpResponseFollowDetails : HttpResponseBase
    {
        public uint[] roleID;
        public SpaceStatus[] spaceStatus;
        public string[] statusDesc;
        public int[] status;
        public int[] gameMode;
        public string[] labels;
        public PlayerPublicInfo[] publicInfos;
    }

    [Serializable]
    public class SpaceStatus
    {
        public int key;
        public AudioUploadInfo info;
    }
}
