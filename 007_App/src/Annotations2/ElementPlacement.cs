/*
 * Groups the values that describe where and how an element is placed: origin, axis and direction
 * vectors, a host element, a bounds key, rotation, scale and a transform. Each is a plain virtual
 * property over a private field, with no check between them. Callers must keep these values
 * consistent themselves; for example, setting Direction does not update Orientation. Reference
 * members start null, the two doubles start at NaN, and the transform starts as identity.
 */
namespace Annotations2
{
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

    public class ElementPlacement
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ origin = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ElementKey bounds = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ axis = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ direction = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Element hostElement = null;

        /// <summary>
        /// NaN marks a rotation that has not been set. Because NaN == NaN is false, callers must
        /// test with double.IsNaN, and any arithmetic on an unset rotation yields NaN.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double rotation = double.NaN;

        /// <summary>
        /// Scale uses the same NaN rule as rotation. An unset scale applied to a length gives NaN
        /// rather than the length unchanged; for example, 2.0 * NaN is NaN.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double scale = double.NaN;

        /// <summary>
        /// Starts as identity, so a placement whose transform is never set maps each point to
        /// itself. Unlike the vector fields, it is not null unless a caller assigns null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Transform orientation = Autodesk.Revit.DB.Transform.Identity;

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

        public virtual ElementKey Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }

        public virtual Autodesk.Revit.DB.XYZ Axis
        {
            get
            {
                return this.axis;
            }
            set
            {
                this.axis = value;
            }
        }

        public virtual Autodesk.Revit.DB.XYZ Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }

        /// <summary>
        /// Null means there is no host. The getter returns whatever was assigned, without checking
        /// that the element is still valid in its document.
        /// </summary>
        public virtual Autodesk.Revit.DB.Element HostElement
        {
            get
            {
                return this.hostElement;
            }
            set
            {
                this.hostElement = value;
            }
        }

        public virtual double Rotation
        {
            get
            {
                return this.rotation;
            }
            set
            {
                this.rotation = value;
            }
        }

        public virtual double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        public virtual Autodesk.Revit.DB.Transform Orientation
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
    }
}
