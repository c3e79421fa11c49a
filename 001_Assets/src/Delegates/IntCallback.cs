/*
 * Handler type for callbacks that pass back a single int.
 */
namespace Delegates
{
    public delegate void IntCallback(int value);
}
