namespace QQGameHall{
	/**
     * 游戏类型
     */
	public class GameType{
		//原生
		public const string APK = "APK";
		
		//Unity
		public const string UNITY = "UNITY";
		
		//Cocos
		public const string COCOS = "COCOS";
	}
}
