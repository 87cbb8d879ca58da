using System.Collections.Generic;
using Geometry.Shapes;

namespace Geometry.Binding
{
    /// <summary>A part of a design, bound to the shape it was cut from.</summary>
    public class Component : DataEntityBase, IDescribed, IIdentified
    {
        public virtual Detail Source { get; set; }
    }

    /// <summary>A result item of an assembly.</summary>
    public class Item : DataEntityBase, IIdentified { }

    /// <summary>The item given back for an assembly that cannot be converted.</summary>
    public class EmptyResult : Item { }

    /// <summary>An assembly: its result items and the specifications of its parts.</summary>
    public class Assembly : DataEntityBase, DynamicInput, IIdentified
    {
        public virtual List<Item> Items { get; set; } = new List<Item>();
        public virtual List<BaseTrackSpec> Details { get; set; } = new List<BaseTrackSpec>();
    }

    /// <summary>A group of parts given by their specifications.</summary>
    public class Group : DataEntityBase, DynamicInput, IIdentified
    {
        public virtual List<BaseTrackSpec> Details { get; set; } = new List<BaseTrackSpec>();
    }

    /// <summary>A span carried by one specification.</summary>
    public class Span : DataEntityBase, IIdentified
    {
        public virtual BaseTrackSpec Spec { get; set; }
    }

    public class NamedItem : DataEntityBase, IIdentified { }

    /// <summary>
    /// A cut section: its boundary polygon and the offset (in metres) by which the cut plane lies
    /// below the boundary's plane.
    /// </summary>
    public class Section : DataEntityBase, IIdentified
    {
        public virtual List<Point2D> Boundary { get; set; } = new List<Point2D>();
        public virtual double Offset { get; set; }
    }

    /// <summary>The strip an element covers: its course and its width.</summary>
    public interface ElementData
    {
        Segment Line { get; }
        double Width { get; }
    }

    /// <summary>An element placed at a point, with the strip it covers.</summary>
    public class Element : DataEntityBase, ElementData, IIdentified
    {
        public virtual Point2D Point { get; set; }
        public virtual Segment Line { get; set; }
        public virtual double Width { get; set; }
    }
}
