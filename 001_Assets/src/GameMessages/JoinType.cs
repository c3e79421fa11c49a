/*
 * Ways of joining, numbered from NONE as 0 to JOIN_WITNESS as 3.
 */
namespace GameMessages
{
    public enum JoinType
    {
        NONE,
        JOIN_NORMAL,
        JOIN_FRIEND,
        JOIN_WITNESS,
    }
}
