/*
 * Holds an offset, defaulting to NaN, so arithmetic yields NaN until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class OffsetHolder : Attribute2, IRecord
    {
        public virtual double Offset { get; set; } = double.NaN;
    }
}
