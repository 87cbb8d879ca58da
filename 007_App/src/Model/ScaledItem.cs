/*
 * Holds a source context, a scale, a weight and a bounds vector as plain virtual properties over
 * debugger-hidden fields. Unlike the graph items, it derives straight from ModelBase rather than
 * from GraphItem.
 */
#pragma warning disable 1591

namespace Model {
    using System.Diagnostics;

    public class ScaledItem : ModelBases.ModelBase {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SourceContext context = null;
        /// <summary>
        /// Scale and Weight start as NaN rather than 0, so an unset value can be told apart from
        /// zero; test it with double.IsNaN, because NaN == NaN is false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double scale = double.NaN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double weight = double.NaN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.DirectionVector bounds = null;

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

        public virtual ShapeModels.DirectionVector Bounds {
            get => bounds;
            set => bounds = value;
        }
    }
}
#pragma warning restore 1591
