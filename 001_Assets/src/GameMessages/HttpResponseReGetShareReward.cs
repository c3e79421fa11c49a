/*
 * Response for HttpRequestReGetShareReward, adding nothing to errorCode and errorMsg.
 */
using System;

namespace GameMessages
{
    [Serializable]
    public class HttpResponseReGetShareReward : HttpResponseBase
    {
    }

}
