/*
 * Request carrying one string, downloadUrl, whose response carries one string, shareUrl, next to
 * the inherited error fields.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30034)]
    public class HttpRequestGetFbShareUrl : HttpRequestCommon<HttpResponseGetFbShareUrl>
    {
        /// <summary>
        /// 下载图片url 
        /// </summary>
        public string downloadUrl;
    }

    [Serializable]
    public class HttpResponseGetFbShareUrl : HttpResponseBase
    {
        /// <summary>
        /// 最终分享页面的url
        /// </summary>
        public string shareUrl;
    }
}
