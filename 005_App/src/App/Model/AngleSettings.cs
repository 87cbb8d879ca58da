/*
 * Holds four editable angle-related values with fixed starting values; each public property is a
 * virtual pass-through to a private backing field with no validation, so whatever a caller assigns
 * is exactly what is read back.
 */
using Newtonsoft.Json;
using Geometry;
using Core;

namespace App.Model
{
    public class AngleSettings : RecordBase
    {
        public virtual StatusKind Kind
        {
            get => kind;
            set => kind = value;
        }

        public virtual double Offset
        {
            get => offset;
            set => offset = value;
        }

        public virtual double Radius
        {
            get => radius;
            set => radius = value;
        }

        public virtual double Angle
        {
            get => angle;
            set => angle = value;
        }

        /// <summary>
        /// The backing fields are hidden from debugger variable windows, so only the properties
        /// show there; a new instance starts with Kind at Value4, Offset at 0, Radius at 2 and
        /// Angle at the literal given below.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private StatusKind kind
            = StatusKind.Value4;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double offset
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double radius
            = 2;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double angle
            = 2.0943951023931953;
    }
}
