/*
 * Holds one reading alongside a lower limit, an upper limit and a target vector, all as plain
 * properties with no checks; the Value property shares its storage with Context.
 */
namespace Diagram.Model
{
    public partial class RangeSettings : global::App.Contracts3.EntityBase
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Diagram.Model.Reading context;

        /// <summary>
        /// NaN marks a limit as unset, and every comparison with NaN is false, so callers must use
        /// double.IsNaN rather than less-than or greater-than to detect it; nothing keeps MinValue
        /// at or below MaxValue.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minValue = double.NaN;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maxValue = double.NaN;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Vector3 target;

        public virtual global::Diagram.Model.Reading Context
        {
            get => context;
            set => context = value;
        }

        // The tag placer reads a block entry's reading as Value.
        public virtual global::Diagram.Model.Reading Value
        {
            get => Context;
            set => Context = value;
        }

        public virtual double MinValue
        {
            get => minValue;
            set => minValue = value;
        }

        public virtual double MaxValue
        {
            get => maxValue;
            set => maxValue = value;
        }

        public virtual global::Geometry.Vector3 Target
        {
            get => target;
            set => target = value;
        }
    }
}
