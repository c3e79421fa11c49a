/*
 * Its one member is 1, so the default value 0 matches no name.
 */
namespace GameMessages
{
    public enum AccountShowStatus
    {
        DisableAccountAll = 1,
    }
}
