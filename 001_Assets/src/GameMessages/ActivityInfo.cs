/*
 * Serializable record of an activity's begin and end times plus two URL strings.
 */
using System;

namespace GameMessages
{
    [Serializable]
    public class ActivityInfo
    {
        public int beginTime;
        public int endTime;

        public string url;
        public string buttonUrl;
    }
}
