/*
 * Request with no fields of its own. Its response bundles reward data: coins, new grade and level
 * info, experience, rounds left, medals, upgrade info, a box, time, point, a win flag and one
 * extra item.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30003)]
    public class HttpRequestGameRewards : HttpRequestCommon<HttpResponseGameRewards>
    {
    }

    [Serializable]
    public class HttpResponseGameRewards : HttpResponseBase
    {
        public int rewardCoins;
        public int newGrade;
        public LevelInfo newLevelInfo;
        public int addExp;
        public int leftRoundTdy;
        public MedalHisInfo[] medalHisInfos;

        public bool gradeUpLocked;
        public bool gradeUpLockedInEvening;
        public UpGradeInfo[] upgradeInfos;
        public BoxItemInfo box; //如果没有物品，但盒子数小于5，也会有盒子返回

        public int time;
        public int point;
        public bool win;

        public ItemInfo otherAward;
    }
}
