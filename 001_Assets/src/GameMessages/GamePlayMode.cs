/*
 * Game play modes by number; FEVER_MODE and SNAKE follow SINGLEARENA as 9 and 10.
 */
namespace GameMessages
{
    public enum GamePlayMode
    {
        NONE = -1,
        SINGLE = 0,
        TEAM = 1,
        MATCH = 2,
        JACKPOT = 4,
        MESS = 5,
        BATTLEROYALE = 6,
        UNIONMATCH = 7,
        SINGLEARENA = 8,
        FEVER_MODE,
        SNAKE,
        INFINITE = 99,
    }
}
