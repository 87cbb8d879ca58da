// Stand-in for the host's API (Autodesk.Revit.DB.Analysis): the energy analysis model. Called
// members only. The stand-in model has one analytical space per room or space of the document
// and one vertical surface per boundary segment (from the level up to the space's height); a
// segment two spaces share is one surface, the second space being its adjacent space. Openings
// are the family instances the segment's element hosts, by their boxes. No shading surfaces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB.Analysis
{
    public enum EnergyAnalysisDetailModelTier { NotComputed = 0, Final = 1, FirstLevelBoundaries = 2, SecondLevelBoundaries = 3 }
    public enum EnergyModelType { SpatialElement = 0, BuildingElement = 1 }
    public enum gbXMLExportComplexity { Simple = 0, Complex = 1, SimpleWithShadingSurfaces = 2, ComplexWithShadingSurfaces = 3, ComplexWithMullionsAndShadingSurfaces = 4 }
    public enum AnalysisMode { ConceptualMasses = 0, BuildingElements = 1, ConceptualMassesAndBuildingElements = 2 }

    public class EnergyAnalysisDetailModelOptions
    {
        public EnergyAnalysisDetailModelTier Tier { get; set; } = EnergyAnalysisDetailModelTier.NotComputed;
        public EnergyModelType EnergyModelType { get; set; } = EnergyModelType.SpatialElement;
        public bool ExportMullions { get; set; }
        public bool IncludeShadingSurfaces { get; set; }
        public bool SimplifyCurtainSystems { get; set; }
    }

    /// <summary>The energy settings of a document (one per document).</summary>
    public class EnergyDataSettings
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, EnergyDataSettings> settings = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, EnergyDataSettings>();
        public static EnergyDataSettings GetFromDocument(Document document) => settings.GetValue(document, d => new EnergyDataSettings());
        public gbXMLExportComplexity ExportComplexity { get; set; } = gbXMLExportComplexity.Simple;
        public bool ExportDefaults { get; set; } = true;
        public double SliverSpaceTolerance { get; set; }
        public AnalysisMode AnalysisType { get; set; } = AnalysisMode.BuildingElements;
        public bool EnergyModel { get; set; } = true;
    }

    public partial class EnergyAnalysisDetailModel
    {
        private readonly List<EnergyAnalysisSpace> spaces = new List<EnergyAnalysisSpace>();
        public EnergyAnalysisDetailModelOptions Options { get; private set; }
        public IList<EnergyAnalysisSpace> GetAnalyticalSpaces() => spaces.ToList();
        /// <summary>The document's energy model (the last one created), null when there is none.</summary>
        public static EnergyAnalysisDetailModel GetMainEnergyAnalysisDetailModel(Document document) => document.Elements.OfType<EnergyAnalysisDetailModel>().LastOrDefault();
        public IList<EnergyAnalysisSurface> GetAnalyticalShadingSurfaces() => new List<EnergyAnalysisSurface>();
        public IList<EnergyAnalysisSurface> GetAnalyticalSurfaces() => spaces.SelectMany(s => s.GetAnalyticalSurfaces()).Distinct().ToList();

        /// <summary>Builds the model of the document's rooms and spaces (in the open transaction).</summary>
        public static EnergyAnalysisDetailModel Create(Document document, EnergyAnalysisDetailModelOptions options)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
            var model = document.AddElement(new EnergyAnalysisDetailModel(document) { Options = options });
            var surfaces = new Dictionary<string, EnergyAnalysisSurface>();
            foreach (var spatial in document.Elements.OfType<SpatialElement>().Where(s => s.Boundary.Count > 0).ToList())
            {
                var space = document.AddElement(new EnergyAnalysisSpace(document) { Name = spatial.Name, SpaceName = spatial.Name, CADObjectUniqueId = spatial.UniqueId });
                model.spaces.Add(space);
                double bottom = spatial.Level?.Elevation ?? 0.0, top = bottom + spatial.UnboundedHeight;
                foreach (var segment in spatial.Boundary.SelectMany(loop => loop))
                {
                    XYZ a = segment.GetCurve().GetEndPoint(0), b = segment.GetCurve().GetEndPoint(1);
                    string name = SurfaceKey(segment.ElementId, a, b);
                    if (surfaces.TryGetValue(name, out var shared))
                    {
                        if (shared.AdjacentSpace == null && shared.Space != space) shared.AdjacentSpace = space;
                        space.Surfaces.Add(shared);
                        continue;
                    }
                    var boundingElement = document.GetElement(segment.ElementId);
                    var surface = document.AddElement(new EnergyAnalysisSurface(document)
                    {
                        Name = name, SurfaceName = name, Space = space,
                        CADObjectUniqueId = boundingElement?.UniqueId ?? string.Empty, CADLinkUniqueId = string.Empty
                    });
                    surface.Polyloop.AddRange(new[] { new XYZ(a.X, a.Y, bottom), new XYZ(b.X, b.Y, bottom), new XYZ(b.X, b.Y, top), new XYZ(a.X, a.Y, top) });
                    if (boundingElement != null) AddOpenings(document, surface, boundingElement, a, b);
                    surfaces[name] = surface;
                    space.Surfaces.Add(surface);
                }
            }
            return model;
        }

        /// <summary>One name for a segment of an element, whichever way round the space runs it.</summary>
        private static string SurfaceKey(ElementId elementId, XYZ a, XYZ b)
        {
            string P(XYZ p) => string.Format(CultureInfo.InvariantCulture, "{0:0.###},{1:0.###}", p.X, p.Y);
            var ends = new[] { P(a), P(b) }.OrderBy(s => s, StringComparer.Ordinal).ToArray();
            return elementId.Value.ToString(CultureInfo.InvariantCulture) + ":" + ends[0] + ":" + ends[1];
        }

        /// <summary>The instances the element hosts whose point lies on the segment, as rectangles of their boxes in the surface.</summary>
        private static void AddOpenings(Document document, EnergyAnalysisSurface surface, Element host, XYZ a, XYZ b)
        {
            XYZ along = b.Subtract(a);
            double length = along.GetLength();
            if (length < 1e-9) return;
            XYZ u = along.Divide(length);
            foreach (var instance in document.Elements.OfType<FamilyInstance>().Where(f => f.Host == host && f.BoundingBox != null && f.Location is LocationPoint).ToList())
            {
                XYZ p = ((LocationPoint)instance.Location).Point;
                double t = p.Subtract(a).DotProduct(u);
                XYZ foot = a.Add(u.Multiply(t));
                if (t < 0 || t > length || Math.Sqrt(Math.Pow(foot.X - p.X, 2) + Math.Pow(foot.Y - p.Y, 2)) > 1e-3) continue;
                BoundingBoxXYZ box = instance.BoundingBox;
                double t0 = double.MaxValue, t1 = double.MinValue;
                foreach (var corner in new[] { box.Min, box.Max, new XYZ(box.Min.X, box.Max.Y, 0), new XYZ(box.Max.X, box.Min.Y, 0) })
                {
                    double s = corner.Subtract(a).DotProduct(u);
                    t0 = Math.Min(t0, s); t1 = Math.Max(t1, s);
                }
                XYZ s0 = a.Add(u.Multiply(t0)), s1 = a.Add(u.Multiply(t1));
                var opening = document.AddElement(new EnergyAnalysisOpening(document) { Name = instance.Name, OpeningName = surface.SurfaceName + ":" + instance.Id.Value, CADObjectUniqueId = instance.UniqueId, CADLinkUniqueId = string.Empty });
                opening.Polyloop.AddRange(new[] { new XYZ(s0.X, s0.Y, box.Min.Z), new XYZ(s1.X, s1.Y, box.Min.Z), new XYZ(s1.X, s1.Y, box.Max.Z), new XYZ(s0.X, s0.Y, box.Max.Z) });
                surface.Openings.Add(opening);
            }
        }
    }

    public partial class EnergyAnalysisSpace
    {
        public string SpaceName { get; set; } = string.Empty;
        public string CADObjectUniqueId { get; set; } = string.Empty;
        internal List<EnergyAnalysisSurface> Surfaces { get; } = new List<EnergyAnalysisSurface>();
        public IList<EnergyAnalysisSurface> GetAnalyticalSurfaces() => Surfaces.ToList();
    }

    public partial class EnergyAnalysisSurface
    {
        public string SurfaceName { get; set; } = string.Empty;
        public string CADObjectUniqueId { get; set; } = string.Empty;
        public string CADLinkUniqueId { get; set; } = string.Empty;
        internal EnergyAnalysisSpace Space { get; set; }
        internal EnergyAnalysisSpace AdjacentSpace { get; set; }
        internal List<XYZ> Polyloop { get; } = new List<XYZ>();
        internal List<EnergyAnalysisOpening> Openings { get; } = new List<EnergyAnalysisOpening>();
        public EnergyAnalysisSpace GetAnalyticalSpace() => Space;
        public EnergyAnalysisSpace GetAdjacentAnalyticalSpace() => AdjacentSpace;
        public IList<EnergyAnalysisOpening> GetAnalyticalOpenings() => Openings.ToList();
        public IList<XYZ> GetPolyloop() => Polyloop.ToList();
    }

    public partial class EnergyAnalysisOpening
    {
        public string OpeningName { get; set; } = string.Empty;
        public string CADObjectUniqueId { get; set; } = string.Empty;
        public string CADLinkUniqueId { get; set; } = string.Empty;
        /// <summary>Text naming the element the opening comes from, its id between markers.</summary>
        public string OriginatingElementDescription { get; set; } = string.Empty;
        internal List<XYZ> Polyloop { get; } = new List<XYZ>();
        public IList<XYZ> GetPolyloop() => Polyloop.ToList();
    }
}
