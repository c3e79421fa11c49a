/*
 * Compresses with a hash-chain match finder: head holds the latest position for each 3-byte hash,
 * and prev links each position to the previous one with the same hash. compress walks the input
 * and writes the pending literals followed by a match token whenever it finds a match of 3 or more
 * bytes. It falls back to the stored form when coding does not shrink the data. decompress
 * reverses either form, going by the header's flag and length.
 */
using System;
using System.IO;

/// <summary>
/// Byte compression for voice clips: an LZ77 coder with a 5-byte header.
/// Header: a flag byte (1: coded, 0: stored as is) and the original length (4 bytes, little-endian).
/// Coded body: a token byte below 0x80 is followed by token+1 literal bytes; a token of 0x80 or more
/// copies (token - 0x80) + 3 bytes from the given distance back (2 bytes, little-endian) in the output.
/// Level 1 looks at one earlier match for each place, level 3 at several.
/// </summary>
public static class QuickLZ
{
    private const int HEADER = 5;
    private const int MIN_MATCH = 3;
    /// <summary>
    /// Match lengths run from 3 to 130, so a match token spans 0x80 to 0xFF.
    /// </summary>
    private const int MAX_MATCH = 0x7F + MIN_MATCH;
    private const int MAX_LITERALS = 0x80;
    private const int MAX_DISTANCE = 0xFFFF;
    private const int HASH_BITS = 14;

    public static byte[] compress(byte[] source, int level)
    {
        int n = source.Length;
        MemoryStream output = new MemoryStream(n / 2 + HEADER + 16);
        WriteHeader(output, 1, n);

        // Any level below 3 checks a single candidate; level 3 or higher follows the chain for up
        // to 16.
        int tries = level >= 3 ? 16 : 1;
        int[] head = new int[1 << HASH_BITS];
        int[] prev = new int[Math.Max(n, 1)];
        for (int i = 0; i < head.Length; i++)
            head[i] = -1;

        int literalStart = 0;
        int pos = 0;
        while (pos < n)
        {
            int bestLength = 0;
            int bestDistance = 0;
            if (pos + MIN_MATCH <= n)
            {
                int h = Hash(source, pos);
                int candidate = head[h];
                // Candidates more than 65535 bytes back are cut off so the distance fits its 2
                // bytes, and a chain ends at -1.
                for (int t = 0; t < tries && candidate >= 0 && pos - candidate <= MAX_DISTANCE; t++)
                {
                    int length = 0;
                    int limit = Math.Min(MAX_MATCH, n - pos);
                    // A match may run on into the bytes it overlaps; the decoder's byte-by-byte
                    // copy reproduces that.
                    while (length < limit && source[candidate + length] == source[pos + length])
                        length++;
                    if (length > bestLength)
                    {
                        bestLength = length;
                        bestDistance = pos - candidate;
                        if (length == limit)
                            break;
                    }
                    candidate = prev[candidate];
                }
            }

            if (bestLength >= MIN_MATCH)
            {
                WriteLiterals(output, source, literalStart, pos - literalStart);
                output.WriteByte((byte)(0x80 + bestLength - MIN_MATCH));
                output.WriteByte((byte)(bestDistance & 0xFF));
                output.WriteByte((byte)(bestDistance >> 8));
                // Every position inside the match is hashed too, so later data can refer back into
                // it.
                for (int end = pos + bestLength; pos < end; pos++)
                    Insert(source, pos, head, prev);
                literalStart = pos;
            }
            else
            {
                Insert(source, pos, head, prev);
                pos++;
            }
        }
        WriteLiterals(output, source, literalStart, n - literalStart);

        // Coded output no smaller than the stored form is dropped; e.g. empty input gives a 5-byte
        // coded header, equal to 0 + 5, so flag 0 and length 0 are written instead.
        if (output.Length >= n + HEADER)
        {
            output = new MemoryStream(n + HEADER);
            WriteHeader(output, 0, n);
            output.Write(source, 0, n);
        }
        return output.ToArray();
    }

    public static byte[] decompress(byte[] source)
    {
        int n = source[1] | (source[2] << 8) | (source[3] << 16) | (source[4] << 24);
        byte[] result = new byte[n];
        if (source[0] == 0)
        {
            Array.Copy(source, HEADER, result, 0, n);
            return result;
        }

        int src = HEADER;
        int dst = 0;
        while (dst < n)
        {
            int token = source[src++];
            if (token < 0x80)
            {
                int count = token + 1;
                Array.Copy(source, src, result, dst, count);
                src += count;
                dst += count;
            }
            else
            {
                int length = token - 0x80 + MIN_MATCH;
                int distance = source[src] | (source[src + 1] << 8);
                src += 2;
                // Copies one byte at a time so that a distance shorter than the length repeats
                // bytes; e.g. distance 1 with length 5 writes the previous byte five times.
                for (int i = 0; i < length; i++, dst++)
                    result[dst] = result[dst - distance];
            }
        }
        return result;
    }

    private static void WriteHeader(MemoryStream output, byte flag, int length)
    {
        output.WriteByte(flag);
        output.WriteByte((byte)length);
        output.WriteByte((byte)(length >> 8));
        output.WriteByte((byte)(length >> 16));
        output.WriteByte((byte)(length >> 24));
    }

    private static void WriteLiterals(MemoryStream output, byte[] source, int start, int count)
    {
        while (count > 0)
        {
            // Runs longer than 128 are split; e.g. 300 literals become tokens 0x7F, 0x7F and 0x2B,
            // followed by 128, 128 and 44 bytes.
            int run = Math.Min(count, MAX_LITERALS);
            output.WriteByte((byte)(run - 1));
            output.Write(source, start, run);
            start += run;
            count -= run;
        }
    }

    private static int Hash(byte[] data, int pos)
    {
        int v = data[pos] | (data[pos + 1] << 8) | (data[pos + 2] << 16);
        // Keeps the top 14 bits of the product, which gives a bucket from 0 to 16383.
        return (int)(((uint)v * 2654435761u) >> (32 - HASH_BITS));
    }

    private static void Insert(byte[] data, int pos, int[] head, int[] prev)
    {
        // The last two positions have no 3 bytes to hash, so they stay out of the chains.
        if (pos + MIN_MATCH > data.Length)
            return;
        int h = Hash(data, pos);
        prev[pos] = head[h];
        head[h] = pos;
    }
}
