namespace GameMessages
{
    public enum RedPacketState
    {
        Normal,
        Unreceived,
    }
}
