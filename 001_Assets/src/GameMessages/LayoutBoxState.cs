/*
 * Layout box states: None is 0, then five item kinds numbered 1 to 5.
 */
namespace GameMessages
{
    public enum LayoutBoxState
    {
        None,
        Charm,
        Pendant,
        Ornament,
        TailPipe,
        Wing,
    }
}
