/*
 * OffsetOptions is an option set holding a single offset value. The value starts at 0 and can be
 * set to any double, including negative values or NaN.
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
    public class OffsetOptions : App.Contracts3.EntityBase, IOptionSet, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Graph2.Element2
    {

        /// <summary>
        /// A new instance reports 0 until Offset is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Offset__BackingField = 0;

        public virtual double Offset { get => Offset__BackingField; set => Offset__BackingField = value; }
    }
}
