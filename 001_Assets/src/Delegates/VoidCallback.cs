/*
 * Handler type for callbacks that take no arguments.
 */
namespace Delegates
{
    public delegate void VoidCallback();
}
