/*
 * Marks applied to a message, numbered 0 for Like to 4 for OpenMore.
 */
namespace GameMessages
{
    public enum MessageMarkType
    {
        Like,
        SetTop,
        CancelTop,
        Delete,
        OpenMore,
    }
}
