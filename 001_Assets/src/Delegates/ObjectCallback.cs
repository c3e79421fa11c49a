/*
 * Handler type for callbacks that pass back one value of type T.
 */
namespace Delegates
{
    public delegate void ObjectCallback<T>(T obj);
}
