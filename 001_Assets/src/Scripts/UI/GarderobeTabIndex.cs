/// <summary>
/// The wardrobe's tabs, in the order of its tab page.
/// </summary>
public enum GarderobeTabIndex
{
    Skin,
    Pendant,
    Ornament,
    Evolution,
    Cloth,
}
