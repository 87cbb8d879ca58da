using System.Collections.Generic;
using App.Contracts3;

namespace Diagnostics
{
    // Holder and record factories the compute actions (App.Actions) call.
    public static partial class ArgumentInvoker
    {
        public static PairHolder<T1, T2> CreatePair<T1, T2>(T1 first, T2 second) =>
            new PairHolder<T1, T2> { First = first, Second = second };

        public static QuadHolder<T1, T2, T3, T4> Create<T1, T2, T3, T4>(T1 first, T2 second, T3 third, T4 fourth) =>
            new QuadHolder<T1, T2, T3, T4> { First = first, Second = second, Third = third, Fourth = fourth };

        public static DecaHolder<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> Create<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(
            T1 first, T2 second, T3 third, T4 fourth, T5 fifth, T6 sixth, T7 seventh, T8 eighth, T9 ninth, T10 tenth) =>
            new DecaHolder<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
            {
                First = first, Second = second, Third = third, Fourth = fourth, Fifth = fifth,
                Sixth = sixth, Seventh = seventh, Eighth = eighth, Ninth = ninth, Tenth = tenth
            };

        /// <summary>
        /// A record named <paramref name="name"/> whose values are keyed by the names, paired in
        /// order (the shorter list decides how many); null lists give a record without values.
        /// </summary>
        public static IRecord BuildRecord(List<string> names, List<object> values, string name)
        {
            var record = new DefaultEntity { Name = name, Extras = new Dictionary<string, object>() };
            if (names == null || values == null)
                return record;
            for (int index = 0; index < names.Count && index < values.Count; index++)
                record.Extras[names[index]] = values[index];
            return record;
        }
    }
}
