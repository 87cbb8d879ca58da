/*
 * TripleRangeOptions is an option set with three values, Low, Mid and High, all starting at 0.
 * Like RangeOptions, it also implements IOffset.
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
    public partial class TripleRangeOptions : App.Contracts3.EntityBase, IOptionSet, App.Contracts3.IEntity, App.Contracts3.IRecord, IOffset, App.Contracts3.Attribute2, App.Graph2.Element2
    {

        /// <summary>
        /// All three values start at 0, so on a new instance Low, Mid and High are equal.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Low__BackingField = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Mid__BackingField = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double High__BackingField = 0;

        /// <summary>
        /// Each setter stores its value alone, and nothing keeps Low &lt;= Mid &lt;= High. For
        /// example, setting Low to 5 while Mid and High are still 0 leaves Low above both.
        /// </summary>
        public virtual double Low { get => Low__BackingField; set => Low__BackingField = value; }
        public virtual double Mid { get => Mid__BackingField; set => Mid__BackingField = value; }
        public virtual double High { get => High__BackingField; set => High__BackingField = value; }
    }
}
