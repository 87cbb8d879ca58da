/*
 * Holds three display settings for a model object: a line weight and flags for visibility and
 * being enabled. They sit as overridable properties on top of ModelBase.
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

    /// <summary>
    /// A new instance is visible and enabled and has a line weight of 0.
    /// </summary>
    public class DisplayOptions : ModelBases.ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int lineWeight = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = true;

        /// <summary>
        /// The setter stores any int, including 0 and negative values, with no range check and no
        /// other call. A subclass can override the property because it is virtual.
        /// </summary>
        public virtual int LineWeight
        {
            get
            {
                return this.lineWeight;
            }
            set
            {
                this.lineWeight = value;
            }
        }

        /// <summary>
        /// This flag is independent of IsEnabled. Nothing here ties the two, so setting one to
        /// false leaves the other as it was.
        /// </summary>
        public virtual bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }

        public virtual bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
            }
        }
    }
}
