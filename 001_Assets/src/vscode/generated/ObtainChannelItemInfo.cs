/// <summary>
/// Table row with name, title and description text, plus a condition string, type and value.
/// </summary>
public class ObtainChannelItemInfo : IdBased
{
    public string Name;
    public string Title;
    public string Desc;
    public string ConditionStr;
    public int ConditionType;
    public int ConditionValue;
}
