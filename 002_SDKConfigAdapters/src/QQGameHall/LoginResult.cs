/*
 * Holds the identity fields returned after login and converts them to and from JSON with Unity's
 * JsonUtility, which maps JSON keys to fields by name, so these field names must match the keys.
 */
using System;
using UnityEngine;


namespace QQGameHall {

	/**
     * 登陆时返回的json数据
     */    
	[Serializable]	
	public class LoginResult{
		//openid
		public string openid;
		
		//openkey
		public string openkey;
		
		//平台标识
		public string pf;
		
		//失效跳转地址
		public string jump_url;
		
		public LoginResult(){
			
		}
		
		/// <summary>
		/// If deserialization throws, the message and the input are logged and null is returned, so
		/// callers must check for null.
		/// </summary>
		public static LoginResult Parse(string str){
			try{
				LoginResult result = JsonUtility.FromJson<LoginResult>(str);
				return result;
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
