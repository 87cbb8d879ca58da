// Members of ElementConverters that the energy and room exports call (ElementConverters.cs
// GetSpatialBoundariesWithOptions, .Spatial ConvertEnergyModel): a room's or space's boundary
// record through the spatial geometry calculator, and an analytical space as the record of the
// room or space it is made from.
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// A room's or space's boundary as a record, from the volume the calculator computes: the
        /// outline of its bottom face (the record's curve, Attributes) and the element's location
        /// point (Metadata, its centre), with its name, identity and parameters. Cached under the
        /// element id.
        /// </summary>
        public static App.Models4.Document2 GetSpatialBoundariesFromCalculator(this SpatialElement spatialElement, SpatialElementGeometryCalculator calculator, Options.ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            App.Models4.Document2 record = ElementExtensions.GetSingleElementByKey<App.Models4.Document2>(cache, spatialElement.Id);
            if (record != null) return record;
            Solid volume = calculator.CalculateSpatialElementGeometry(spatialElement)?.GetGeometry();
            PlanarFace bottom = volume?.Faces.OfType<PlanarFace>().FirstOrDefault(face => face.FaceNormal.IsAlmostEqualTo(-XYZ.BasisZ));
            record = new App.Models4.Document2 { Description = spatialElement.Name };
            if (bottom != null) record.Attributes = ToCompositeCurve(bottom.GetOuterCurveLoop());
            if (spatialElement.Location is LocationPoint location) record.Metadata = ToPointData(location);
            PointTransforms.CopyIdentity(record, spatialElement);
            PointTransforms.MapParameters(record, spatialElement, config.Templates);
            PointTransforms.CopyParameters(record, spatialElement, config.Templates);
            PointTransforms.AddToCache(cache, spatialElement.Id, record);
            return record;
        }

        /// <summary>
        /// An analytical space of the energy model as the boundary record of the room or space it
        /// is made from (GetSpatialBoundaries); null when that element is not found.
        /// </summary>
        public static App.Models4.Document2 ConvertEnergySpace(this EnergyAnalysisSpace space, Options.ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            SpatialElement spatialElement = ElementExtensions.GetElementFromLink(space.Document, space.CADObjectUniqueId, null) as SpatialElement;
            return spatialElement == null ? null : GetSpatialBoundaries(spatialElement, config, cache);
        }
    }
}
