/*
 * Holds an upper value, defaulting to NaN, so < and > tests are false until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class UpperHolder : Attribute2, IRecord
    {
        public virtual double Upper { get; set; } = double.NaN;
    }
}
