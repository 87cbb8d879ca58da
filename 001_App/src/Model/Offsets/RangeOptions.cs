/*
 * RangeOptions is an option set with a Min and a Max, both 0 at first. It also implements IOffset.
 */
using System.Windows;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Drawing2D;

using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Autodesk.Revit.DB.Visual;

namespace Model.Offsets
{
    public partial class RangeOptions : App.Contracts3.EntityBase, IOptionSet, App.Contracts3.IEntity, App.Contracts3.IRecord, IOffset, App.Contracts3.Attribute2, App.Graph2.Element2
    {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Min__BackingField = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Max__BackingField = 0;

        /// <summary>
        /// The setters shown store each bound on its own without comparing them, so Min can end up
        /// above Max. Code that reads the range cannot rely on Min &lt;= Max from this class alone.
        /// </summary>
        public virtual double Min { get => Min__BackingField; set => Min__BackingField = value; }
        public virtual double Max { get => Max__BackingField; set => Max__BackingField = value; }
    }
}
