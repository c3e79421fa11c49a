/*
 * Button values numbered 0 to 2 in written order.
 */
namespace GameMessages
{
    public enum Button
    {
        SUMMARY_GOLD_MULTIPLE,
        SUMMARY_GOLD_AD_MULTIPLE,
        SUMMARY_DIAMOND_AD,
    }
}
