/*
 * Response for HttpRequesrPhotoOperate, adding nothing to errorCode and errorMsg.
 */
using System;

namespace GameMessages
{
    [Serializable]
    public class HttpResponsePhotoOperate : HttpResponseBase
    {
    }
}
