using UnityEngine;
using System;

namespace QQGameHall{
	/**
     * The hall's answer to a payment (JSON): its result code and message.
     */
	[Serializable]
	public class PayResponse{

		public int resultCode;

		public string resultMsg;

		public static PayResponse Parse(string str){
			try{
				// Text that JsonUtility cannot parse is logged along with the input and gives
				// null, so callers must check the result.
				return JsonUtility.FromJson<PayResponse>(str);
			}catch(Exception e){
				Debug.LogError("Parse Exception "+e.Message+" str="+str);
			}
			return null;
		}
	}
}
