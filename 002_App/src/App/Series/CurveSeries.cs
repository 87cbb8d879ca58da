/*
 * Holds one series as a point map, a theme, a list of ItemRecord entries, a line style and a
 * visibility flag, each exposed through a virtual property over a private field hidden from the
 * debugger. No member reads another, so the values change independently and nothing is recomputed.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Series
{
    public class CurveSeries : 
        ModelBases.DataEntityBase,
        IEntityCollection<RecordTypes.ItemRecord>,
        ModelBases.IDescribed,
        ModelBases.IIdentified,
        IPersistable
    {
        /// <summary>
        /// Points has no initializer, so it reads null until a dictionary is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<double, double> points;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelledItem theme;

		/// <summary>
		/// Keys are compared by exact double equality, so 0.1 + 0.2 and 0.3 become two separate
		/// keys.
		/// </summary>
		[Geometry.Metadata.ValueSet33]
        public virtual Dictionary<double, double> Points
        {
            get => points;
            set => points = value;
        }
        public virtual LabelledItem Theme
        {
            get => theme;
            set => theme = value;
        }

        /// <summary>
        /// Items starts as an empty list, so callers can add records at once without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ModelBases.ObservableList<RecordTypes.ItemRecord> items = 
            new ModelBases.ObservableList<RecordTypes.ItemRecord>();
        /// <summary>
        /// The setter swaps the whole list and accepts null; anyone holding the old list keeps that
        /// instance.
        /// </summary>
        public virtual ModelBases.ObservableList<RecordTypes.ItemRecord> Items
        {
            get => items;
            set => items = value;
        }

        /// <summary>
        /// A new series draws Solid and starts hidden until IsVisible is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineStyle style = LineStyle.Solid;
        public virtual LineStyle Style
        {
            get => style;
            set => style = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;
        public virtual bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }
    }
}
