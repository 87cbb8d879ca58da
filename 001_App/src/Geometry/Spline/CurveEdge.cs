/*
 * CurveEdge is a spline part (ISplinePart) described by a ControlFrame, six values (radius, inner,
 * outer, lead, trail and cap) and Start and End graph nodes. The frame and the values are fixed at
 * construction and can only be read afterwards. The constructor leaves the two nodes null; they
 * are set separately through their public setters.
 */
using System.Diagnostics;
using MathNet.Numerics.LinearAlgebra.Complex;
using MathNet.Numerics.LinearAlgebra.Double;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Mono.Reflection;
using MongoDB.Bson;
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Media;
using Geometry;
using Core.Models;
using App.Curves;
using Model.Nodes;

namespace Geometry.Spline
{
    public partial class CurveEdge : App.Contracts3.EntityBase, ISplinePart, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {

        /// <summary>
        /// The constructor leaves this field null, and it stays null until the Start setter runs.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Start__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node End__BackingField;

        /// <summary>
        /// This field is readonly, as are the six values below, so an edge keeps the frame it was
        /// built with.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ControlFrame Frame__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Radius__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Inner__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Outer__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Lead__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Trail__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Cap__BackingField;

        /// <summary>
        /// Start and End are the only members a caller can change after construction.
        /// </summary>
        public virtual App.Graph2.Node Start { get => Start__BackingField; set => Start__BackingField = value; }
        public virtual App.Graph2.Node End { get => End__BackingField; set => End__BackingField = value; }
        public virtual ControlFrame Frame { get => Frame__BackingField; }
        public virtual double Radius { get => Radius__BackingField; }
        public virtual double Inner { get => Inner__BackingField; }
        public virtual double Outer { get => Outer__BackingField; }
        public virtual double Lead { get => Lead__BackingField; }
        public virtual double Trail { get => Trail__BackingField; }
        public virtual double Cap { get => Cap__BackingField; }

        /// <summary>
        /// The parameter order differs from the field order. For example, new CurveEdge(f, 1, 2, 3,
        /// 4, 5, 6) gives Radius 1, Outer 2, Trail 3, Inner 4, Lead 5 and Cap 6. Positional calls
        /// must follow this signature rather than the order of the properties.
        /// </summary>
        public CurveEdge(ControlFrame frame, double radius, double outer, double trail, double inner, double lead, double cap)
        {
            // Values are stored as given, with no range, sign or null check.
            this.Frame__BackingField = frame;
            this.Radius__BackingField = radius;
            this.Inner__BackingField = inner;
            this.Outer__BackingField = outer;
            this.Lead__BackingField = lead;
            this.Trail__BackingField = trail;
            this.Cap__BackingField = cap;
        }
    }
}
