/// <summary>
/// The states of an item's selection effect.
/// </summary>
public enum SelectState
{
    kUnselect,
    kSelect,
}
