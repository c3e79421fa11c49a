/*
 * Medal kinds numbered 0 to 8; the four Team values take 5 through 8.
 */
namespace GameMessages
{
    public enum MedalType
    {
        MEDAL_TYPE_SLITHER_SCORE,
        FinalLength,
        TotalEat,
        TotalKill,
        DestroyLength,
        TeamFinalLength,
        TeamCaptainTime,
        TeamTotalKill,
        TeamDestroyLength,
    }
}
