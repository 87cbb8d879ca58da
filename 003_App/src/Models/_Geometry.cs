/*
 * Declares the model's entity types as property bags with no logic of their own, linked by plain
 * object references and lists, so one Node can be a Root, a segment's Start and an item in a Group
 * at once. Every member is a virtual auto-property that derived types can override. The only
 * behaviour is two explicit conversions that build a Node from a point or a frame.
 */
using System.Collections.Generic;
using Annotations3;
using Annotations4;
using App.Core;
using App.Instruments2;
using App.Model2;
using App.Parameters;
using App.Schedules;
using Contouring.Sampling;
using Conversion;
using Geometry.Contracts;
using Geometry.Model;

namespace Models
{
    #region Class
    //-----------------------------------------------
    public class Asset : EntityBase, Coordinate, IGeometryItem, IValued, DataSource, INodeContainer<Node>, IResettable, IConvertible
    {
        public virtual Node Root { get; set; }
        public virtual Node Parent { get; set; }
        public virtual Placement Placement { get; set; }
        [LabelRecord]
        public virtual double Weight { get; set; }
        public virtual ReportHeader Category { get; set; }
        public virtual Anchor Anchor { get; set; }
        public virtual App.Model2.Curve2 Binding { get; set; }
        public virtual DimensionPair Layout { get; set; }
    }
    //-----------------------------------------------
    public class Link : EntityBase, Coordinate, IGeometryItem, IValued, ICollectionOwner, IResettable, IConvertible
    {
        public virtual Curve3 Vector { get; set; }
        public virtual App.Model2.Curve2 Source { get; set; }
        public virtual Transform3D Mode { get; set; }
    }
    //-----------------------------------------------
    public class Group : EntityBase, IMeasured, IResettable, IValued, DataSource, IPairedContainer<Node, Sample>, IConvertible
    {
        /// <summary>
        /// List initializers run once per instance, so every Group gets its own empty Nodes and
        /// Samples lists that callers can add to without a null check; nothing keeps the two lists
        /// the same length.
        /// </summary>
        public virtual List<Node> Nodes { get; set; } = new List<Node>();
        public virtual List<Sample> Samples { get; set; } = new List<Sample>();
        public virtual Element2 Tag { get; set; }
    }
    //-----------------------------------------------
    public class Sample : EntityBase, ISampleHolder, IResettable, IValued, IConvertible
    {
        /// <summary>
        /// Indices is a bare list of ints, and nothing here links it to any collection the numbers
        /// might point into; it starts empty.
        /// </summary>
        public virtual List<int> Indices { get; set; } = new List<int>();
        [LabelRecord]
        public virtual double Value { get; set; }
    }
    //-----------------------------------------------
    public class Node : EntityBase, Geometry.Contracts.Curve2, IGeometryItem, IValued, IIndexed, IResettable, IConvertible
    {
        public virtual Point2 Point { get; set; }
        public virtual Bounds Size { get; set; }
        public virtual Transform3D Mode { get; set; }

        /// <summary>
        /// Explicit, so callers must write (Node)point; the new Node carries only the point,
        /// leaving Size and Mode at their defaults.
        /// </summary>
        public static explicit operator Node(Point2 point) => new Node() { Point = point };
        /// <summary>
        /// Takes Point from the frame's Dgw member and Size from an explicit Bounds conversion of
        /// the same frame; Defaults.Frame is a separate type from the Frame class in this file.
        /// </summary>
        public static explicit operator Node(Defaults.Frame frame) => new Node() { Point = frame.Dgw, Size = (Bounds)frame };
    }
    //-----------------------------------------------
    public class Branch : EntityBase, Shape, IGeometryItem, IValued, ElementGroup<Link>, IResettable, IConvertible
    {
        /// <summary>
        /// A Section below holds Links directly and Branches in Sections, so the same Link can be
        /// reached both ways.
        /// </summary>
        public virtual List<Link> Links { get; set; } = new List<Link>();
    }
    //-----------------------------------------------
    public class Connector2 : EntityBase, IFramed, IResettable, IValued, IMeasured, DataSource, IPinHolder, IConvertible, Shape, IGeometryItem
    {
        public virtual Curve3 Offset { get; set; }
        public virtual Element2 Marker { get; set; }
        [LabelRecord]
        public virtual double Weight { get; set; }
    }
    //-----------------------------------------------
    public class Section : EntityBase, IMeasured, IResettable, IValued, DataSource, Shape, IGeometryItem, CompositeElement<Link, Branch>, IConvertible
    {
        public virtual List<Link> Links { get; set; } = new List<Link>();
        public virtual List<Branch> Sections { get; set; } = new List<Branch>();
        public virtual Element2 Tag { get; set; }
        [LabelRecord]
        public virtual double Weight { get; set; }
    }
    //-----------------------------------------------
    public class Segment : EntityBase, IFramed, IResettable, IValued, Coordinate, IGeometryItem, DataSource
    {
        /// <summary>
        /// Start and End are independent references; nothing stops them from being the same Node or
        /// null, and Duration is not derived from them or from Timing.
        /// </summary>
        public virtual Node Start { get; set; }
        public virtual Node End { get; set; }
        public virtual Placement Timing { get; set; }
        [LabelRecord]
        public virtual double Duration { get; set; }
    }
    //-----------------------------------------------
    public class Frame : EntityBase, IFramed, IResettable, IValued, DataSource
    {
        public virtual Connector2 Header { get; set; }
        /// <summary>
        /// Unlike the other lists in this file, Segments has no initializer, so it is null until
        /// assigned and must be checked before use.
        /// </summary>
        public virtual List<Segment> Segments { get; set; }
    }
    //-----------------------------------------------
    public class Container : EntityBase, DataSource, IValued
    {
        public virtual Pin Panel { get; set; }
        public virtual Connector2 Connector { get; set; }
        /// <summary>
        /// Minimum and Maximum are stored as given; nothing here keeps Minimum at or below Maximum.
        /// </summary>
        public virtual double Minimum { get; set; }
        public virtual double Maximum { get; set; }
        [LabelRecord]
        public virtual double Margin { get; set; }
        public virtual double Padding { get; set; }
    }
    //-----------------------------------------------
    public class Holder : EntityBase
    {
        /// <summary>
        /// Item starts as a new Node for each Holder, so it is non-null while its Point and Size
        /// are still unset.
        /// </summary>
        public virtual Node Item { get; set; } = new Node();
        public virtual List<Node> Items { get; set; } = new List<Node>();
        public virtual ItemState Style { get; set; }
    }
    //-----------------------------------------------
    public class Pin : EntityBase, IPinHolder, IResettable, IValued, IConvertible, Shape, IGeometryItem, DataSource
    {
        public virtual Curve3 Origin { get; set; }
        public virtual double Radius { get; set; }
        public virtual double Spread { get; set; }
        public virtual Vector Angle { get; set; }
        public virtual BaseShape Bounds { get; set; }
    }
    //-----------------------------------------------
    public class Port : EntityBase, IMeasured, IResettable, IValued, DataSource, IPortHolder, IConvertible
    {
        public virtual Surface Scope { get; set; }
        public virtual Element2 Tag { get; set; }
        public virtual PriceBar Tint { get; set; }
    }
    //-----------------------------------------------
    #endregion
}
