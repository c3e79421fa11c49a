/*
 * First-charge status, in order: NotRecharged is 0 and FirstPromotion is 1.
 */
namespace GameMessages
{
    public enum RechargeFirstChargeStatus
    {
        NotRecharged,
        FirstPromotion,
    }
}
