/*
 * START_BALANCE_NOT_ENOUGH, the only member, is 0, the default.
 */
namespace GameMessages
{
    public enum ErrorCode
    {
        START_BALANCE_NOT_ENOUGH,
    }
}
