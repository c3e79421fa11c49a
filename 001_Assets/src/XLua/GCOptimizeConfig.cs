/*
 * Configuration interface that exposes a type list and extra property names for each type.
 */
using System.Collections.Generic;
using System;

namespace XLua
{
    public interface GCOptimizeConfig
    {
        List<Type> TypeList { get; }

        Dictionary<Type, List<string>> AdditionalProperties { get; }
    }
}
