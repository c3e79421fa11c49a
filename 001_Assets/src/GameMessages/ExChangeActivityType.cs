/*
 * MyExchange, the only member, is 0, the default.
 */
namespace GameMessages
{
    public enum ExChangeActivityType
    {
        MyExchange,
    }
}
