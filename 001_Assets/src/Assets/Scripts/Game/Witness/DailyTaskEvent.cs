/// <summary>
/// Daily task event kinds; WITNESS is the only one declared.
/// </summary>
public enum DailyTaskEvent
{
    WITNESS
}
