/*
 * Request for a player's relation counts, which defaults to the logged-in role ID. The response
 * returns follow, fan and friend counts and four flower totals, all ints.
 */
using System;
using UnityEngine;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30018)]
    public class HttpRequestRelationCount : HttpRequestCommon<HttpResponseRelationCount>
    {
        public uint requestRoleID = LocalPlayerDatabase.LoginInfo.roleID;
    }

    [Serializable]
    public class HttpResponseRelationCount : HttpResponseBase
    {
        public int followNum;
        public int fansNum;
        public int friendNum;
        public int flowerTotalNum;
        public int flowerWeekNum;
        public int flowerSenderNum;
        public int flowerSenderWeekNum;
    }
}
