/*
 * Abstract base for the simpler record family: a first key, a second key, a rank and a weight, set
 * once by the constructor and exposed through virtual getters. It also supplies the CompareTo that
 * orders every subclass.
 */
#pragma warning disable

using System;
using Newtonsoft.Json;
using Annotations5;

namespace Analytics.Records
{
    public abstract class RecordBase : IDescribed, IFieldLike, IComparableSample
    {
        private readonly IComparable _firstKey;
        private readonly IComparable _secondKey;
        private readonly int _rank;
        private readonly double _weight;

        public virtual IComparable FirstKey { get { return _firstKey; } }

        public virtual IComparable SecondKey { get { return _secondKey; } }

        public virtual int Rank { get { return _rank; } }

        public virtual double Weight { get { return _weight; } }

        /// <summary>
        /// Compares FirstKey, SecondKey, Rank, then Weight. For example, with equal keys, ranks 3
        /// and 5 give a negative result, so Weight is read only when ranks also tie. A
        /// non-RecordBase sample is ordered by type name, and a null obj or a null key on this
        /// record throws.
        /// </summary>
        public int CompareTo(IComparableSample obj)
        {
            var other = obj as RecordBase;
            if (other == null)
            {
                return GetType().Name.CompareTo(obj.GetType().Name);
            }

            var result = FirstKey.CompareTo(other.FirstKey);
            if (result == 0)
            {
                result = SecondKey.CompareTo(other.SecondKey);
                if (result == 0)
                {
                    result = Rank.CompareTo(other.Rank);
                    if (result != 0)
                    {
                        return result;
                    }

                    return Weight.CompareTo(other.Weight);
                }

                return result;
            }

            return result;
        }

        public RecordBase(IComparable firstKey, IComparable secondKey, int rank, double weight)
        {
            _firstKey = firstKey;
            _secondKey = secondKey;
            _rank = rank;
            _weight = weight;
        }
    }
}
