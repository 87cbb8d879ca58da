/*
 * Fixed summary of a sample's spread: minimum, maximum, mean and the three quartiles, set once by
 * the constructor and exposed through get-only properties.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Ranges
{
    public class SampleStats : BaseNode, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [TriState]
        public virtual double Minimum { get; }
        [TriState]
        public virtual double Maximum { get; }
        [TriState]
        public virtual double Mean { get; }
        [ShortEntry]
        public virtual double LowerQuartile { get; }
        [ShortEntry]
        public virtual double Median { get; }
        [ShortEntry]
        public virtual double UpperQuartile { get; }
        /// <summary>
        /// Passes the first five arguments to the base node unchanged and stores the six statistics
        /// exactly as given; nothing here checks that minimum, quartiles, median and maximum are in
        /// order or recomputes them from data.
        /// </summary>
        public SampleStats(System.IComparable first, System.IComparable second, int count, double weight, AxisSet axes, double minimum, double maximum, double mean, double lowerQuartile, double median, double upperQuartile) : base(first, second, count, weight, axes)
        {
            Minimum = minimum;
            Maximum = maximum;
            Mean = mean;
            LowerQuartile = lowerQuartile;
            Median = median;
            UpperQuartile = upperQuartile;
        }
    }
}
