/*
 * Configuration interface that exposes the types listed for reflection use.
 */
using System.Collections.Generic;
using System;

namespace XLua
{
    public interface ReflectionConfig
    {
        List<Type> ReflectionUse { get; }
    }
}
