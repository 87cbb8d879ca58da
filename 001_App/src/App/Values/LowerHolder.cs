/*
 * Holds a lower value, defaulting to NaN, so < and > tests are false until it is set.
 */
using App.Contracts3;

namespace App.Values
{
    public class LowerHolder : Attribute2, IRecord
    {
        public virtual double Lower { get; set; } = double.NaN;
    }
}
