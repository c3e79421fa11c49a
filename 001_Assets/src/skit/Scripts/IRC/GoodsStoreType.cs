/// <summary>
/// The StoreType column of the goods table, as the sugar-bean store reads it
/// (the same numbers as GameMessages.StoreType).
/// </summary>
public enum GoodsStoreType
{
    GS_SugarBean = (int)GameMessages.StoreType.SUGAR_BEAN,
}
