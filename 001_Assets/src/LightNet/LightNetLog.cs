/*
 * Error codes for the network layer, starting at 1000.
 */
namespace LightNet
{
    public enum LightNetError{
        MSG_UNKNOWN = 1000,
        MSG_DESERIAL_FAILED = 1001
    }
}
