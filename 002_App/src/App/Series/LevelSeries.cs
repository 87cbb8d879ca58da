using System.Diagnostics;

namespace App.Series
{
    /// <summary>
    /// Series with a numeric threshold, an accent, ItemRecord entries, a line style and an active
    /// flag.
    /// </summary>
    public class LevelSeries :
        x6a2cd1f8a574f009.DataEntityBase,
        IEntityCollection<xd976920652bbdd67.ItemRecord>,
        x6a2cd1f8a574f009.IDescribed,
        x6a2cd1f8a574f009.IIdentified,
        IPersistable
    {
        /// <summary>
        /// Threshold starts at zero and accepts any double, negative or NaN included.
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
        /// Accent has no initializer and stays null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelledItem accent;
        public virtual LabelledItem Accent
        {
            get => accent;
            set => accent = value;
        }

        /// <summary>
        /// Entries starts empty and non-null, but the setter accepts null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private x6a2cd1f8a574f009.ObservableList<xd976920652bbdd67.ItemRecord> entries = 
            new x6a2cd1f8a574f009.ObservableList<xd976920652bbdd67.ItemRecord>();
        public virtual x6a2cd1f8a574f009.ObservableList<xd976920652bbdd67.ItemRecord> Entries
        {
            get => entries;
            set => entries = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineStyle display = LineStyle.Solid;
        public virtual LineStyle Display
        {
            get => display;
            set => display = value;
        }
        /// <summary>
        /// Inactive by default until IsActive is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isActive = false;
        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }
    }
}
