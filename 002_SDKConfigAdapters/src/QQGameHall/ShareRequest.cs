/*
 * Share request whose seven string fields are written by the inherited ToString, together with
 * callerPkgName and gameType.
 */
using System;
namespace QQGameHall{
	[Serializable]	
	public class ShareRequest : RequestBase{
		
		public string title;
		
		public string summary;
		
		public string targetUrl;
		
		public string iconUrl;
		
		public string localPicUrl;
		
		public string localPicTip;
		
		public string editTextTip;
		
		public ShareRequest():base(){
			
		}
		
	}
}
