/// <summary>
/// Adornment slots; None (0) is used when a store row gives no type.
/// </summary>
public enum AdornmentType
{
    None,
    Pendant,
    Decoration,
    Wing,
    TailPipe,
}
