/*
 * Records a target element with a lock flag and a mode value, as three plain virtual properties
 * with no logic tying them together.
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

    public class ElementState
    {
        /// <summary>
        /// Has no initializer, so Target is null until a caller assigns it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Element target;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLocked = false;

        /// <summary>
        /// New instances start unlocked and in ParamKind.PQ mode. No setter here reads IsLocked, so
        /// a locked state does not stop Target or Mode from being changed.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Model.ParamKind mode = Model.ParamKind.PQ;

        public virtual Element Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }

        public virtual bool IsLocked
        {
            get
            {
                return this.isLocked;
            }
            set
            {
                this.isLocked = value;
            }
        }

        public virtual Model.ParamKind Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }
    }
}
