/*
 * Kinds of chat message: a flower, a photo or a game invite.
 */
namespace GameMessages
{
    public enum chatType
    {
        Flower,
        Photo,
        GameInvite,
    }
}
