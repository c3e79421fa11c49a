/*
 * Request with no fields of its own; the response lists the store's skins as SkinStoreItemInfo
 * entries.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30004)]
    public class HttpRequestSkinStore : HttpRequestCommon<HttpResponseSkinStore>
    {

    }

    [Serializable]
    public class HttpResponseSkinStore : HttpResponseBase
    {
        public SkinStoreItemInfo[] skins;
    }
}
