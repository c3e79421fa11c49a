/*
 * A mail's status, from Unread as 0 through Deleted as 3.
 */
namespace GameMessages
{
    public enum MailStatus
    {
        Unread,
        ReadUnclaimed,
        ReadClaimed,
        Deleted,
    }
}
