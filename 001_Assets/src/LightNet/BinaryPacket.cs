namespace LightNet
{
    /// <summary>
    /// 多个二进制包
    /// 抽象出来
    /// </summary>
    public struct BinaryPacket{
        /// <summary>
        /// This is a struct, so copies share the same data array.
        /// </summary>
        public ushort protocalID;

        public byte[] data;

        public int Length;
    }
}
