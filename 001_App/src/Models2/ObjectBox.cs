/*
 * Wraps one value of any type; value types are boxed on set and need a cast or unboxing when read
 * back.
 */
using MongoDB.Bson;

namespace Models2
{
    public class ObjectBox : App.Contracts3.EntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object boxedValue;

        public virtual object Value
        {
            get => boxedValue;
            set => boxedValue = value;
        }
    }
}
