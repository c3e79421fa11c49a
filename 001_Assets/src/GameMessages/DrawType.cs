/*
 * Draw kinds numbered 0 to 5; Free is the default.
 */
namespace GameMessages
{
    public enum DrawType
    {
        Free,
        Single,
        Multiple,
        TenFree,
        CoinFree,
        CoinSingle,
    }
}
