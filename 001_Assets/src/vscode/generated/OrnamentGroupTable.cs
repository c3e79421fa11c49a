/// <summary>
/// Table row for an ornament group: type, priority, visibility flag and frame times.
/// </summary>
public class OrnamentGroupTable : IdBased
{
    public string Name;
    public int Type;
    public int ShowPriority;
    public int IsCanShow;
    public int UpFrameTime;
    public int DownFrameTime;
}
