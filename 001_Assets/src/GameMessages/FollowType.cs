/*
 * Follow kinds: FOLLOW 0, FANS 1, FRIENDS 2.
 */
namespace GameMessages
{
    public enum FollowType
    {
        FOLLOW,
        FANS,
        FRIENDS,
    }
}
