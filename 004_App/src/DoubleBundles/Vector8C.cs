/*
 * Holds eight doubles that are fixed at construction and exposes each one through its own
 * read-only virtual property; the class never changes them afterwards.
 */
using App.Items;

namespace DoubleBundles
{
    public class Vector8C : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
    {
        /// <summary>
        /// These are readonly, so only the constructor can assign them.
        /// </summary>
        readonly double _first, _second, _third, _fourth, _fifth, _sixth, _seventh, _eighth;

        /// <summary>
        /// These getters are virtual, so an override may return something other than the stored
        /// field.
        /// </summary>
        [SingleOrder]
        public virtual double First => _first;

        [SingleOrder]
        public virtual double Second => _second;

        [SingleOrder]
        public virtual double Third => _third;

        [SingleOrder]
        public virtual double Fourth => _fourth;

        [SingleOrder]
        public virtual double Fifth => _fifth;

        [SingleOrder]
        public virtual double Sixth => _sixth;

        [SingleOrder]
        public virtual double Seventh => _seventh;

        [SingleOrder]
        public virtual double Eighth => _eighth;

        /// <summary>
        /// Arguments map by position with no checks: new Vector8C(1, 2, 3, 4, 5, 6, 7, 8) gives
        /// First 1 and Eighth 8.
        /// </summary>
        public Vector8C(double a, double b, double c, double d, double e, double f, double g, double h)
        {
            _first = a;
            _second = b;
            _third = c;
            _fourth = d;
            _fifth = e;
            _sixth = f;
            _seventh = g;
            _eighth = h;
        }
    }
}
