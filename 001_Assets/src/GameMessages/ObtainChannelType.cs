/*
 * Obtain channel kinds, numbered from Pendant as 0 through TailPipe as 4.
 */
namespace GameMessages
{
    public enum ObtainChannelType
    {
        Pendant,
        PendantAndPackage,
        Ornament,
        Wings,
        TailPipe,
    }
}
