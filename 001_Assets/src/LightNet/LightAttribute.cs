/*
 * Declares the attributes that tag message classes with a protocol kind, a message ID or the
 * Discardable flag, and tag fields with wire-format options: fixed-size strings, one-byte array
 * counts and five ways to pack a float into fewer bytes. The encoder and decoder read the field
 * attributes to decide how many bytes each value takes, so a field must carry the same attribute
 * on both sides.
 */
using System;

namespace LightNet{

    /// <summary>
    ///数据包协议类型
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Class)]
	public class Protocal:System.Attribute{
		public ProtocalKind type;
        public Protocal(ProtocalKind _type) {
			type = _type;
		}
	}

    /// <summary>
    /// 消息ID
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Class)]
	public class MessageID:System.Attribute{
        public ushort id;
        public MessageID(ushort _id) {
			id = _id;
		}
	}

    /// <summary>
    /// 可丢弃包
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Class)]
	public class Discardable:System.Attribute{
        public Discardable() {

		}
	}

    /// <summary>
    /// 固定大小字符串
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
	public class FixedSizeString:System.Attribute{
		public int size;
        public FixedSizeString(int _size) {
			size = _size;
		}
	}

    /// <summary>
    /// 压缩浮点数
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
	public class PackFloatAsUInt16:System.Attribute{
        public float maxRange;
        public PackFloatAsUInt16(float _maxRange) {
			maxRange = _maxRange;
		}

		/// <summary>
		/// Inverse of Pack: with maxRange 100, a stored 25600 gives 25600 * 100 / 51200 = 50.
		/// </summary>
		public float UnPack(ushort v){
			return (float)v * maxRange / FloatToInt16.UScale;
		}

		/// <summary>
		/// Scales v against maxRange into UScale steps and truncates the fraction: with maxRange
		/// 100, 50 becomes 25600, while 0.01 becomes 5.12, stored as 5, which unpacks to about
		/// 0.0098.
		/// </summary>
		public ushort Pack(float v){
			return (ushort)(v / maxRange * FloatToInt16.UScale);
		}
	}

    [AttributeUsage(System.AttributeTargets.Field)]
    public class PackFloatAsUInt16NoScale : System.Attribute {
        public PackFloatAsUInt16NoScale() {
            
        }

        public float UnPack(ushort v) {
            return v;
        }

        /// <summary>
        /// Keeps only the integer part, truncated toward zero, so 3.7 is sent as 3.
        /// </summary>
        public ushort Pack(float v) {
            return (ushort)v;
        }
    }

    [AttributeUsage(System.AttributeTargets.Field)]
    public class PackFloatAsInt16NoScale : System.Attribute {
        public PackFloatAsInt16NoScale() {

        }

        public float UnPack(short v) {
            return v;
        }

        public short Pack(float v) {
            return (short)v;
        }
    }

    /// <summary>
    /// 压缩浮点数(有符号)
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
	public class PackFloatAsInt16:System.Attribute{
        public float maxRange;
        public PackFloatAsInt16(float _maxRange) {
			maxRange = _maxRange;
		}

		public float UnPack(short v){
			return (float)v * maxRange / FloatToInt16.Scale;
		}

		/// <summary>
		/// Signed form of the same scaling using Scale: with maxRange 100, -50 becomes -12800 and
		/// unpacks back to -50.
		/// </summary>
		public short Pack(float v){
			return (short)(v / maxRange * FloatToInt16.Scale);
		}
	}

    [AttributeUsage(System.AttributeTargets.Field)]
    public class PackFloatAsInt8NoScale : System.Attribute {
        public PackFloatAsInt8NoScale() {

        }

        public float UnPack(sbyte v) {
            return v;
        }

        /// <summary>
        /// Keeps only the integer part, in one signed byte.
        /// </summary>
        public sbyte Pack(float v) {
            return (sbyte)v;
        }
    }

    /// <summary>
    /// 数组长度用1字节
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
    public class ArrayCountUseByte : System.Attribute {
        public ArrayCountUseByte() {

        }
    }

    /// <summary>
    /// Full-scale constants shared by the unsigned and signed 16-bit packers; the unsigned one is
    /// twice the signed one.
    /// </summary>
    public class FloatToInt16{
		public const ushort UScale = 51200;
		public const short Scale = 25600;
	}
}
