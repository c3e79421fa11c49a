/// <summary>
/// Table row for a skill preview: name, beans, text fields, buff icon, buff time and type.
/// </summary>
public class SkillPreviewInfo : IdBased
{
    public string Name;
    public int Beans;
    public string Dese;
    public string Obtain;
    public string BuffIcon;
    public int BuffTime;
    public int Type;
}
