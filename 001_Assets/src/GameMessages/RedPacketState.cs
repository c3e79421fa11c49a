namespace GameMessages
{
    /// <summary>
    /// Unreceived and Normal share the value 0 and compare equal.
    /// </summary>
    public enum RedPacketState
    {
        Normal,
        Unreceived = Normal,    // a packet the player has no state for yet: not opened, so it opens as a normal one
    }
}
