#pragma warning disable 1591

namespace Model {
    using System.Diagnostics;

    /// <summary>
    /// Holds a context, scale, weight and bounds; the numeric values start as NaN until they are
    /// set.
    /// </summary>
    public class ScaledItem : x6a2cd1f8a574f009.ModelBase {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SourceContext context = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double scale = double.NaN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double weight = double.NaN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.DirectionVector bounds = null;

        public virtual SourceContext Context {
            get => context;
            set => context = value;
        }

        public virtual double Scale {
            get => scale;
            set => scale = value;
        }

        public virtual double Weight {
            get => weight;
            set => weight = value;
        }

        public virtual x22e585460b2c5857.DirectionVector Bounds {
            get => bounds;
            set => bounds = value;
        }
    }
}
#pragma warning restore 1591
