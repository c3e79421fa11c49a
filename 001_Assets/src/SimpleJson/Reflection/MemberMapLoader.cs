/*
 * Callback that fills the given member map dictionary for one type.
 */
using System;

namespace SimpleJson.Reflection
{
    public delegate void MemberMapLoader(Type type, SafeDictionary<string, CacheResolver.MemberMap> memberMaps);
}
