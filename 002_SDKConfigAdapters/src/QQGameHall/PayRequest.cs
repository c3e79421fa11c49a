/*
 * Payment request type built on RequestBase.
 */
using UnityEngine;
using System;
namespace QQGameHall{
	[Serializable]
	public class PayRequest : RequestBase{
		/// <summary>
		/// Every field declared here is marked NonSerialized, so JsonUtility skips them and the
		/// inherited ToString yields only callerPkgName and gameType. A field must lose this
		/// attribute before it appears in the JSON.
		/// </summary>
		[NonSerialized]
		public string appid;
		
		[NonSerialized]
		public string loginType;
		
		[NonSerialized]
		public int payValue;
		
		[NonSerialized]
		public bool isCanChange;
		
		[NonSerialized]
		public int payType;
		
		[NonSerialized]
		public string payItem;
		
		[NonSerialized]
		public string payInfo;
		
		[NonSerialized]
		public string reqTime;
		
		[NonSerialized]
		public string customMeta;
		
		[NonSerialized]
		public string offerId;
		
		[NonSerialized]
		public string openId;
		
		[NonSerialized]
		public string openKey;
		
		[NonSerialized]
		public string payUrl;
		
		public PayRequest():base(){
			
		}
	}
}
