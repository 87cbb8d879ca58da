/*
 * Holds a ratio, defaulting to NaN, so arithmetic yields NaN until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class RatioHolder : Attribute2, IRecord
    {
        public virtual double Ratio { get; set; } = double.NaN;
    }
}
