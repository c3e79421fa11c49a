/*
 * Request with no fields of its own whose response reports a grade summary: a validity int, the
 * previous and new grade, a box ID, two timestamps and six GradeSummaryItem entries.
 */
using System;

namespace GameMessages
{
    [Serializable]
    [LightNet.MessageID(30046)]
    public class HttpRequestGradeSummary : HttpRequestCommon<HttpResponseGradeSummary>
    {
    }

    [Serializable]
    public class HttpResponseGradeSummary : HttpResponseBase
    {
        public int isValid;             //1可以，0，不可以滚蛋
        public int lastGrade;
        /// <summary>
        /// Comparing lastGrade with newGrade shows whether the grade changed.
        /// </summary>
        public int newGrade;
        public int boxID;

        //上次日结算时间和这次记录的时间
        public int nextSummaryTimeStamp;
        public int currentSummaryTimeStamp;

        public GradeSummaryItem rank;
        public GradeSummaryItem totalLength;
        public GradeSummaryItem totalKill;
        public GradeSummaryItem mvp;
        public GradeSummaryItem trophyNum;
        public GradeSummaryItem gameNum;
    }
}
