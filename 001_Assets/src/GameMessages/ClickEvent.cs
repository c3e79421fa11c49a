/*
 * Click events numbered 0 to 2 in written order.
 */
namespace GameMessages
{
    public enum ClickEvent
    {
        GET_FREE_SKIN_POP_UP,
        GET_FREE_TOY_POP_UP,
        WEEKEND_GIVEAWAY_CLICK,
    }
}
