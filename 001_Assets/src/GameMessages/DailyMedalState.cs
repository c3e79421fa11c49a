/*
 * Medal states 0 to 2 in written order; Normal is the default.
 */
namespace GameMessages
{
    public enum DailyMedalState
    {
        Normal,
        CanClick,
        HadReceived,
    }
}
