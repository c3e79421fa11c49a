/*
 * Serializable data records used inside other messages. NoteInfo is a note with its own text and
 * time, a copy of the note it refers to, and the like state and head info of its writer.
 * MessAwardInfo is a box award with a round counter. HangWidgetGiftInfo is a gift entry with its
 * award items and a purchased flag.
 */
using UnityEngine;
using LightNet;
using System;

namespace GameMessages
{
    [Serializable]
    public class NoteInfo
    {
        public int id;
        public uint writerID;
        public string content;
        public int addTime;
        public int refID;
        public uint refWriterID;
        public string refWriterName;
        public string refContent;
        public int refWriterSex;
        public int likeNum;
        public bool top;
        public bool hot;//如果获赞数达到一定程度会被加精
        public bool liked;
        public uint masterID;
        public HeadInfo headInfo;
    }

    [Serializable]
    public class MessAwardInfo
    {
        public int boxID;
        /// <summary>
        /// currentRound and totalRound are separate ints, and nothing here keeps currentRound
        /// within totalRound.
        /// </summary>
        public int currentRound;
        public int totalRound;
        public int awardType;
    }

    [Serializable]
    public class HangWidgetGiftInfo
    {
        public int giftID;
        public int goodsID;
        public int itemID;
        public ItemInfo[] awards;
        public bool purchased;
        public int boxID;
        public string imageURL;
    }
}
