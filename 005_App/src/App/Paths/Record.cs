/*
 * Pairs two PathEntry values, Primary and Secondary, with the settings that go with them: a range,
 * a tolerance, offset and limit settings, a path style and a transform. All state sits in private
 * fields behind virtual pass-through properties, with no check that the pair or its settings
 * agree.
 */
using Analytics;
using Annotations;
using App.Families;
using App.Settings;
using Shared;
using Storage;
using Transforms;

namespace App.Paths
{
    using System.Diagnostics;

    public class Record : Core.RecordBase, ITrackable, IConfigurable, Core.IDescribable, ICacheable, IFamilyPair<PathEntry>, Core.IProperties, IStorable
    {
        public virtual PathEntry Primary
        {
            get => primary;
            set => primary = value;
        }

        /// <summary>
        /// Primary and Secondary have no initialiser, so both hold their type's default until
        /// assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PathEntry primary;

        public virtual PathEntry Secondary
        {
            get => secondary;
            set => secondary = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PathEntry secondary;

        public virtual IElementData Range
        {
            get => range;
            set => range = value;
        }

        /// <summary>
        /// Range, Anchor, Bounds and Transform all start null, so a fresh Record has none of these
        /// set and consumers must handle null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IElementData range = null;

        [Monitored]
        public virtual double Tolerance
        {
            get => tolerance;
            set => tolerance = value;
        }

        /// <summary>
        /// Tolerance starts at 0 and is stored without validation, so a negative value set by a
        /// caller is kept as is.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double tolerance = 0;

        public virtual OffsetSettings Anchor
        {
            get => anchor;
            set => anchor = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OffsetSettings anchor = null;

        public virtual PathStyle Kind
        {
            get => kind;
            set => kind = value;
        }

        /// <summary>
        /// Kind starts at PathStyle.Value0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PathStyle kind = PathStyle.Value0;

        public virtual LimitSettings Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LimitSettings bounds = null;

        public virtual TransformInfo Transform
        {
            get => transform;
            set => transform = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TransformInfo transform = null;
    }
}
