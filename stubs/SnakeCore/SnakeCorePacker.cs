// Stand-in for the native game core (SnakeCore): writes the scene's state into the caller's buffer in the
// LightNet binary layout (little-endian fields in declaration order, ushort array counts, floats packed
// as the Rpc fields' PackFloatAsUInt16/PackFloatAsInt16 attributes say: value / range * 51200 or 25600).
using System;

public static partial class SnakeCore
{
	class Packer
	{
		byte[] m_Buffer;
		int m_Offset;

		public Packer(byte[] buffer)
		{
			m_Buffer = buffer;
		}

		public int Length { get { return m_Offset; } }

		void Put(byte[] bytes)
		{
			Buffer.BlockCopy(bytes, 0, m_Buffer, m_Offset, bytes.Length);
			m_Offset += bytes.Length;
		}

		public void Byte(byte v) { m_Buffer[m_Offset++] = v; }
		public void Bool(bool v) { Byte((byte)(v ? 1 : 0)); }
		public void Short(short v) { Put(BitConverter.GetBytes(v)); }
		public void UShort(ushort v) { Put(BitConverter.GetBytes(v)); }
		public void Int(int v) { Put(BitConverter.GetBytes(v)); }
		public void UInt(uint v) { Put(BitConverter.GetBytes(v)); }
		public void Float(float v) { Put(BitConverter.GetBytes(v)); }

		public void UInt16Packed(float v, float range)
		{
			UShort((ushort)Math.Min(Math.Max(v / range * 51200f, 0f), ushort.MaxValue));
		}

		public void Int16Packed(float v, float range)
		{
			Short((short)Math.Min(Math.Max(v / range * 25600f, short.MinValue), short.MaxValue));
		}
	}
}
