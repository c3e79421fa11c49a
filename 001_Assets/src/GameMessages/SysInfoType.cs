/*
 * System info kinds, the jackpot notice and two countdown notices, 0 to 2.
 */
namespace GameMessages
{
    public enum SysInfoType
    {
        SYSTEM_INFO_JACKPOT,
        SYSTEM_INFO_JACKPOT_1MIN_COUNTDOWN,
        SYSTEM_INFO_JACKPOT_1MIN_END,
    }
}
