/*
 * Builds the 256-entry lookup table on the first call and keeps it in a static field for all later
 * calls, then processes one byte per table lookup.
 */
namespace LightNet
{
    public static class CRC
    {
        private static uint[] m_Table;

        // Standard CRC-32 (reflected, polynomial 0xEDB88320) over the first length bytes, continuing from seed when useSeed is set.
        public static uint crc32(byte[] data, int length, bool useSeed, uint seed)
        {
            if (m_Table == null)
            {
                uint[] table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[i] = c;
                }
                m_Table = table;
            }

            // The final inversion is undone here, so passing the result for "abc" as the seed
            // while hashing "def" gives the same value as hashing "abcdef".
            uint crc = ~(useSeed ? seed : 0u);
            // Reads data[0] to data[length-1], so length may not exceed data.Length.
            for (int i = 0; i < length; i++)
            {
                crc = m_Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return ~crc;
        }
    }
}
