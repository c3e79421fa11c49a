/// <summary>
/// The player's role as an adapter uploads it to its channel (no adapter reads any of it yet).
/// </summary>
public class RoleParams
{
}
