/// <summary>
/// Currencies a random-store price can be paid in; AD follows DIAMOND as 3.
/// </summary>
public enum PriceType
{
    GOLD = 1,
    DIAMOND = 2,
    AD,
}
