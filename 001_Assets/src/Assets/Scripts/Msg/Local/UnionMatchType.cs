/// <summary>
/// The round of a union match, as the server and the union match table number it.
/// </summary>
public enum UnionMatchType
{
}
