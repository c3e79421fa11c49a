/*
 * Handler type for callbacks that pass back two typed values.
 */
namespace Delegates
{
    public delegate void ObjectCallback2<T1, T2>(T1 obj1, T2 obj2);
}
