/*
 * Ad positions; GoodsBuy, the only member, is 0.
 */
namespace GameMessages
{
    public enum AdPosition
    {
        GoodsBuy,
    }
}
