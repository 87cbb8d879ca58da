/*
 * Layout data types built around LabelItem. Placements, shipments, locations and route segments
 * each start with their own new LabelItem, so the label is not null on a fresh instance.
 * Placement, PlacementAlt and ShipmentRecord also implement ComponentHost, the element type that
 * PathList collects. Coordinate holds three doubles, and RouteInfo lists them between start and
 * end names.
 */
using System.Collections.Generic;
using Labels;

namespace Layout
{
    public class PathList : ModelBase
    {
        /// <summary>
        /// Holds any ComponentHost, so Placement, PlacementAlt and ShipmentRecord instances can
        /// share one list.
        /// </summary>
        public virtual List<ComponentHost> Paths { get; set; } = new List<ComponentHost>();
    }

    public class Placement : ModelBase, IPlaceable, ComponentHost, IIdentified
    {
        public virtual LabelItem Label { get; set; } = new LabelItem();
        /// <summary>
        /// Anchor and Origin have no initializer and keep their type's default until set.
        /// </summary>
        public virtual AnchorPoint Anchor { get; set; }
        public virtual OriginPoint Origin { get; set; }
        public virtual string Note { get; set; } = string.Empty;
    }
    
    public class PlacementList : ModelBase
    {
        public virtual List<LabelItem> Placements { get; set; } = new List<LabelItem>();
    }
    
    public class PlacementAlt : ModelBase, IPlaceable, ComponentHost, IIdentified
    {
        public virtual LabelItem Marker { get; set; } = new LabelItem();
        public virtual AnchorPoint Anchor { get; set; }
        public virtual OriginPoint Destination { get; set; }
    }

    public class RouteInfo : IDescribed, IIdentified
    {
        public virtual string Start { get; set; }
        public virtual string End { get; set; }
        public virtual string Name { get; set; } = string.Empty;
        /// <summary>
        /// Points stays null until assigned, unlike Name, which starts empty.
        /// </summary>
        public virtual List<Coordinate> Points { get; set; }
    }
    
    public class Coordinate : ModelBase
    {
        public virtual double X { get; set; }
        public virtual double Y { get; set; }
        public virtual double Z { get; set; }
    }
    
    public class LocationInfo : ModelBase
    {
        public virtual LabelItem Detail { get; set; } = new LabelItem();
        public virtual string Address { get; set; }
        public virtual string Region { get; set; }
    }
    
    public class ShipmentRecord : ModelBase, IShipped, ComponentHost, IIdentified
    {
        public virtual LabelItem Label { get; set; } = new LabelItem();
        public virtual string Carrier { get; set; } = string.Empty;
        public virtual string Tracking { get; set; } = string.Empty;
        public virtual string Notes { get; set; } = string.Empty;
    }
    
    public class RouteSegment : ModelBase
    {
        public virtual LabelItem Meta { get; set; } = new LabelItem();
        /// <summary>
        /// Each segment gets a new Dimension set to zero on all three axes.
        /// </summary>
        public virtual Dimension Translation { get; set; } = new Dimension{X = 0, Y = 0, Z = 0};
        public virtual string Title { get; set; }
        public virtual string Summary { get; set; }
    }
}
