/*
 * ControlFrame groups three axis descriptors, each an App.Curves.INodeInfo, and CurveBand,
 * CurveEdge, CurveSample and CurveSegment take it as their frame. The constructor sets all three
 * once and they are exposed read-only, so a frame cannot be re-aimed after creation and a
 * different orientation needs a new instance.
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
    public partial class ControlFrame : App.Contracts3.EntityBase, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {

        /// <summary>
        /// This field is readonly like the other two axis fields, so only the constructor can
        /// assign it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly App.Curves.INodeInfo Xaxis__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly App.Curves.INodeInfo Yaxis__BackingField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly App.Curves.INodeInfo Zaxis__BackingField;

        public virtual App.Curves.INodeInfo Xaxis { get => Xaxis__BackingField; }
        public virtual App.Curves.INodeInfo Yaxis { get => Yaxis__BackingField; }
        public virtual App.Curves.INodeInfo Zaxis { get => Zaxis__BackingField; }

        /// <summary>
        /// The arguments map to X, Y and Z in that order and are stored exactly as passed, with no
        /// null check.
        /// </summary>
        public ControlFrame(App.Curves.INodeInfo xAxis, App.Curves.INodeInfo yAxis, App.Curves.INodeInfo zAxis)
        {
            this.Xaxis__BackingField = xAxis;
            this.Yaxis__BackingField = yAxis;
            this.Zaxis__BackingField = zAxis;
        }
    }
}
