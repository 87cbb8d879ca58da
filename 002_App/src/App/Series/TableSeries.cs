/*
 * Holds one table series as a weight map, a fill style, a palette, a list of TagRecord entries, a
 * line style and a lock flag, each exposed through a virtual property over a private field hidden
 * from the debugger. Unlike the other series it collects TagRecord rather than ItemRecord, and its
 * line style starts Dashed.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Series
{
    public class TableSeries : 
        ModelBases.DataEntityBase,
        IEntityCollection<RecordTypes.TagRecord>,
        ModelBases.IDescribed,
        ModelBases.IIdentified,
        IPersistable
    {
        /// <summary>
        /// Weights has no initializer and reads null until assigned; keys match only by exact
        /// double equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<double, double> weights;
        [Geometry.Metadata.ValueSet33]
        public virtual Dictionary<double, double> Weights
        {
            get => weights;
            set => weights = value;
        }

        /// <summary>
        /// FillStyle has no initializer, so it holds its type's default until set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FillStyle fillStyle;
        public virtual FillStyle FillStyle
        {
            get => fillStyle;
            set => fillStyle = value;
        }

        /// <summary>
        /// Palette reads null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelledItem palette;
        public virtual LabelledItem Palette
        {
            get => palette;
            set => palette = value;
        }

        /// <summary>
        /// Records starts empty, so records can be added without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ModelBases.ObservableList<RecordTypes.TagRecord> records = 
            new ModelBases.ObservableList<RecordTypes.TagRecord>();
        /// <summary>
        /// Assigning Records replaces the list and accepts null; earlier holders keep the old
        /// instance.
        /// </summary>
        public virtual ModelBases.ObservableList<RecordTypes.TagRecord> Records
        {
            get => records;
            set => records = value;
        }

        /// <summary>
        /// Dashed is the default here, whereas the other series start Solid.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineStyle display = LineStyle.Dashed;
        public virtual LineStyle Display
        {
            get => display;
            set => display = value;
        }
        /// <summary>
        /// No setter in this class reads IsLocked, so a locked series still accepts new values
        /// through these properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;
        public virtual bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }
    }
}
