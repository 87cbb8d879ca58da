/*
 * Groups a scenario's values: Point2 handles, grip and lever, entry, exit, start and finish boxes,
 * header and footer segments, a bond polyline, a step list, a skin index node and a numeric
 * Duration. Each property only stores and returns its field. Apart from Steps, every reference
 * member starts null, so a new Scenario is mostly empty until callers fill it.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace Model
{
    /// <summary>
    /// Implements IValued rather than deriving from EntityBase, as GraphNode and Workspace do, so
    /// it carries none of that base's members.
    /// </summary>
    public class Scenario : App.Core.IValued
    {
        #region 属性设置
        public virtual Geometry.Model.Point2 PrimaryHandle { get => primaryHandle; set => primaryHandle = value; }
        public virtual Indexing.Node Skin { get => skin; set => skin = value; }
        public virtual Geometry.Model.BoundingBox Entry { get => entry; set => entry = value; }
        public virtual Geometry.Model.BoundingBox Exit { get => exit; set => exit = value; }
        public virtual Geometry.Model.Polyline Bond { get => bond; set => bond = value; }
        /// <summary>
        /// Steps is the only collection here and starts as an empty list. The setter shares
        /// whatever list reference it is given instead of copying it.
        /// </summary>
        public virtual List<Geometry.Model.Segment> Steps { get => steps; set => steps = value; }
        public virtual Geometry.Model.Point2 SecondaryHandle { get => secondaryHandle; set => secondaryHandle = value; }
        public virtual Geometry.Model.Segment Header { get => header; set => header = value; }
        public virtual Geometry.Model.BoundingBox Start { get => start; set => start = value; }
        public virtual Geometry.Model.Point2 Grip { get => grip; set => grip = value; }
        public virtual Geometry.Model.Segment Footer { get => footer; set => footer = value; }
        public virtual Geometry.Model.BoundingBox Finish { get => finish; set => finish = value; }
        public virtual Geometry.Model.Point2 Lever { get => lever; set => lever = value; }
        /// <summary>
        /// Duration starts at 0 and accepts any double, including negative values, NaN or infinity,
        /// since the setter checks nothing.
        /// </summary>
        public virtual double Duration { get => duration; set => duration = value; }
        #endregion
        #region 字段设置
        /// <summary>
        /// The fields are hidden from debugger windows, so inspection shows each value once,
        /// through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 primaryHandle = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Indexing.Node skin = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox entry = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox exit = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Polyline bond = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Geometry.Model.Segment> steps = new List<Geometry.Model.Segment>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 secondaryHandle = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Segment header = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox start = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 grip = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Segment footer = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.BoundingBox finish = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Point2 lever = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double duration = 0;
        #endregion
    }
}
