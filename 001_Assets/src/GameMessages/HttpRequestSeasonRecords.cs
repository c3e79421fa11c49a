/*
 * Paged request for a given playerID's season records between startID and endID; the response
 * returns them as an array.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30033)]
    public class HttpRequestSeasonRecords : HttpRequestCommon<HttpResponseSeasonRecords>
    {
        public uint playerID;
        public int startID;
        public int endID;
    }

    [Serializable]
    public class HttpResponseSeasonRecords : HttpResponseBase
    {
        public SeasonRecordInfo[] seasonRecords;
    }
}
