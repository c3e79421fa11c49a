/*
 * Numbered explicitly from 1 to 4; 0, the default, has no name.
 */
namespace GameMessages
{
    public enum ArrowType
    {
        Attack = 1,
        Gather = 2,
        Captain = 3,
        SnakeKing = 4,
    }
}
