/// <summary>
/// Skill qualities, as the skill table's Quality column numbers them.
/// </summary>
public enum JackpotSkillQualityFilter
{
    GREEN,
    BLUE,
    PURPLE,
    GOLD,
}
