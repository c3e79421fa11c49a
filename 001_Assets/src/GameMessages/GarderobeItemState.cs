/*
 * States of a wardrobe item, numbered 0 to 3 in declared order.
 */
namespace GameMessages
{
    public enum GarderobeItemState
    {
        UnUsedNewSkin,
        SkinCanUpgrade,
        ConditionCanComposite,
        UnusedNewPendant,
    }
}
