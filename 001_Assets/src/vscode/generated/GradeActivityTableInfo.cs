/// <summary>
/// Table row that links a box id and a progress value to award ids and count strings.
/// </summary>
public class GradeActivityTableInfo : IdBased
{
    public int BoxId;
    public int Progress;
    public int[] MainAwards;
    public string[] MainAwardCounts;
}
