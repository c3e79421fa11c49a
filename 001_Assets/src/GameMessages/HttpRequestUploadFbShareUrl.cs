/*
 * Request with no fields of its own; the response returns an upload URL, a sign and a download
 * URL.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30029)]
    public class HttpRequestUploadFbShareUrl : HttpRequestCommon<HttpResponseUploadFbShareUrl>
    {
    }

    /// <summary>
    /// 下载图片url 远程根据该url 获取分享页面源码 获取分享图片的url 
    /// </summary>
    [Serializable]
    public class HttpResponseUploadFbShareUrl : HttpResponseBase
    {
        public string uploadUrl;    //上传接口
        public string sign;
        public string downloadUrl;
    }
}
