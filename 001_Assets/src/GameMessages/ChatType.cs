/*
 * Chat message kinds, numbered from zero in the order written, so inserting one renumbers the
 * rest.
 */
namespace GameMessages
{
    public enum ChatType
    {
        NORMAL,
        HORN,
        BATTLE,
        REDPACKET,
        JOIN_UNION,
        EXIT_UNION,
        CHANGE_UNION_LEADER,
        NEW_PICTURE,
        NEW_GRADE,
        NEW_SKIN,
        UNION_TEAM_INVITE,
        TURNTABLE_AWARD,
    }
}
