/// <summary>
/// Table row that holds a title and an array of obtain ids.
/// </summary>
public class ObtainChannelInfo : IdBased
{
    public string Title;
    public int[] Obtains;
}
