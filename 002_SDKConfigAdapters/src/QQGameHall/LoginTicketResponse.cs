/*
 * Outer login reply decoded from JSON. Its loginResult field is itself a JSON string, which
 * QQGameAdapter decodes a second time with LoginResult.Parse after checking resultCode.
 */
using UnityEngine;
using System;
namespace QQGameHall{
	/**
     * 登录ticket的响应结果
     */
	[Serializable]	
	public class LoginTicketResponse{

		//登录方式
		public int loginType;

		//Json 字符串 ; 登录信息
		public string loginResult;
		
		//启动方式 ; 从浮层; 从游戏内部
		public int launchType;
		
		//返回结果 : 成功 ;失败 ;ticket过期
		public int resultCode;
		//返回结果描述
		public string resultMsg;
		
		public LoginTicketResponse(){
			
		}
		
		/// <summary>
		/// If JsonUtility throws, the input is logged and null is returned.
		/// </summary>
		public static LoginTicketResponse Parse(string str){
			try{
				LoginTicketResponse response = JsonUtility.FromJson<LoginTicketResponse>(str);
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
