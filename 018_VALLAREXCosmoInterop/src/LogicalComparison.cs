/*
 * Comparison operators as powers of two, so they combine bitwise: Minor | Null gives 257.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Flags]
    public enum LogicalComparison
    {
        Equal = 0, //"=",
        Minor = 1, //"<",
        MinorOrEqual = 2, //"<=",
        Maior = 4, //">",
        MaiorOrEqual = 8, //">=",
        NotEqual = 16, //"!=",
        Startswith = 32,
        Contains = 64,
        Like = 128,
        Null = 256,
        NotLike = 512
    }
}
