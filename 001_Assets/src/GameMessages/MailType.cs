/*
 * Mail kinds, numbered in order: Text is 0 and Enclosure is 1.
 */
namespace GameMessages
{
    public enum MailType
    {
        Text,
        Enclosure,
    }
}
