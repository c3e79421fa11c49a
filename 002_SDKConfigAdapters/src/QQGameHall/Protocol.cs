/*
 * Envelope with a name, a parameter string and a version, serialized to and parsed from JSON with
 * JsonUtility. protocolParam is a plain string field, so any nested payload travels inside it as
 * JSON text.
 */
using UnityEngine;

namespace QQGameHall{

	/**
     * 协议基类
     */
	[System.Serializable]
	public class Protocol{
	
		//协议名称
		public string protocolName;

		//协议内容
		public string protocolParam;

		//协议版本
		public string protocolVersion = "1.3";
		
		public Protocol(){
			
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

		/// <summary>
		/// Logs the input and returns null when deserialization throws.
		/// </summary>
		public static Protocol Parse(string str){
			try{
				Protocol protocol = JsonUtility.FromJson<Protocol>(str);
				return protocol;
			}catch(System.Exception e){
				Debug.LogError("Parse Exception "+e.Message+" str="+str);
			}
			return null;
		}


	}
}
