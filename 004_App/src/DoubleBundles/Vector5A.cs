/*
 * Holds five doubles that are fixed at construction and exposes each one through its own read-only
 * virtual property; the class never changes them afterwards.
 */
using App.Items;

namespace DoubleBundles
{
    public class Vector5A : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
    {
        readonly double _first, _second, _third, _fourth, _fifth;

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

        /// <summary>
        /// Arguments map by position, a to First through e to Fifth, with no checks, so NaN or
        /// infinity is stored as given.
        /// </summary>
        public Vector5A(double a, double b, double c, double d, double e)
        {
            _first = a;
            _second = b;
            _third = c;
            _fourth = d;
            _fifth = e;
        }
    }
}
