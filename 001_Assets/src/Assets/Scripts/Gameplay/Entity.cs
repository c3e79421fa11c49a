/// <summary>
/// What a lottery item is (the Entity column of the lottery table): virtual, a real thing sent by post, or silver.
/// </summary>
public enum Entity
{
    VIRTUAL,
    ENTITY,
    SILVER,
}
