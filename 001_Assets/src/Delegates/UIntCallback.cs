/*
 * Handler type for callbacks that pass back a single uint.
 */
namespace Delegates
{
    public delegate void UIntCallback(uint value);
}
