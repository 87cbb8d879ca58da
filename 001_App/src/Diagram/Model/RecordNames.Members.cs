// Members of the routing records under the names the Routing code reads them by (issue 5).
// Each forwards to the record's own member of that type; where a record has one member of the
// type, that is the one; the choices among several are named in README "### Part 001".
using System.Collections.Generic;
using Geometry;

namespace Diagram.Model
{
    public partial class Frame2
    {
        // A node's two segments: Axis its first (Edge), Guide its second, which may be unset
        // (Connector); the pairs StartSegment/EndSegment and Segment/AltSegment name them alike.
        public virtual LineSegment Axis { get => Edge; set => Edge = value; }
        public virtual LineSegment Guide { get => Connector; set => Connector = value; }
        // The frame's start point, its only number and its only segment list.
        public virtual Vector3D Origin { get => Start; set => Start = value; }
        public virtual double Offset { get => Scale; set => Scale = value; }
        public virtual List<LineSegment> Segments { get => Links; set => Links = value; }
    }

    /// <summary>
    /// The cost members read a node's five sizes as Width, Height, Depth, Right and Bottom; the
    /// record holds them as Width, Height, Depth, Weight and Density.
    /// </summary>
    public partial class Metrics3
    {
        public virtual double Right { get => Weight; set => Weight = value; }
        public virtual double Bottom { get => Density; set => Density = value; }
    }

    public partial class Document2
    {
        // The routing options are the document's one table (as Settings/Table/Layout).
        public virtual Table RoutingOptions { get => Root; set => Root = value; }
    }

    public partial class Table
    {
        public virtual bool IsFrozen { get => IsLocked; set => IsLocked = value; }
    }

    // A cell's and a curve's network (their only Network2), which the exclusion dictionaries of
    // FilterEmptyGroups are keyed by.
    public partial class Cell
    {
        public virtual Network2 Node { get => Brush; set => Brush = value; }
    }

    public partial class Curve2
    {
        public virtual Network2 Owner { get => Brush; set => Brush = value; }
    }

    public partial class RangeSettings
    {
        // A block's range settings are found by the kind of their reading.
        public virtual SharedKindP Direction { get => Context.Kind; set => Context.Kind = value; }
    }
}
