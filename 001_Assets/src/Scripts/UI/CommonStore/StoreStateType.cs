/// <summary>
/// CommonStoreUI's store state: CommonStoreType + 1.
/// </summary>
public enum StoreStateType
{
    None,
    ChooseStore,
    LottoryStore,
}
