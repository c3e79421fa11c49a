/*
 * Red packet kinds, numbered in order: Single 0, Group 1, Union 2.
 */
namespace GameMessages
{
    public enum RedPacketType
    {
        Single,
        Group,
        Union,
    }
}
