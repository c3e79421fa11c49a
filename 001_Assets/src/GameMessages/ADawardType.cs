/*
 * Ad reward kinds; they are numbered from zero in the order written, so inserting one renumbers
 * the rest.
 */
namespace GameMessages
{
    public enum ADawardType
    {
        AD_DOUBLE_GOLD,
        AD_LOGINAWARD,
        AD_LUCKYTOY,
        AD_BOTTLE,
        AD_INFINTE_RELIVE,
        AD_FREEMODE_SKIN,
        AD_SUMMARY_GOLD,
        AD_SUMMARY_DIAMOND,
        AD_BATTLE_BUFF,
        AD_BATTLE_BUFF_BY_GOLD,
        AD_WEEKEND_GOLD,
    }
}
