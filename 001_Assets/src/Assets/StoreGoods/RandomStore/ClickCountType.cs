/// <summary>
/// What a CLICK_COUNT event reports a click on.
/// </summary>
public enum ClickCountType
{
    /// <summary>
    /// Values are 0 and 1 in this order; reordering changes what is reported.
    /// </summary>
    RandomStoreUI,
    RandomStoreFreeAD,
}
