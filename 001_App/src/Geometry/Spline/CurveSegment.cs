/*
 * CurveSegment is a spline part (ISplinePart) built from a ControlFrame and eight numbers: depth,
 * scale, spread, tilt, roll, gain, width and height. It links to three graph nodes: Origin17,
 * Pivot and Anchor. The frame and the numbers are readonly and set once by the constructor. The
 * three nodes are not constructor arguments, so they start null and are assigned through their
 * setters.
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
    public class CurveSegment : App.Contracts3.EntityBase, ISplinePart, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {

        /// <summary>
        /// Origin17, Pivot and Anchor are mutable and the constructor does not touch them, so each
        /// is null until set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Origin17__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Pivot__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Anchor__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Width__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Height__BackingField;

        /// <summary>
        /// This field is readonly, like every numeric field here, so a segment keeps its frame for
        /// its whole life.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ControlFrame Frame__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Depth__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Scale__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Spread__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Tilt__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Roll__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Gain__BackingField;

        /// <summary>
        /// These setters let the nodes be swapped after construction. The accessors are virtual, so
        /// a subclass can intercept them.
        /// </summary>
        public virtual App.Graph2.Node Origin17 { get => Origin17__BackingField; set => Origin17__BackingField = value; }
        public virtual App.Graph2.Node Pivot { get => Pivot__BackingField; set => Pivot__BackingField = value; }
        public virtual App.Graph2.Node Anchor { get => Anchor__BackingField; set => Anchor__BackingField = value; }
        public virtual double Width { get => Width__BackingField; }
        public virtual double Height { get => Height__BackingField; }
        public virtual ControlFrame Frame { get => Frame__BackingField; }
        public virtual double Depth { get => Depth__BackingField; }
        public virtual double Scale { get => Scale__BackingField; }
        public virtual double Spread { get => Spread__BackingField; }
        public virtual double Tilt { get => Tilt__BackingField; }
        public virtual double Roll { get => Roll__BackingField; }
        public virtual double Gain { get => Gain__BackingField; }

        /// <summary>
        /// The parameter order differs from the field order. For example, new CurveSegment(f, 1, 2,
        /// 3, 4, 5, 6, 7, 8) gives Depth 1, Spread 2, Roll 3, Scale 4, Tilt 5, Gain 6, Width 7 and
        /// Height 8. Positional calls must match this signature, not the order of the properties.
        /// </summary>
        public CurveSegment(ControlFrame frame, double depth, double spread, double roll, double scale, double tilt, double gain, double width, double height)
        {
            // Each value is stored as passed, with no range, sign or null check.
            this.Frame__BackingField = frame;
            this.Depth__BackingField = depth;
            this.Scale__BackingField = scale;
            this.Spread__BackingField = spread;
            this.Tilt__BackingField = tilt;
            this.Roll__BackingField = roll;
            this.Gain__BackingField = gain;
            this.Width__BackingField = width;
            this.Height__BackingField = height;
        }
    }
}
