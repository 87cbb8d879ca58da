// Members of ElementConverters that the material readers of ElementExtensions.Materials/.Worksets
// (BuildInstanceMaterial, BuildFallbackMaterial, GetMaterialBreakdown) and the pipe model of .16
// (GetOrCreatePipeModel) call.
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// A material as the node a layer or an element's material division is kept as (the
        /// material node of ExportLayers, cached under the material id; the key names the element's
        /// division and does not change the node). No material gives an unnamed node that the
        /// caller names.
        /// </summary>
        public static App.Graph2.Node GetRegionDivision(this Material material, string key, Options.ConfigRoot config, Dictionary<string, List<IEntity>> cache)
            => material == null ? new App.Graph2.Node() : ExportMaterialNode(material, cache);

        /// <summary>The same without a division key.</summary>
        public static App.Graph2.Node GetRegionDivision(this Material material, Options.ConfigRoot config, Dictionary<string, List<IEntity>> cache)
            => GetRegionDivision(material, null, config, cache);

        /// <summary>
        /// A pipe segment as the offset options CreatePipeSegment reads back into one: its name, its
        /// roughness as the offset, and as path data its material's name (Kind), its schedule type's
        /// name (Id), its description (Label) and its sizes (nominal, inner, outer diameter as X, Y, Z),
        /// lengths in model units. Cached under the segment id.
        /// </summary>
        public static Model.Offsets.OffsetOptions ToPipeSegmentData(this Autodesk.Revit.DB.Plumbing.PipeSegment segment, Options.ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            if (segment == null) return null;
            var options = ElementExtensions.GetSingleElementByKey<Model.Offsets.OffsetOptions>(cache, segment.Id);
            if (options != null) return options;
            options = new Model.Offsets.OffsetOptions { Description = segment.Name, Offset = ConvertToInternal(segment.Roughness, SpecTypeId.Length) };
            options.Origin.Add(new Model.Ports.PathData
            {
                Kind = (segment.Document.GetElement(segment.MaterialId) as Material)?.Name,
                Id = segment.Document.GetElement(segment.ScheduleTypeId)?.Name,
                Label = segment.Description,
                Points = segment.Sizes.Select(size => new Model.Ports.Coordinate { X = ConvertToInternal(size.NominalDiameter, SpecTypeId.Length), Y = ConvertToInternal(size.InnerDiameter, SpecTypeId.Length), Z = ConvertToInternal(size.OuterDiameter, SpecTypeId.Length) }).ToList(),
            });
            PointTransforms.AddToCache(cache, segment.Id, options);
            return options;
        }
    }
}
