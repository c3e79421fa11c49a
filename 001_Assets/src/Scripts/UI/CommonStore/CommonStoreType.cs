/// <summary>
/// Which store CommonStoreUI shows (its title state).
/// </summary>
public enum CommonStoreType
{
    Choose,
    Lottory,
}
