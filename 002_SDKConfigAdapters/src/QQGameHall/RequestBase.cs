/*
 * Common base for the request types. Its ToString passes this to JsonUtility.ToJson, which
 * serializes the runtime type, so public fields of derived requests are included as well.
 */
using UnityEngine;
using System;
namespace QQGameHall{
	[Serializable]
	public class RequestBase{
		
		public string callerPkgName;
		
		public string gameType;
		
		public RequestBase(){
			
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
