/*
 * An option name contract, a four-bit flags enum and a three-member choice enum.
 */
using System;

namespace App.Options
{
    public interface IOptionLabel
    {
        string Name
        {
            get;
        }
    }

    /// <summary>
    /// The values are powers of two, so Value1 | Value4 gives 5; no member is zero, so
    /// default(OptionFlags) has no name.
    /// </summary>
    [Flags]
    public enum OptionFlags
    {
        Value1 = 1,
        Value2 = 2,
        Value4 = 4,
        Value8 = 8
    }

    public enum OptionChoice
    {
        Value0,
        Value1,
        Value2
    }
}
