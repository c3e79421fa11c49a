/// <summary>
/// Table row that links a skin and a skill to a compose skill id.
/// </summary>
public class DecorationComposeInfo : IdBased
{
    public int SkinId;
    public int SkillId;
    public int ComposeSkillId;
}
