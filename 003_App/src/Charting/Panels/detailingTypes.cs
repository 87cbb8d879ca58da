/*
 * Declares group, filter and item types as plain property holders with no logic. ItemGroup,
 * OriginGroup and FullGroup share the same four members and defaults: a Surface Origin, a Label2
 * Filter starting as a new EntryList, a list of Leaf items, and a GroupMode starting at Standard.
 * OwnedFilter and OriginFilter also carry a Filter. ItemHolder binds one OwnedFilter to a
 * read-only collection of DataItem objects fixed at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Core;
using App.Portfolio;
using App.Shapes;
using App.Summary;
using Charting.Filters;
using Charting.Layout;
using Geometry.Model;

namespace Charting.Panels
{
    public class ItemGroup : EntityBase, CompositeBody, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Surface _polyline3D;
        public virtual Surface Origin { get => _polyline3D; set => _polyline3D = value; }

        /// <summary>
        /// Each group starts with its own EntryList, so Filter is non-null by default, though the
        /// setter may still store null.
        /// </summary>
        private Label2 _routingConstraints = new EntryList();
        public virtual Label2 Filter { get => _routingConstraints; set => _routingConstraints = value; }

        public virtual List<Leaf> Items { get => _lSupports; set => _lSupports = value; }
        /// <summary>
        /// A fresh list per instance keeps groups from sharing their Items. The setter replaces the
        /// list reference rather than copying its entries.
        /// </summary>
        private List<Leaf> _lSupports = new List<Leaf>();

        public virtual GroupMode Mode { get => _flamingoKVersion; set => _flamingoKVersion = value; }
        /// <summary>
        /// A group built without setting Mode reads as GroupMode.Standard.
        /// </summary>
        private GroupMode _flamingoKVersion = GroupMode.Standard;
    }

    public class OwnedFilter : EntityBase, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Group _dbasicSizes;
        public virtual Group Owner { get => _dbasicSizes; set => _dbasicSizes = value; }

        public virtual Label2 Filter { get => mRoutingConstraints; set => mRoutingConstraints = value; }
        /// <summary>
        /// OwnedFilter's Filter starts as a new EntryList, while OriginFilter's Filter starts at
        /// its default. Code reading Filter from an OriginFilter has to allow for an unset value.
        /// </summary>
        private Label2 mRoutingConstraints = new EntryList();
    }


    public class DataItem : EntityBase, BodyBase, IResettable, IValued, SummaryInput, Coordinate, IGeometryItem, DataSource
    {
        /// <summary>
        /// Unlike the panel types, Data has no initializer and stays at its default until assigned.
        /// </summary>
        private Curve3 _dblDiaOfPipes_supports_elasticity;
        public virtual Curve3 Data { get => _dblDiaOfPipes_supports_elasticity; set => _dblDiaOfPipes_supports_elasticity = value; }

        private Measure _lRelativeAlignment;
        public virtual Measure Label { get => _lRelativeAlignment; set => _lRelativeAlignment = value; }
    }

    public class ItemHolder : EntityBase, DataSource, IValued, IAmount
    {
        public virtual OwnedFilter Holder { get; }

        public virtual ReadOnlyCollection<DataItem> Items { get; }

        /// <summary>
        /// Stores both arguments exactly as passed, with no null checks and no copying. The
        /// get-only properties then keep these references for the object's lifetime.
        /// </summary>
        public ItemHolder(OwnedFilter lPasInMeabuki, ReadOnlyCollection<DataItem> dblSwS)
        {
            Holder = lPasInMeabuki;
            Items = dblSwS;
        }
    }

    public class OriginGroup : EntityBase, CompositeBody, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Surface _polyline3D;
        public virtual Surface Origin { get => _polyline3D; set => _polyline3D = value; }

        /// <summary>
        /// Same defaults as ItemGroup: a new EntryList for Filter, an empty Items list, and Mode
        /// set to Standard.
        /// </summary>
        private Label2 _routingConstraints = new EntryList();
        public virtual Label2 Filter { get => _routingConstraints; set => _routingConstraints = value; }
        public virtual List<Leaf> Items { get => _lSupports; set => _lSupports = value; }
        private List<Leaf> _lSupports = new List<Leaf>();
        public virtual GroupMode Mode { get => _flamingoKVersion; set => _flamingoKVersion = value; }
        private GroupMode _flamingoKVersion = GroupMode.Standard;
    }

    public class EntryGroup : EntityBase, SeriesBody, IResettable, IValued, SummaryInput, DataSource
    {
        /// <summary>
        /// Kind has no initializer and stays at its default, while Entries starts as an empty list
        /// of its own.
        /// </summary>
        private HoldingSet _lDimensionsOfPipes;
        public virtual List<Rate> Entries { get => _dblDiaOfPipes_3DplanarPoints; set => _dblDiaOfPipes_3DplanarPoints = value; }

        public virtual HoldingSet Kind { get => _lDimensionsOfPipes; set => _lDimensionsOfPipes = value; }
        private List<Rate> _dblDiaOfPipes_3DplanarPoints = new List<Rate>();
    }

    /// <summary>
    /// Has only a Surface Origin and, unlike OriginFilter, does not implement DataSource.
    /// </summary>
    public class OriginOnly : EntityBase, Leaf, IResettable, IValued, SummaryInput, Shape, IGeometryItem
    {
        private Surface _plan3dFinalPolyline;
        public virtual Surface Origin { get => _plan3dFinalPolyline; set => _plan3dFinalPolyline = value; }
    }

    public class FullGroup : EntityBase, CompositeBody, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Surface _polyline3D;
        public virtual Surface Origin { get => _polyline3D; set => _polyline3D = value; }

        /// <summary>
        /// FullGroup repeats ItemGroup's members and defaults one for one.
        /// </summary>
        private Label2 _routingConstraints = new EntryList();
        public virtual Label2 Filter { get => _routingConstraints; set => _routingConstraints = value; }

        public virtual List<Leaf> Items { get => _lSupports; set => _lSupports = value; }
        private List<Leaf> _lSupports = new List<Leaf>();

        public virtual GroupMode Mode { get => _flamingoKVersion; set => _flamingoKVersion = value; }
        private GroupMode _flamingoKVersion = GroupMode.Standard;
    }

    public class OriginFilter : EntityBase, Leaf, IResettable, IValued, SummaryInput, Shape, IGeometryItem, DataSource
    {
        private Surface _plan3dFinalPolyline;
        public virtual Surface Origin { get => _plan3dFinalPolyline; set => _plan3dFinalPolyline = value; }

        private Label2 _routingConstraints;
        public virtual Label2 Filter { get => _routingConstraints; set => _routingConstraints = value; }
    }
}
