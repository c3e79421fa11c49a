// Base of the rows of the game's CSV tables that are looked up by their Id column.
public class IdBased
{
    /// <summary>
    /// Lookups match on this field; with duplicate Ids the first row in file order wins.
    /// </summary>
    public int Id;
}
