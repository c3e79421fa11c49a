/*
 * Request with no fields of its own; the response returns two role ID arrays, followIDs and
 * friendIDs.
 */
namespace GameMessages
{
    [System.Serializable]
    [LightNet.MessageID(30013)]
    public class HttpRequestFollowList : HttpRequestCommon<HttpResponseFollowList>
    {
    }

    [System.Serializable]
    public class HttpResponseFollowList : HttpResponseBase
    {
        public uint[] followIDs;
        public uint[] friendIDs;
    }
}
