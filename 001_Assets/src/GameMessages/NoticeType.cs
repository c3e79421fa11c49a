/*
 * Notice content kinds, in order: Text 0, Graphics 1, Mixture 2.
 */
namespace GameMessages
{
    public enum NoticeType
    {
        Text,
        Graphics,
        Mixture,
    }
}
