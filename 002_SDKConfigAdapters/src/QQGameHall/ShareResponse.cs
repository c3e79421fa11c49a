/*
 * Share result holding a code and a message, read from and written to JSON through JsonUtility.
 * Parse returns null after logging when the input cannot be deserialized, and ToString returns an
 * empty string on failure.
 */
using UnityEngine;
using System;

namespace QQGameHall{
	[Serializable]	
	public class ShareResponse{
		
		//返回结果码:
		public int  resultCode;
		
		//结果码描述
		public string resultMsg;
		
		public ShareResponse(){
			
		}
		
		
		public static ShareResponse Parse(string str){
			try{
				ShareResponse response = JsonUtility.FromJson<ShareResponse>(str);
				return response;
			}catch(System.Exception e){
				Debug.LogError("Parse Exception "+e.Message+" str="+str);
			}
			return null;
		}
		
		public override string ToString()
		{
			try{
				return JsonUtility.ToJson(this);
			}catch(System.Exception e){
				Debug.LogError("ToJsonstring error "+e.Message);
			}
			return string.Empty;
		}


	}
}
