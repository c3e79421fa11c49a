/*
 * Box kinds, numbered from zero in written order, so inserting one renumbers the rest.
 */
namespace GameMessages
{
    public enum BoxType
    {
        Level,
        Special,
        Match,
        FINALMatch,
        Union,
        Invite,
        LuckyToy,
        Bottle,
        FIRSTCHANGE,
        Activity,
        DailyMedals,
        GradeSummary,
        MessAward,
        SkillMessAward,
    }
}
