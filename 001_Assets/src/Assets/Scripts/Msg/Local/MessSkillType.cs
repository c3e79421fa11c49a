/// <summary>
/// What a prop does in the mess mode (the MessSkillType column of the fly-bean table).
/// </summary>
public enum MessSkillType
{
    /// <summary>
    /// Values run 0..4 in this order; inserting a member renumbers every member after it.
    /// </summary>
    None,
    Bomb,
    EnhanceEatBean,
    EnhanceView,
    ForbidAccelaration,
}
