/*
 * Two flag enums: generation mode, either none or GC-optimized, and hotfix mode, either stateless
 * or stateful.
 */
namespace XLua
{
    public enum GenFlag
    {
        No,
        GCOptimize,
    }

    public enum HotfixFlag
    {
        Stateless,
        Stateful,
    }
}
