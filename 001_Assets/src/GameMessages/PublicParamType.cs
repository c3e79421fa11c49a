/*
 * Public parameter kinds numbered 0 to 2: DressLevel, DressRank, then MALLEABLE.
 */
namespace GameMessages
{
    public enum PublicParamType
    {
        DressLevel,
        DressRank,
        MALLEABLE,
    }
}
