/*
 * Holds a double amount typed by a schema entry parameter A that must have a parameterless
 * constructor; an explicit cast from double builds an instance carrying that value.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;

namespace Measurements3
{
    public partial class Quantity<A> : IWeighted, IRecord where A : SchemaEntryBase, new()
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount = 0;

        public virtual double Amount
        {
            get => amount;
            set => amount = value;
        }

        public static explicit operator Quantity<A>(double a) => new Quantity<A> { Amount = a };
    }
}
