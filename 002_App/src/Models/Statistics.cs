/*
 * Holds a set of summary statistics as independent numeric properties on top of DataEntityBase.
 * Nothing here computes them: each property only stores whatever value a caller assigns. Values
 * that usually relate to each other, such as variance and standard deviation or the quartiles and
 * median, are kept in separate fields and never recalculated or compared. A new instance reports 0
 * for every statistic, which looks the same as a real result of zero.
 */
using Entities;

namespace Models
{
    public class Statistics : DataEntityBase, IStatistical, IDescribed, IIdentified, IAttributed
    {
        public virtual double Mean
        {
            get => mean;
            set => mean = value;
        }

        /// <summary>
        /// StdDev and Variance are separate fields; setting Variance to 4 leaves StdDev as it was
        /// rather than making it 2.
        /// </summary>
        public virtual double StdDev
        {
            get => stdDev;
            set => stdDev = value;
        }

        /// <summary>
        /// No ordering is enforced among Q1, Median and Q3, or between P10 and P90; Q1 10 with Q3 3
        /// is stored as given.
        /// </summary>
        public virtual double Median
        {
            get => median;
            set => median = value;
        }

        public virtual double Skewness
        {
            get => skewness;
            set => skewness = value;
        }

        public virtual double Kurtosis
        {
            get => kurtosis;
            set => kurtosis = value;
        }

        /// <summary>
        /// Range is stored, not derived from other values, so it stays 0 unless assigned.
        /// </summary>
        public virtual double Range
        {
            get => range;
            set => range = value;
        }

        public virtual double Q1
        {
            get => q1;
            set => q1 = value;
        }

        public virtual double Q3
        {
            get => q3;
            set => q3 = value;
        }

        public virtual double P10
        {
            get => p10;
            set => p10 = value;
        }

        public virtual double P90
        {
            get => p90;
            set => p90 = value;
        }

        /// <summary>
        /// Negative values are accepted, since the setter writes the value straight into the field.
        /// </summary>
        public virtual double Variance
        {
            get => variance;
            set => variance = value;
        }

        public virtual double Entropy
        {
            get => entropy;
            set => entropy = value;
        }

        /// <summary>
        /// Sum is separate from Mean; with no count field here, one cannot be recovered from the
        /// other on this object.
        /// </summary>
        public virtual double Sum
        {
            get => sum;
            set => sum = value;
        }

        #region Definición Variables

        /// <summary>
        /// Every backing field starts at 0 and is hidden from debugger windows, so the debugger
        /// shows the statistics only through their properties.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double mean = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double stdDev = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double median = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double skewness = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double kurtosis = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double range = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double q1 = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double q3 = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double p10 = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double p90 = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double variance = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double entropy = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double sum = 0d;

        #endregion
    }
}
