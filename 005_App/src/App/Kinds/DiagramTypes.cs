/*
 * Declares plain data records, all derived from RecordBase, that nest inside one another: Pose
 * holds a position and orientation, Segment, Route, Node and Diagram hold Poses, Group2 gathers
 * Nodes and Segments, and Sheet gathers Group2 items. No record has logic beyond its constructor,
 * which only chains to the base. Every property is virtual and starts with a value, so a new
 * record never has a null member, numbers start at zero, and collections start empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Core;
using Geometry;
using App.Model;



namespace App.Kinds
{
    /// <summary>
    /// Pairs one Barrier with a Point2 offset; Diagram uses it as its Header.
    /// </summary>
    public class AnchorSet : RecordBase
    {
        public virtual Barrier Anchor { get; set; } = new Barrier();
        public virtual Point2 Offset { get; set; } = new Point2();
        public AnchorSet() : base() { }
    }
    /// <summary>
    /// The shared building block of the other records, combining a Point2 position with a Vector3
    /// orientation.
    /// </summary>
    public class Pose : RecordBase
    {
        public virtual Point2 Position { get; set; } = new Point2();
        public virtual Vector3 Orientation { get; set; } = new Vector3();
        public Pose() : base() { }
    }
    /// <summary>
    /// Carries three Poses plus styling and size; Width and Height start at zero, so size must be
    /// set before any use that needs a non-zero extent.
    /// </summary>
    public class Segment : RecordBase
    {
        public virtual Pose Start { get; set; } = new Pose();
        public virtual Pose End { get; set; } = new Pose();
        public virtual Pose Control { get; set; } = new Pose();
        /// <summary>
        /// Starts empty, so creating a Segment does not create Nodes and the Segment–Node nesting
        /// cannot recurse during construction.
        /// </summary>
        public virtual List<Node> Points { get; set; } = new List<Node>();
        public virtual Label2 Style { get; set; } = new Label2();
        public virtual EntryList Brush { get; set; } = new EntryList();
        public virtual LineSegment Layer { get; set; } = new LineSegment();
        public virtual double Width { get; set; } = 0;
        public virtual double Height { get; set; } = 0;
        /// <summary>
        /// A new Segment starts as KindD.Value8, unlike Diagram, whose Mode starts as KindD.Value0.
        /// </summary>
        public virtual KindD Kind { get; set; } = KindD.Value8;
        public Segment() : base() { }
    }
    /// <summary>
    /// Length is stored rather than computed, so it stays zero until set and is not updated when
    /// Nodes or Waypoints change.
    /// </summary>
    public class Route : RecordBase
    {
        public virtual List<Node> Nodes { get; set; } = new List<Node>();
        public virtual List<Node> Waypoints { get; set; } = new List<Node>();
        public virtual double Length { get; set; } = 0;
        public virtual Pose Origin { get; set; } = new Pose();
        public Route() : base() { }
    }
    /// <summary>
    /// Index defaults to zero, so two new sheets share the same index until one is assigned.
    /// </summary>
    public class Sheet : RecordBase
    {
        public virtual int Index { get; set; } = 0;
        public virtual List<Group2> Items { get; set; } = new List<Group2>();
        public virtual List<EntryList> Shapes { get; set; } = new List<EntryList>();
        public Sheet() : base() { }
    }
    /// <summary>
    /// The top-level record, combining lists of Poses, a header AnchorSet, a border Barrier, a root
    /// Pose and scale and grid values.
    /// </summary>
    public class Diagram : RecordBase
    {
        public virtual List<Pose> Lines { get; set; } = new List<Pose>();
        public virtual AnchorSet Header { get; set; } = new AnchorSet();
        public virtual Barrier Border { get; set; } = new Barrier();
        public virtual List<Pose> Edges { get; set; } = new List<Pose>();
        public virtual List<Pose> Joints { get; set; } = new List<Pose>();
        public virtual List<KindC> Markers { get; set; } = new List<KindC>();
        public virtual Pose Root { get; set; } = new Pose();
        public virtual double Scale { get; set; } = 0;
        public virtual Point2 Grid { get; set; } = new Point2();
        /// <summary>
        /// The declared type is Curve2 while the default instance is a Barrier, so Barrier must be
        /// assignable to Curve2.
        /// </summary>
        public virtual Curve2 Style { get; set; } = new Barrier();
        public virtual KindD Mode { get; set; } = KindD.Value0;
        public Diagram() : base() { }
    }
    /// <summary>
    /// Primary and Secondary are separate Segment lists that both start empty.
    /// </summary>
    public class Group2 : RecordBase
    {
        public virtual int Level { get; set; } = 0;
        public virtual List<Node> Children { get; set; } = new List<Node>();
        public virtual List<Segment> Primary { get; set; } = new List<Segment>();
        public virtual List<Segment> Secondary { get; set; } = new List<Segment>();
        public Group2() : base() { }
    }
    /// <summary>
    /// Id defaults to zero, so new nodes are not told apart by Id until it is set.
    /// </summary>
    public class Node : RecordBase
    {
        public virtual int Id { get; set; } = 0;
        public virtual List<Point2> Ports { get; set; } = new List<Point2>();
        public virtual List<Point2> Links { get; set; } = new List<Point2>();
        public virtual Point2 Target { get; set; } = new Point2();
        public virtual List<LineSegment> Tags { get; set; } = new List<LineSegment>();
        public virtual Barrier Bounds { get; set; } = new Barrier();
        public virtual Pose Owner { get; set; } = new Pose();
        public virtual double Weight { get; set; } = 0;
        public Node() : base() { }
    }
    /// <summary>
    /// Every bound starts at zero, so a new Layout describes an empty box at the origin with Count,
    /// Zoom and Rotation also zero.
    /// </summary>
    public class Layout : RecordBase
    {
        public virtual double MinX { get; set; } = 0;
        public virtual double MinY { get; set; } = 0;
        public virtual double MaxX { get; set; } = 0;
        public virtual double MaxY { get; set; } = 0;
        public virtual int Count { get; set; } = 0;
        public virtual double Tolerance { get; set; } = 0;
        public virtual double Zoom { get; set; } = 0;
        public virtual double Rotation { get; set; } = 0;
        public virtual Options2 Options { get; set; } = new Options2();
        public virtual Theme Theme { get; set; } = new Theme();
        public virtual BoundsValues Metadata { get; set; } = new BoundsValues();
        public Layout() : base() { }
    }
}
