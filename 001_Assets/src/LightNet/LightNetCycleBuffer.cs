/*
 * Byte queue guarded by lock(this). WriteBytes appends at writeSize and grows the array when
 * needed, while ReadBytes and SkipBytes consume from readIndex and AccessBytes only peeks. Space
 * before readIndex is reclaimed only by CompactBuffer.
 */
using System;

namespace LightNet
{
	public class CycleBuffer
	{
		public CycleBuffer(int capacity)
		{
			buf  = new byte[capacity];
			this.capacity = capacity;
		}
		public int GetEmptyLength()
		{
			return capacity - writeSize;
		}
		public int GetBufferLength()
		{
			lock (this)
			{return writeSize - readIndex;}
		}
		public void CompactBuffer()
		{
			lock(this)
			{
			// Shifts only after more than 1024 bytes are consumed: with readIndex 1500 and
			// writeSize 1600, 100 bytes move to the front, leaving readIndex 0 and writeSize 100.
			if (readIndex > 1024)
			{
				for (int i = readIndex; i < writeSize; i++)
				{
					buf[i - readIndex] = buf[i];
				}
				writeSize -= readIndex;
				readIndex = 0;
			}}
		}
		public void ResetBuffer()
		{
			lock (this)
			{
			readIndex = 0;
			writeSize = 0;
			}
		}
		
		void IncreaseBuffer(int increaseSize)
		{
			int newCapacity = capacity;
			// Grows by 20% plus the shortfall: capacity 1000 with 100 free and 300 to write
			// becomes 1000 + 200 + 200 = 1400.
			newCapacity += capacity * 20 / 100;
			newCapacity += increaseSize;
			Array.Resize(ref buf, newCapacity);
			capacity = newCapacity;
		}
		
		public void WriteBytes(byte[] bytes, int length)
		{
			lock(this)
			{
				if (length > GetEmptyLength())
					IncreaseBuffer(length - GetEmptyLength());
				
				Array.Copy(bytes, 0, buf, writeSize, length);
				writeSize += length;
			}
		}
		
		public bool ReadBytes(byte[] bytes, int length)
		{
			lock(this)
			{
			if (length <= 0)
				return false;
			
			// Clamps to the unread bytes; true is returned for any positive length even when fewer
			// or no bytes are copied, so the count must come from GetBufferLength.
			if (readIndex + length > writeSize)
				length = writeSize - readIndex;

			Array.Copy(buf, readIndex, bytes, 0, length);
			readIndex += length;		
			return true;}
		}
		
		public bool AccessBytes(byte[] bytes, int length)
		{
			lock(this)
			{
			if (length <= 0)
				return false;
			
			if (readIndex + length > writeSize)
				length = writeSize - readIndex;
			
			// Copies like ReadBytes but leaves readIndex unchanged, so the bytes stay queued.
			Array.Copy (buf, readIndex, bytes, 0, length);
			return true;}
		}
		
		public bool SkipBytes(int length)
		{
			lock(this)
			{
			if (length <= 0)
				return false;
			
			if (readIndex + length > writeSize)
				length = writeSize - readIndex;
			
			readIndex += length;
			return true;}
		}
		
		private byte[] buf;
		private int readIndex;
		private int capacity = 0;
		private int writeSize;
	}
}
