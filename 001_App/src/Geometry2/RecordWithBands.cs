/*
 * Adds two bounds, two sample arrays and a scale to the key, label and weight ordering from
 * SortKeyBase.
 */
using System;
using App.Contracts3;
using Geometry;

namespace Geometry2
{
    public class RecordWithBands : SortKeyBase, IDescribed, IRecord
    {
        public virtual double LowerBound { get; }
        public virtual double UpperBound { get; }
        public virtual Vector3[] LowerSamples { get; }
        public virtual Vector3[] UpperSamples { get; }
        public virtual double Scale { get; }
        /// <summary>
        /// Stores every argument as given, with no checks. The arrays are kept by reference, so
        /// later changes the caller makes to them show through LowerSamples and UpperSamples.
        /// </summary>
        public RecordWithBands(IComparable key, IComparable label, double weight, double lowerBound, double upperBound, Vector3[] lowerSamples, Vector3[] upperSamples, double scale) : base(key, label, weight)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
            LowerSamples = lowerSamples;
            UpperSamples = upperSamples;
            Scale = scale;
        }

    }
}
