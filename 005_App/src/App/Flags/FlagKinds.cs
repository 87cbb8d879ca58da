/*
 * Five public kind enums (A to E), the public [Flags] FlagSet, and four internal enums, one of
 * which is the [Flags] InternalFlagSet.
 */
using System;

namespace App.Flags
{
    public enum FlagKindA
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum FlagKindB
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum FlagKindC
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4
    }

    public enum FlagKindD
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    /// <summary>
    /// Implicit numbering gives None 0, Value1 1 and Value2 2, so Value1 | Value2 is 3, which has
    /// no name of its own.
    /// </summary>
    [Flags]public enum FlagSet
    {
        None,
        Value1,
        Value2
    }

    /// <summary>
    /// With no access modifier this enum is internal, so it is visible only inside this assembly.
    /// </summary>
    enum InternalFlagA
    {
        Value0,
        Value1,
        Value2
    }

    public enum FlagKindE
    {
        Value0,
        Value1
    }

    enum InternalFlagB
    {
        Value0,
        Value1,
        Value2
    }

    /// <summary>
    /// The explicit powers of two keep combinations unambiguous: Value1 | Value4 is 5, and
    /// HasFlag(Value4) on that value is true.
    /// </summary>
    [Flags]enum InternalFlagSet
    {
        None = 0,
        Value1 = 1,
        Value2 = 2,
        Value4 = 4,
        Value8 = 8
    }

    enum InternalFlagC
    {
        Value0,
        Value1,
        Value2
    }
}
