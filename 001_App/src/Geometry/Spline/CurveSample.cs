/*
 * CurveSample ties a ControlFrame, a width and a height to one graph node, Origin16. Unlike the
 * spline parts, it is not an ISplinePart, and its constructor takes the node directly. The frame
 * and the sizes are readonly, but Origin16 can still be replaced later.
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
    public class CurveSample : App.Contracts3.EntityBase, App.Contracts3.IDescribed, App.Contracts3.IRecord
    {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node Origin16__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ControlFrame Frame__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Width__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double Height__BackingField;

        public virtual App.Graph2.Node Origin16 { get => Origin16__BackingField; set => Origin16__BackingField = value; }
        public virtual ControlFrame Frame { get => Frame__BackingField; }
        public virtual double Width { get => Width__BackingField; }
        public virtual double Height { get => Height__BackingField; }

        /// <summary>
        /// Arguments are stored as passed, and width and height get no range check.
        /// </summary>
        public CurveSample(App.Graph2.Node origin, ControlFrame frame, double width, double height)
        {
            // This goes through the virtual property rather than its field. An override of
            // Origin16 in a subclass therefore runs here, before that subclass's constructor body.
            this.Origin16 = origin;
            this.Frame__BackingField = frame;
            this.Width__BackingField = width;
            this.Height__BackingField = height;
        }
    }
}
