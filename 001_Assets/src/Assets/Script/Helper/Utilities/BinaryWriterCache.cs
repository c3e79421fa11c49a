/*
 * Pools BinaryWriters that write into plain byte arrays. Acquire hands out a queued or new Writer
 * with room for at least n bytes and its position at zero, and Release puts it back in the queue.
 * usingCount tracks writers that are out and logs a warning once more than 64 are held.
 */
using System.Collections.Generic;
using System.IO;

public static class BinaryWriterCache
{
    public class Writer
    {
        public BinaryWriter writer;
        public byte[] data;

        public int Length
        {
            // Equals the number of bytes written since Acquire, because every Acquire rewinds or
            // rebuilds the stream.
            get { return writer != null ? (int)writer.BaseStream.Position : 0; }
        }
    }

    static int usingCount = 0;
    static Queue<Writer> cache = new Queue<Writer>();

    public static Writer Acquire(int n)
    {
        usingCount++;

        if (usingCount > 64)
        {
            LogUtility.LogWarning("Possible memory leak in BinaryWriterCache");
        }

        if (cache.Count > 0)
        {
            Writer rt = cache.Dequeue();

            if (rt.data.Length < n)
            {
                System.Array.Resize(ref rt.data, RoundCount(n));

                // A MemoryStream over an array cannot grow, so the writer is rebuilt over the
                // resized array; writing past data.Length throws.
                rt.writer = new BinaryWriter(new MemoryStream(rt.data));
            }
            else
            {
                rt.writer.Seek(0, SeekOrigin.Begin);
            }

            return rt;
        }
        else
        {
            Writer rt = new Writer();
            rt.data = new byte[RoundCount(n)];
            rt.writer = new BinaryWriter(new MemoryStream(rt.data));
            return rt;
        }
    }

    static int RoundCount(int n)
    {
        // Rounds up to a multiple of 1000: 1 gives 1000, 1000 stays 1000, and 1001 gives 2000.
        return (n + 999) / 1000 * 1000;
    }

    public static void Release(Writer a)
    {
        if (a != null)
        {
            usingCount--;
            cache.Enqueue(a);
        }
    }

    public static int UsingCount
    {
        get { return usingCount; }
    }
}
