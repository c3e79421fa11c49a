/*
 * Hook that converts non-primitive objects for JSON output and parsed values into a requested
 * Type.
 */
using System;
using SimpleJson.Reflection;

namespace SimpleJson
{
    public interface IJsonSerializerStrategy
    {
        bool SerializeNonPrimitiveObject(object input, out object output);
        object DeserializeObject(object value, Type type);
    }
}
