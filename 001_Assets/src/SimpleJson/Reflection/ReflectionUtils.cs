/*
 * Delegate shapes for reading and writing a member on a source object.
 */
namespace SimpleJson.Reflection
{
    public delegate object GetHandler(object source);
    public delegate void SetHandler(object source, object value);
}
