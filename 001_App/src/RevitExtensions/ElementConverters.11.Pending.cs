using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using ClosedXML.Excel;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using Curve = Autodesk.Revit.DB.Curve;
using DataFormats = System.Windows.Forms.DataFormats;
using File = System.IO.File;
using Path = System.IO.Path;
using Cells = App.Models3;
using x175a18244065e7d5 = Model.Components;
namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Shares the family-instance path with ComponentNode, so both produce placed components.
        /// </summary>
        public static Autodesk.Revit.DB.Element ResolveElement(this Reporting.Options.ReportOptions source, Autodesk.Revit.DB.Document document, Options.ConfigRoot config = null, Dictionary<System.Guid, List<long>> elementIds = null)
            => CreateFamilyInstance(source, document, config, elementIds);
    }
}
