/*
 * Compact payload types used by the bean and slither sync messages. Attributes such as
 * PackFloatAsUInt16, PackFloatAsInt16 and PackFloatAsInt8 pick how each float or vector is packed,
 * and ArrayCountUseByte marks arrays whose count uses a byte. The raw type byte of a birth or
 * death entry is read through an enum property.
 */
using System;
using LightNet;
using UnityEngine;

namespace GameMessages
{
    /// <summary>
    /// A bean's local id and its packed position.
    /// </summary>
    [Serializable]
    public class BeanIdAndPos
    {
        /// <summary>
        /// Local bean id
        /// </summary>
        public UInt16 id;

        /// <summary>
        /// Compress bean pos
        /// Shorten the x and y to integer within range [0, 65535], corresponding to [-200, 200]
        /// </summary>
        [PackFloatAsUInt16(200f)]
        public Vector2 pos;
    }

    /// <summary>
    /// One width change value shared by a group of bright beans.
    /// </summary>
    [Serializable]
    public class BeanInfoByWidth
    {
        /// <summary>
        /// The scale argument of 10 differs from the 200 used for bean positions.
        /// </summary>
        [PackFloatAsUInt16(10f)]
        public float value; //头变化宽度的变化值
        public BeanIdAndPos[] beans;    //发光豆生成信息列表
    }

    [Serializable]
    public class BeanDevouredInfo
    {
        public uint slitherID;  //吞豆蛇ID
        /// <summary>
        /// Local UInt16 ids, matching BeanIdAndPos.id.
        /// </summary>
        public UInt16[] beanIDs;  //吞噬豆列表
    }

    /// <summary>
    /// Full base state of one slither, with global id, local id, head, direction, body deltas,
    /// speed and width.
    /// </summary>
    [Serializable]
    public class SlitherBodyBaseInfoCompressed_2
    {
        public UInt32 id;
        /// <summary>
        /// A one-byte local id, also used by SlitherBodyFactorsInfo_2 to refer to a slither.
        /// </summary>
        public byte lid;
        [PackFloatAsUInt16NoScale]              //  [0, 65535]
        public Vector2 head;                    //蛇的头的位置
        [PackFloatAsInt16NoScale]               // [-32768, 32767]
        public Vector2 headLen;                 //头的方向
        [PackFloatAsInt8NoScale]                // [-128, 127]
        public Vector2[] points;                //蛇身体节点[-128,127] [-CSlitherDefine.cHeadSize/2, CSlitherDefine.cHeadSize/2]的增量
        [PackFloatAsInt16(10f)]                 // [-3200, 3200]
        public Vector2 speed;                   //蛇身体的速度
        [PackFloatAsUInt16(20f)]                  // x 
        public float width;                     //蛇身体的宽度
    }

    /// <summary>
    /// Pairs a head position with the number of body points.
    /// </summary>
    [Serializable]
    public class SlitherHeadAndPCount
    {
        [PackFloatAsUInt16NoScale]              //  [0, 65535]
        public Vector2 head;
        public ushort pointsCount;              //蛇身体节点数                              //2
    }

    /// <summary>
    /// Per-slither update keyed only by its byte local id rather than the full UInt32 id.
    /// </summary>
    [Serializable]
    public class SlitherBodyFactorsInfo_2
    {
        public byte lid;                        //local id       
        [ArrayCountUseByte]
        public SlitherHeadAndPCount[] headAndPCounts;
        /// <summary>
        /// Packed the same way as speed in SlitherBodyBaseInfoCompressed_2.
        /// </summary>
        [PackFloatAsInt16(10f)]                 // [-3200, 3200]
        public Vector2 speed;                   //蛇身体的速度                    2       
        [PackFloatAsUInt16(20f)]                  // x 
        public float width;                     //蛇身体的宽度                  2    
    }

    [Serializable]
    public class SlitherBirthDeathInfo
    {
        public byte type;//0:birth 1:death
        public UInt32 id;//SlitherID

        /// <summary>
        /// Casting a byte outside the enum's named values does not throw; it yields an unnamed enum
        /// value.
        /// </summary>
        public SlitherBirthDeath Type
        {
            get { return (SlitherBirthDeath)type; }
        }
    }
}
