/*
 * Cloth ownership records, plus buy, dress and undress requests. Each request names a clothID and
 * is answered with a bare HttpResponseBase, while ClothInfo derives its remaining lifetime from
 * its expiry stamp.
 */
using UnityEngine;
using System;
using Protocal;
using LightNet;

namespace GameMessages
{
    [Serializable]
    public class ClothInfo
    {
        public int clothID;
        public int expiredTimeStamp;

		public int expiredTimeLeft 
		{
			get 
			{ 
				// A negative stamp means no expiry and gives -1. Otherwise the result is the stamp
				// minus UtcTimeStamp.Now, clamped at 0, so stamp 1000 at now 900 gives 100, and at
				// now 1200 gives 0.
				return (expiredTimeStamp < 0) ? -1 : Math.Max(0, expiredTimeStamp - UtcTimeStamp.Now); 
			}
		}
    }
    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestBuyCloth)]
    public class HttpRequestBuyCloth : HttpRequestCommon<HttpResponseBase>
    {
        public int clothID;
    }

    [MessageID((UInt16)PROTOCAL.HttpRequestDressCloth)]
    public class HttpRequestDressCloth : HttpRequestCommon<HttpResponseBase>
    {
        public int clothID;
    }

    [Serializable]
    [MessageID((UInt16)PROTOCAL.HttpRequestUndressCloth)]
    public class HttpRequestUndressCloth : HttpRequestCommon<HttpResponseBase>
    {
        public int clothID;
    }	
}
