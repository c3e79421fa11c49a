/*
 * Store kinds numbered 0 to 2: Select, MyGift, then SUGAR_BEAN.
 */
namespace GameMessages
{
    public enum StoreType
    {
        Select,
        MyGift,
        SUGAR_BEAN,
    }
}
