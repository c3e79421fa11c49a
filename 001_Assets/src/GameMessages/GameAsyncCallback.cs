/*
 * A pair of handlers; GameAsyncSequence wraps both to chain its steps.
 */
namespace GameMessages
{
    public class GameAsyncCallback
    {
        public Delegates.VoidCallback onSuccess;
        public Delegates.VoidCallback onFailure;
    }
}
