// Members of ElementExtensions.14.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Operations;
using Diagnostics;
using Geometry;
using Loading;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using Options;
using Resources;
using Valuation;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {


        public static List<PointIndexSet> GetGeometryItems(this Element element, Autodesk.Revit.DB.Options ptions,
            ConfigRoot anglesAndLengths = null)
        {
            if (element == null)
                return null;
            List<PointIndexSet> elementFaces = GetFaces(element, ptions, anglesAndLengths)
                .Select(x => new PointIndexSet() { Face = x })
                .ToList();

            elementFaces.AddRange(GetElementGeometry(element, ptions, anglesAndLengths).Where(g => g.GetType() == typeof(Mesh))
                .Cast<Mesh>().Select(m => new PointIndexSet { Mesh = m }));

            elementFaces.AddRange(GetGeometryCurves(element, ptions, anglesAndLengths, false).Select(e => new PointIndexSet() { Curve = e }));

            return elementFaces.Where(f => !f.IsEmpty).ToList();
        }

        public static OperationList CreateMullionRecord(this Mullion mullion, ConfigRoot anglesAndLengths,
            Dictionary<string, List<IEntity>> limits = null)
        {
            if (mullion?.Symbol == null)
                return null;

            // A record already stored under this mullion id is returned as is, so each mullion is
            // built only once per limits cache.
            OperationList mullionFace = GetSingleElementByKey<OperationList>(limits, mullion.Id);

            if (mullionFace != null)
                return mullionFace;

            Node mullionCurves = BuildInstanceMaterial(mullion, anglesAndLengths, limits);
            INodeInfo mullionProfile = ElementConverters.GetSectionProfile(mullion.MullionType, anglesAndLengths, limits);

            // A missing profile is only logged; the extrusion is still attempted with a null
            // profile.
            if (mullionProfile == null)
                Logger.LogWarning(string.Format(StringTable.MullionProfileMissingFormat(), GetIntegerId(mullion.Id)));

            double mullionDepth = ObtainMullionTolerance(mullion, anglesAndLengths);

            List<PriceQuote> extrusion = new List<PriceQuote>() { ShapeFactory.ComputeExtrusion(mullionProfile, mullionCurves, mullionDepth, mullion.Symbol.Name) };

            mullionFace = new OperationList() { Description = mullion.Symbol.Name, Operations = extrusion };

            PointTransforms.StoreMullionGeometry(mullionFace, mullion.Symbol);

            PointTransforms.SaveUniqueFaces(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            PointTransforms.SaveTemplateValues(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            // Storing under the mullion id is what lets the cache lookup above find this record on
            // later calls.
            PointTransforms.StoreElementGeometry(limits, mullion.Id, mullionFace);

            return mullionFace;
        }
    }
}
