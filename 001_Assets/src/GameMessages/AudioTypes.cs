/*
 * Audio kinds: Chat is 0, the default, and Space is 1.
 */
namespace GameMessages
{
    public enum AudioTypes
    {
        Chat,
        Space,
    }
}
