/*
 * Holds a minimum, defaulting to NaN, so < and > tests are false until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class MinimumHolder : Attribute2, IRecord
    {
        public virtual double Minimum { get; set; } = double.NaN;
    }
}
