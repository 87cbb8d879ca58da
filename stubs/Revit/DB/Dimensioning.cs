// Stand-in for the host's API: dimension types and typed linear dimensions, and the geometry point
// (a point object in a family's geometry, with its reference), the base of placed instances.
// Called members only.
using System;

namespace Autodesk.Revit.DB
{
    public enum DimensionStyleType { Linear = 0, Angular, Radial, ArcLength, SpotElevation, SpotCoordinate, Diameter, LinearFixed, AlignmentStationLabel, SpotSlope }

    /// <summary>An element placed by a transform (a family instance).</summary>
    public abstract class Instance : Element
    {
        protected Instance(Document document) : base(document) { }
        public virtual Transform GetTotalTransform() => Transform.Identity;
    }

    /// <summary>A dimension type: its name and the kind of dimension it draws.</summary>
    public class DimensionType : ElementType
    {
        public DimensionType(Document document) : base(document) { }
        public DimensionStyleType StyleType { get; set; } = DimensionStyleType.Linear;
    }

    public partial class Dimension
    {
        public DimensionType DimensionType { get; set; }
        /// <summary>The dimension line.</summary>
        public Curve Curve => (Location as LocationCurve)?.Curve;
        /// <summary>The middle of the dimension line.</summary>
        public XYZ Origin => Curve == null ? null : Curve.GetEndPoint(0).Add(Curve.GetEndPoint(1)).Divide(2);
    }

    /// <summary>A point object of an element's geometry.</summary>
    public class Point : GeometryObject
    {
        private Point(XYZ coord) { Coord = coord; }
        public static Point Create(XYZ coord) => new Point(coord);
        public XYZ Coord { get; }
        public Reference Reference { get; set; }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A linear dimension of the given type in a view between the references, along the line.</summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            Dimension dimension = NewDimension(view, line, references);
            dimension.DimensionType = dimensionType;
            return dimension;
        }
    }
}
