/*
 * Holds a maximum, defaulting to NaN, so < and > tests are false until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class MaximumHolder : Attribute2, IRecord
    {
        public virtual double Maximum { get; set; } = double.NaN;
    }
}
