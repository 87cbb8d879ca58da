/*
 * Holds one point series as a tint vector, a theme, a list of ItemRecord entries, a line style and
 * an enabled flag, each exposed through a virtual property over a private field hidden from the
 * debugger. No member reads another, so each value is set and read independently.
 */
using System.Diagnostics;

namespace App.Series
{
    public class PointSeries :
        ModelBases.DataEntityBase,
        IEntityCollection<RecordTypes.ItemRecord>,
        ModelBases.IDescribed,
        ModelBases.IIdentified,
        IPersistable
    {
        /// <summary>
        /// Tint starts as a newly constructed Vector3 rather than the type's default, so it is not
        /// null before first assignment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Shapes.Vector3 tint = new Geometry.Shapes.Vector3();
        [Geometry.Metadata.ValueSet24]
        public virtual Geometry.Shapes.Vector3 Tint
        {
            get => tint;
            set => tint = value;
        }

        /// <summary>
        /// Theme has no initializer and reads null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LabelledItem theme;
        public virtual LabelledItem Theme
        {
            get => theme;
            set => theme = value;
        }

        /// <summary>
        /// Items starts empty, so records can be added at once without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ModelBases.ObservableList<RecordTypes.ItemRecord> items = 
            new ModelBases.ObservableList<RecordTypes.ItemRecord>();
        /// <summary>
        /// Assigning Items swaps the whole list and accepts null; references to the old list keep
        /// pointing at it.
        /// </summary>
        public virtual ModelBases.ObservableList<RecordTypes.ItemRecord> Items
        {
            get => items;
            set => items = value;
        }

        /// <summary>
        /// A new point series draws Solid and is disabled until IsEnabled is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineStyle style = LineStyle.Solid;
        public virtual LineStyle Style
        {
            get => style;
            set => style = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }
}
