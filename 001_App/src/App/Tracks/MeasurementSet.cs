/*
 * Two plain record types implementing IRecord: a labelled group of value lists, and a named list
 * of samples. Each type exposes virtual properties over private fields, and those fields are
 * marked so the debugger does not display them, so only the properties appear when inspecting an
 * instance.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Tracks
{
    /// <summary>
    /// Holds five separate lists of doubles with no link between them. Nothing here keeps the lists
    /// the same length or in step, and each starts empty rather than null.
    /// </summary>
    public class MeasurementSet : IRecord
    {
        public virtual string Label { get => label; set => label = value; }
        public virtual List<double> MinValues { get => minValues; set => minValues = value; }
        public virtual List<double> MaxValues { get => maxValues; set => maxValues = value; }
        public virtual List<double> MeanValues { get => meanValues; set => meanValues = value; }
        public virtual List<double> StdDevValues { get => stdDevValues; set => stdDevValues = value; }
        public virtual List<double> Weights { get => weights; set => weights = value; }

        #region ns
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> minValues = new List<double>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> maxValues = new List<double>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> meanValues = new List<double>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> stdDevValues = new List<double>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> weights = new List<double>();

        #endregion
    }
    /// <summary>
    /// Pairs a list of samples with a series name. The setter stores the list reference it is
    /// given, so the caller and this record share that list.
    /// </summary>
    public class SeriesRecord : IRecord
    {
        public virtual List<double> Samples { get => samples; set => samples = value; }
        public virtual string SeriesName { get => seriesName; set => seriesName = value; }

        #region ns
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<double> samples = new List<double>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string seriesName = StringTable.Text010();

        #endregion
    }
}
