/*
 * Request body that carries login-ticket options. RequestBase.ToString serializes these four
 * public fields together with the inherited ones.
 */
using UnityEngine;
using System;
namespace QQGameHall{
	[Serializable]	
	public class LoginTicketRequest : RequestBase{
		
		public string appId;
		
		public string ticketType;
		
		public int loginType;
		
		public int forceLoginRequest;
		
		public LoginTicketRequest():base(){
			
		}
		
		/// <summary>
		/// Unlike the other Parse helpers, a failed parse returns a new empty request instead of
		/// null.
		/// </summary>
		public static LoginTicketRequest Parse(string str){
			try{
				LoginTicketRequest request = JsonUtility.FromJson<LoginTicketRequest>(str);
				return request;
			}catch(System.Exception e){
				Debug.LogError("Parse Error "+e.Message+" , str = "+str);
			}
			return new LoginTicketRequest();
		}
		
	}
}
