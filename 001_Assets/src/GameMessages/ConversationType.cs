/*
 * Conversation kinds: Channel is 0, Peer 1, Union 2.
 */
namespace GameMessages
{
    public enum ConversationType
    {
        Channel,
        Peer,
        Union,
    }
}
