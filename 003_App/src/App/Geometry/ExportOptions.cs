/*
 * Holds export settings as plain get/set properties over private fields, with no validation or
 * defaults: the flags start false, and the element id and bounds start null until set.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using Microsoft.Win32;

using Autodesk.Revit.DB;

namespace App.Geometry
{
    public class ExportOptions
    {
        /// <summary>
        /// The backing fields are hidden from the debugger's variable views, so inspecting an
        /// instance shows only the properties.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _clipEnabled;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _includeLinks;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _showOnlyVisible;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ElementId _ownerElementId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BoundingBoxXYZ _clipBounds;

        public bool ClipEnabled
        {
            get
            {
                return this._clipEnabled;
            }
            set
            {
                this._clipEnabled = value;
            }
        }

        public bool IncludeLinks
        {
            get
            {
                return this._includeLinks;
            }
            set
            {
                this._includeLinks = value;
            }
        }

        public bool ShowOnlyVisible
        {
            get
            {
                return this._showOnlyVisible;
            }
            set
            {
                this._showOnlyVisible = value;
            }
        }

        /// <summary>
        /// Nothing here checks that the id names an existing element; it stays null until assigned.
        /// </summary>
        public ElementId OwnerElementId
        {
            get
            {
                return this._ownerElementId;
            }
            set
            {
                this._ownerElementId = value;
            }
        }

        /// <summary>
        /// The setter keeps the reference it is given, so later changes to that box object show
        /// through this property.
        /// </summary>
        public BoundingBoxXYZ ClipBounds
        {
            get
            {
                return this._clipBounds;
            }
            set
            {
                this._clipBounds = value;
            }
        }
    }

}
