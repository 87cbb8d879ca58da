using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementTagExport;

namespace App.RebarGeometry
{
    /// <summary>
    /// What the 2-D view export reads before it walks a view (GeometryExportContext's constructor):
    /// the export settings, the ids of the elements to export per document path, the tolerance
    /// below which linked segments are merged, and the categories exported as faces and as curves
    /// (their hidden lines kept).
    /// </summary>
    public class ExportCache
    {
        public IExportSettings Settings { get; set; }

        public Dictionary<string, List<ElementId>> ElementIdsByDocument { get; set; } = new Dictionary<string, List<ElementId>>();

        public double LinearTolerance { get; set; }

        public List<long> FaceCategoryIds { get; set; } = new List<long>();

        public List<long> CurveCategoryIds { get; set; } = new List<long>();

        /// <summary>The categories the export was asked for.</summary>
        public List<BuiltInCategory> Categories { get; set; } = new List<BuiltInCategory>();
    }
}
