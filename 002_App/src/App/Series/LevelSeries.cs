/*
 * Holds one level series as a threshold, an accent, a list of ItemRecord entries, a line style and
 * an active flag, each exposed through a virtual property over a private field hidden from the
 * debugger. No member reads another, so the values change independently.
 */
using System.Diagnostics;

namespace App.Series
{
    public class LevelSeries :
        ModelBases.DataEntityBase,
        IEntityCollection<RecordTypes.ItemRecord>,
        ModelBases.IDescribed,
        ModelBases.IIdentified,
        IPersistable
    {
        /// <summary>
        /// The explicit 0 matches the double default; the setter takes any value, NaN included.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double threshold = 0;
        [Geometry.Metadata.ValueSet33]
        public virtual double Threshold
        {
            get => threshold;
            set => threshold = value;
        }

        /// <summary>
        /// Accent has no initializer and reads null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelledItem accent;
        public virtual LabelledItem Accent
        {
            get => accent;
            set => accent = value;
        }

        /// <summary>
        /// Entries starts empty, so records can be added without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ModelBases.ObservableList<RecordTypes.ItemRecord> entries = 
            new ModelBases.ObservableList<RecordTypes.ItemRecord>();
        /// <summary>
        /// Assigning Entries replaces the list outright and accepts null, leaving earlier holders
        /// with the old instance.
        /// </summary>
        public virtual ModelBases.ObservableList<RecordTypes.ItemRecord> Entries
        {
            get => entries;
            set => entries = value;
        }

        /// <summary>
        /// A new level series draws Solid and is inactive until IsActive is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineStyle display = LineStyle.Solid;
        public virtual LineStyle Display
        {
            get => display;
            set => display = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isActive = false;
        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }
    }
}
