/*
 * Ad scenes numbered from zero in written order; EMPTY is the default.
 */
namespace GameMessages
{
    public enum AdScene
    {
        EMPTY,
        STORE,
        BOTTLE,
        LOGINAWARD,
        LUCKYTOYAD,
        GETFREESKIN,
        GETFREEAWARD,
        TAG_ENDLESS_REVIVE,
        TAG_SUMMARY_GOLD_MULTIPLE,
    }
}
