namespace QQGameHall{
	/**
     * 结果码
     */
	public class ResultCode{
		
		//成功
		public const int SUCCESS = 0;
		
	}
}
