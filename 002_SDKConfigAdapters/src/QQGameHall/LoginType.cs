namespace QQGameHall{
	/**
     * 登录类型: 
     */
	public class LoginType{
		
		//平台账户
		public const int HALL = 0;
		
		//QQ 账户
		public const int QQ = 1;
		
		
		//微信 账户
		public const int WeChat = 2;
	}
}
