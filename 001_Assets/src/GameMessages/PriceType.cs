namespace GameMessages
{
    /// <summary>
    /// Only value 3 is named in this enum.
    /// </summary>
    public enum PriceType
    {
        // the goods price type that the global PriceType calls AD (gold is 1 and diamonds 2 in CommonGoodsConfirmUI)
        Ad = 3,
    }
}
