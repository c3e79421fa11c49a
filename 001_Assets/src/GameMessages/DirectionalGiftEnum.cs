/*
 * Gift kinds numbered 0 to 4 in written order.
 */
namespace GameMessages
{
    public enum DirectionalGiftEnum
    {
        Login,
        LuckyToy,
        RandomStore,
        Evolution,
        FirstRecharge,
    }
}
