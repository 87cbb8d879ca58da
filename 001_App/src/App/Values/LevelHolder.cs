/*
 * Holds one level as an attribute, defaulting to zero, not NaN.
 */
using App.Contracts3;

namespace App.Values
{
    public class LevelHolder : Attribute2, IRecord
    {
        public virtual double Level { get; set; } = 0;
    }
}
