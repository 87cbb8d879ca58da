/*
 * Holds a double Amount tagged by a descriptor type A; an explicit cast from double builds a new
 * instance, so (Measure<Plain>)2.5 yields one whose Amount is 2.5.
 */
using App.Descriptors;

namespace App.Measures
{
    public class Measure<A> : MeasureBase, IEntity where A : Descriptor, new()
    {
        public virtual double Amount { get; set; }

        public static explicit operator Measure<A>(double amount)
        {
            return new Measure<A> { Amount = amount };
        }
    }
}
