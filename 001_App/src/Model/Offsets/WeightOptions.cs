/*
 * WeightOptions is an option set with one Weight, which starts at 0 and can be set to any double
 * with no range check.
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
    public class WeightOptions : App.Contracts3.EntityBase, IOptionSet, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Graph2.Element2
    {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double Weight__BackingField = 0;

        /// <summary>
        /// This Weight is separate from the Weight on Anchor and Segment, so setting one does not
        /// change the other.
        /// </summary>
        public virtual double Weight { get => Weight__BackingField; set => Weight__BackingField = value; }
    }
}
