/*
 * Paged flower-details request covering startID to endID; the response returns public info, role
 * IDs and flower counts as separate arrays.
 */
using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30043)]
    public class HttpRequestFlowerDetails : HttpRequestCommon<HttpResponseFlowerDetails>
    {
        public int startID;
        public int endID;
        public int type;
        /// <summary>
        /// Set to the logged-in role ID when the request is constructed; assign another ID to ask
        /// about a different player.
        /// </summary>
        public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
    }

    [Serializable]
    public class HttpResponseFlowerDetails : HttpResponseBase
    {
        public PlayerPublicInfo[] publicInfo;
        public uint[] roleID;
        public int[] flowerNum;
    }
}
