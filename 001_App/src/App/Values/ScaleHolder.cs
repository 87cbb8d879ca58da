/*
 * Holds a scale, defaulting to NaN, so arithmetic yields NaN until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class ScaleHolder : Attribute2, IRecord
    {
        public virtual double Scale { get; set; } = double.NaN;
    }
}
