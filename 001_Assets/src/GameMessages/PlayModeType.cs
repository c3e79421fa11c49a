/*
 * One play mode type, Jackpot, sharing number 4 with GamePlayMode.JACKPOT.
 */
namespace GameMessages
{
    public enum PlayModeType
    {
        Jackpot = 4,
    }
}
