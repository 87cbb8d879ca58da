/*
 * Stores per-view geometry data on top of AnnotationBase: an owner view, an origin, width, height
 * and depth, a bounding solid, a main anchor and two anchor lists, an integer orientation and
 * priority, and a map from integer keys to integer lists. Each member is a plain virtual property
 * with nothing derived. Width, height and depth are not computed from BoundingSolid, so whoever
 * sets them must keep them in line. Only IndexMap starts as a ready collection; the anchor lists,
 * solid, view and origin start null and the sizes start NaN.
 */
namespace Annotations2
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;
    using Model;
    using ModelBases;
    using ShapeModels;
    using Autodesk.Revit.DB.Visual;
    using System.Data.SqlTypes;
    using UnitsNet;
    using System.Windows.Forms;
    using System.Windows;
    using Application = Autodesk.Revit.ApplicationServices.Application;
    using Autodesk.Revit.DB.Structure;

    public class ViewSolidData : Model.AnnotationBase
    {

        /// <summary>
        /// Starts at -1, and the setter accepts -1 or any other int without a check. This
        /// Orientation is an int, unlike the Transform-typed Orientation on ElementPlacement.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int orientation = -1;

        /// <summary>
        /// Starts at 1. The property stores any int, so code that orders by it has to handle zero
        /// and negative values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int priority = 1;

        /// <summary>
        /// Created empty with the instance, unlike the two anchor lists. Each value list is
        /// supplied by whoever adds the entry. Indexing a missing key throws KeyNotFoundException,
        /// so lookups should use TryGetValue, and calling Add with an existing key throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dictionary<int,List<int>> indexMap = new Dictionary<int, List<int>>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.View ownerView;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ origin = null;

        /// <summary>
        /// Both anchor lists start null rather than empty, so Entries.Add on a fresh instance
        /// throws NullReferenceException. Callers must assign a list first.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ShapeModels.Anchor> entries = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ShapeModels.Anchor> secondaryEntries = null;

        /// <summary>
        /// Stays NaN until set. While unset, a test such as Width &gt; 0 is false, and a product
        /// such as Width * Height stays NaN if either value is unset; for example, 3.0 * NaN is
        /// NaN.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double width = double.NaN;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double height = double.NaN;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double depth = double.NaN;

        /// <summary>
        /// Not derived from Width, Height, Depth or Origin, and setting any of them does not update
        /// the others.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Solid boundingSolid = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.Anchor anchor = null;


        public virtual int Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                this.orientation = value;
            }
        }

        public virtual Autodesk.Revit.DB.View OwnerView
        {
            get
            {
                return this.ownerView;
            }
            set
            {
                this.ownerView = value;
            }
        }

        public virtual int Priority
        {
            get {
                return this.priority;
            }
            set
            {
                this.priority = value;
            }
        }


        public virtual Dictionary<int, List<int>> IndexMap
        {
            get
            {
                return this.indexMap;
            }
            set
            {
                this.indexMap = value;
            }
        }

        public virtual Autodesk.Revit.DB.XYZ Origin
        {
            get
            {
                return this.origin;
            }
            set
            {
                this.origin = value;
            }
        }

        public virtual List<ShapeModels.Anchor> Entries
        {
            get
            {
                return this.entries;
            }
            set
            {
                this.entries = value;
            }
        }

        public virtual List<ShapeModels.Anchor> SecondaryEntries
        {
            get
            {
                return this.secondaryEntries;
            }
            set
            {
                this.secondaryEntries = value;
            }
        }

        public virtual double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        public virtual double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        public virtual double Depth
        {
            get
            {
                return this.depth;
            }
            set
            {
                this.depth = value;
            }
        }

        public virtual Autodesk.Revit.DB.Solid BoundingSolid
        {
            get
            {
                return this.boundingSolid;
            }
            set
            {
                this.boundingSolid = value;
            }
        }

        public virtual ShapeModels.Anchor Anchor
        {
            get
            {
                return this.anchor;
            }
            set
            {
                this.anchor = value;
            }
        }

         
    }
}
