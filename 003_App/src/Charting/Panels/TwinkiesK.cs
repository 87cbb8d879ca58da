/*
 * Declares four panel types with identical members, plus a FilteredTarget leaf. Each panel pairs a
 * Curve3 Content with a Measure Header. FilteredTarget pairs a Surface Target with a Label2
 * Filter.
 */
using App.Core;
using App.Shapes;
using App.Summary;
using Charting.Filters;
using Charting.Layout;
using Geometry.Model;

namespace Charting.Panels
{
    public class PanelA : EntityBase, BodyBase, IResettable, IValued, SummaryInput, Coordinate, IGeometryItem, DataSource
    {
        public virtual Curve3 Content { get => _dblAcrylReference; set => _dblAcrylReference = value; }
        /// <summary>
        /// Every new panel gets its own new Polyline here, so Content is non-null until a caller
        /// replaces it, and no two instances share one.
        /// </summary>
        private Curve3 _dblAcrylReference = new Polyline();

        /// <summary>
        /// Header has no initializer and stays at its type's default until assigned.
        /// </summary>
        private Measure _lRelativeAlignment;
        public virtual Measure Header { get => _lRelativeAlignment; set => _lRelativeAlignment = value; }
    }

    /// <summary>
    /// Same members, defaults and interfaces as PanelA.
    /// </summary>
    public class PanelB : EntityBase, BodyBase, IResettable, IValued, SummaryInput, Coordinate, IGeometryItem, DataSource
    {
        public virtual Curve3 Content { get => _dblAcrylReference; set => _dblAcrylReference = value; }
        private Curve3 _dblAcrylReference = new Polyline();

        private Measure _lRelativeAlignment;
        public virtual Measure Header { get => _lRelativeAlignment; set => _lRelativeAlignment = value; }
    }

    /// <summary>
    /// Same members and defaults as PanelA.
    /// </summary>
    public class PanelC : EntityBase, BodyBase, IResettable, IValued, SummaryInput, Coordinate, IGeometryItem, DataSource
    {
        public virtual Curve3 Content { get => _dblAcrylReference; set => _dblAcrylReference = value; }
        private Curve3 _dblAcrylReference = new Polyline();

        private Measure _lRelativeAlignment;
        public virtual Measure Header { get => _lRelativeAlignment; set => _lRelativeAlignment = value; }
    }


    public class PanelD : EntityBase, BodyBase, IResettable, IValued, SummaryInput, Coordinate, IGeometryItem, DataSource
    {
        public virtual Curve3 Content { get => _dblAcrylReference; set => _dblAcrylReference = value; }
        private Curve3 _dblAcrylReference = new Polyline();

        private Measure _lRelativeAlignment;
        public virtual Measure Header { get => _lRelativeAlignment; set => _lRelativeAlignment = value; }
    }

    /// <summary>
    /// Unlike the group types in this namespace, Filter here has no initializer, so it stays at its
    /// default instead of starting as a new EntryList.
    /// </summary>
    public class FilteredTarget : EntityBase, Leaf, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Surface _lEntireSystemPlanarPoints;
        public virtual Surface Target { get => _lEntireSystemPlanarPoints; set => _lEntireSystemPlanarPoints = value; }

        private Label2 _lRoutingConstraints;
        public virtual Label2 Filter { get => _lRoutingConstraints; set => _lRoutingConstraints = value; }
    }
}
