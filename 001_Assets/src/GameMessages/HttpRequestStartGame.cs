/*
 * Request to start or join a game, carrying a follow ID, a join value, a play mode, an area and
 * team data with a team auth key and time. The response returns a game auth key and time, room
 * grades, a warning value, a server area, team order and jackpot info.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30007)]
    public class HttpRequestStartGame : HttpRequestCommon<HttpResponseStartGame>
    {
        public uint followID;
        public int join;
        public int playMode;
        public int areaID;
        public int teamID;
        public int teamNum;
        public string teamAuthKey;
        public int teamAuthTime;
    }

    [Serializable]
    public class HttpResponseStartGame : HttpResponseBase
    {
        public string gameAuthKey;
        public uint time;

        public uint followID;

        public int roomGradeId;
        public int playerRoomGradeId;
        public int needWarning;
        public AreaIP areaIP;

        public int teamOrderID;
        public JackpotInfo jackpotInfo;

        /// <summary>
        /// sugarInfoList, skillList, buffs and messSkillInfo arrive as plain strings, so callers
        /// must parse them to get separate entries.
        /// </summary>
        public string sugarInfoList;//读取的糖分卡道具情况

        public string skillList;//"bubble,force,laser";

        public InGameSkinInfo inGameSkinInfo; //游戏内的角色、皮肤信息

        public string buffs;//localPlayer角色的所有增益类型

        public string messSkillInfo;//大乱斗技能信息
    }
}
