/*
 * Tags: CLICK_AD_RELIVE is 0 and VIEW_AD_RELIVE is 1.
 */
namespace GameMessages
{
    public enum EventTag
    {
        CLICK_AD_RELIVE,
        VIEW_AD_RELIVE,
    }
}
