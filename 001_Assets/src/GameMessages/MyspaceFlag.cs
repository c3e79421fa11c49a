/*
 * Where a space is opened from, numbered 0 to 2 in declared order.
 */
namespace GameMessages
{
    public enum MyspaceFlag
    {
        FROM_FANSORFOLLOW,
        FROM_RANK,
        FROM_VIEWER,
    }
}
