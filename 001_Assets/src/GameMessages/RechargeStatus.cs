/*
 * Recharge status with one value: Open, which is 0 by default.
 */
namespace GameMessages
{
    public enum RechargeStatus
    {
        Open,
    }
}
