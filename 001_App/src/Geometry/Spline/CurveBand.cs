/*
 * CurveBand is a spline part (ISplinePart) defined by a ControlFrame, six distances (inset,
 * outset, top, bottom, left and right) and two graph nodes for where it starts and ends. The
 * constructor fixes the frame and the distances. Start and End stay null until a caller sets them,
 * and they can be reassigned at any time.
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
    public partial class CurveBand : App.Contracts3.EntityBase, ISplinePart, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {

        /// <summary>
        /// The constructor does not set this field, so it stays null until the Start setter runs.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Start__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node End__BackingField;

        /// <summary>
        /// This field is readonly like the six distances below, so a band keeps the frame it was
        /// built with.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ControlFrame Frame__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Inset__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Outset__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Top__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Bottom__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Left__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Right__BackingField;

        public virtual App.Graph2.Node Start { get => Start__BackingField; set => Start__BackingField = value; }
        public virtual App.Graph2.Node End { get => End__BackingField; set => End__BackingField = value; }
        public virtual ControlFrame Frame { get => Frame__BackingField; }
        public virtual double Inset { get => Inset__BackingField; }
        public virtual double Outset { get => Outset__BackingField; }
        public virtual double Top { get => Top__BackingField; }
        public virtual double Bottom { get => Bottom__BackingField; }
        public virtual double Left { get => Left__BackingField; }
        public virtual double Right { get => Right__BackingField; }

        /// <summary>
        /// The parameter order differs from the field order. For example, new CurveBand(f, 1, 2, 3,
        /// 4, 5, 6) gives Inset 1, Top 2, Left 3, Outset 4, Bottom 5 and Right 6. Positional calls
        /// must follow this signature, not the order of the properties.
        /// </summary>
        public CurveBand(ControlFrame frame, double inset, double top, double left, double outset, double bottom, double right)
        {
            // The frame and each distance are stored as given. No range or sign check is made, so
            // zero or negative values pass through.
            this.Frame__BackingField = frame;
            this.Inset__BackingField = inset;
            this.Outset__BackingField = outset;
            this.Top__BackingField = top;
            this.Bottom__BackingField = bottom;
            this.Left__BackingField = left;
            this.Right__BackingField = right;
        }
    }
}
