/*
 * Request to follow one role ID; the response adds one bool, friend, to the base error fields.
 */
namespace GameMessages
{
    [System.Serializable]
    [LightNet.MessageID(30015)]
    public class HttpRequestFollow : HttpRequestCommon<HttpResponseFollow>
    {
        public uint followRoleID;
    }

    public class HttpResponseFollow : HttpResponseBase
    {
        public bool friend;
    }
}
