/// <summary>
/// Table row for a widget group: count, priority, visibility flag and frame times.
/// </summary>
public class HangWidgetGroupTable : IdBased
{
    public string Name;
    public int HangWidgetCount;
    public int ShowPriority;
    public int IsCanShow;
    public int UpFrameTime;
    public int DownFrameTime;
}
