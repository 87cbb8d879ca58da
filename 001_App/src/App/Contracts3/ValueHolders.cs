/*
 * Defines generic holders for one to ten values, each slot typed by its own type parameter and
 * named by its ordinal, with every class implementing both IRecord and ArrayValue. No slot has an
 * initializer, so each starts at its type's default: a PairHolder<int, string> begins with First 0
 * and Second null. The holders share no base class or state and differ only in the number of type
 * parameters and slots.
 */
namespace App.Contracts3
{
    /// <summary>
    /// The one-value holder names its slot Value, while every larger holder begins at First, so
    /// this case cannot be read through a First property like the rest.
    /// </summary>
    public class ValueHolder<T1> : IRecord, ArrayValue
    {
        public virtual T1 Value { get; set; }
    }

    /// <summary>
    /// Each slot is set on its own, and an unset one keeps its default, such as 0 for an int slot.
    /// </summary>
    public class PairHolder<T1, T2> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
    }

    public class TripleHolder<T1, T2, T3> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
    }

    public class QuadHolder<T1, T2, T3, T4> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
    }

    public class QuintHolder<T1, T2, T3, T4, T5> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
    }

    public class SextHolder<T1, T2, T3, T4, T5, T6> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
        public virtual T6 Sixth { get; set; }
    }

    public class SeptHolder<T1, T2, T3, T4, T5, T6, T7> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
        public virtual T6 Sixth { get; set; }
        public virtual T7 Seventh { get; set; }
    }

    /// <summary>
    /// The values live in separate properties rather than in an array, which also holds for every
    /// other holder here.
    /// </summary>
    public class OctHolder<T1, T2, T3, T4, T5, T6, T7, T8> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
        public virtual T6 Sixth { get; set; }
        public virtual T7 Seventh { get; set; }
        public virtual T8 Eighth { get; set; }
    }

    public class NonaHolder<T1, T2, T3, T4, T5, T6, T7, T8, T9> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
        public virtual T6 Sixth { get; set; }
        public virtual T7 Seventh { get; set; }
        public virtual T8 Eighth { get; set; }
        public virtual T9 Ninth { get; set; }
    }

    /// <summary>
    /// The largest holder in the file has ten slots, First through Tenth, each typed on its own by
    /// T1 to T10, so int, string and double values can sit side by side.
    /// </summary>
    public class DecaHolder<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : IRecord, ArrayValue
    {
        public virtual T1 First { get; set; }
        public virtual T2 Second { get; set; }
        public virtual T3 Third { get; set; }
        public virtual T4 Fourth { get; set; }
        public virtual T5 Fifth { get; set; }
        public virtual T6 Sixth { get; set; }
        public virtual T7 Seventh { get; set; }
        public virtual T8 Eighth { get; set; }
        public virtual T9 Ninth { get; set; }
        public virtual T10 Tenth { get; set; }
    }
}
