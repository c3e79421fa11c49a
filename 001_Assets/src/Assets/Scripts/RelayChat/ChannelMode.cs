/// <summary>
/// Which chat a pane shows: one person, everyone in the area, the union, or the world.
/// </summary>
public enum ChannelMode
{
    /// <summary>
    /// Values run 0..3 in this order; inserting a member renumbers every member after it.
    /// </summary>
    Private,
    Public,
    Union,
    World,
}
