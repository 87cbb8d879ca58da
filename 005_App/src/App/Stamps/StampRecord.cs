/*
 * Read-only describable stamp contract: a label, a three-member kind and the DateTime at which it
 * was stamped.
 */
using System;

namespace App.Stamps
{
    public interface IStampRecord : Core.IDescribable
    {
        string Label
        {
            get;
        }
        StampKind Kind
        {
            get;
        }
        DateTime Stamped
        {
            get;
        }
    }

    public enum StampKind
    {
        Value0,
        Value1,
        Value2
    }
}
