/*
 * Holds a shared count of HTTP errors in one public static field.
 */
namespace GameMessages
{
    public static class GameHttpError
    {
        public static int HttpErrorCount;
    }
}
