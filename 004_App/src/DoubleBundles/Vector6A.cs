/*
 * Holds six doubles that are fixed at construction and exposes each one through its own read-only
 * virtual property; the class never changes them afterwards.
 */
using App.Items;

namespace DoubleBundles
{
    public class Vector6A : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
    {
        /// <summary>
        /// These are readonly, so only the constructor can assign them.
        /// </summary>
        readonly double _first, _second, _third, _fourth, _fifth, _sixth;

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

        /// <summary>
        /// Arguments map by position, a to First through f to Sixth, with no checks, so NaN or
        /// infinity is stored as given.
        /// </summary>
        public Vector6A(double a, double b, double c, double d, double e, double f)
        {
            _first = a;
            _second = b;
            _third = c;
            _fourth = d;
            _fifth = e;
            _sixth = f;
        }
    }
}
