/*
 * Red-point state is read and written per module and subModuleID. The read request returns
 * RedPointItemInfo entries, and the write request sends entries of the same shape back under the
 * same two keys.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    public class RedPointItemInfo
    {
        public int itemID;
        public int itemParam;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestRedPointModuleInfo)]
    public class HttpRequestRedPointModuleInfo : HttpRequestCommon<HttpResponseRedPointModuleInfo>
    {
        public int module;
        public int subModuleID;
    }

    [Serializable]
    public class HttpResponseRedPointModuleInfo : HttpResponseBase
    {
        public RedPointItemInfo[] items;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestSetRedPointModule)]
    public class HttpRequestSetRedPointModule : HttpRequestCommon<HttpResponseBase>
    {
        public int module;
        public int subModuleID;
        /// <summary>
        /// Same entry shape that HttpResponseRedPointModuleInfo returns.
        /// </summary>
        public RedPointItemInfo[] items;
    }
}
