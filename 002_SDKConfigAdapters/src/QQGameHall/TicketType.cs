namespace QQGameHall{
	/**
     * 票据类型,所有票据类型:
     */
	public class TicketType{
	
		//openid + openkey
		public const string OPEN_ID = "OPEN_ID";
	
	}
}
