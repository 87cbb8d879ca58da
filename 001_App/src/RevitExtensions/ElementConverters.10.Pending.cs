namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using LineSegment = Geometry.LineSegment;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;
    using Annotations3;
    using App.Configuration;
    using App.Curves;
    using App.Geometry;
    using App.Graph2;
    using App.Models4;
    using App.Contracts3;
    using Pricing;
    using Core.Models;
    using Diagnostics;
    using Geometry;
    using Geometry.Sections;
    using Mapping;
    using Model;
    using Model.Offsets;
    using Model.Ports;
    using Options;
    using Resources;
    using Text;

    public static partial class ElementConverters
    {



        /// <summary>
        /// Convenience overload without a prefix. The explicit null cast picks the string overload.
        /// </summary>
        public static IEdgeReference GetCompoundLayerInfo(this HostObjAttributes hostType, ConfigRoot settings = null, Dictionary<string, List<IEntity>> cache = null)
        {
            return GetCompoundLayerInfo(hostType, (string)null, settings, cache);
        }

        /// <summary>
        /// Reads the single structural layer of a wall, floor or roof type. The result is cached
        /// per type id and prefix, so repeated calls return the same object.
        /// </summary>
        public static IEdgeReference GetCompoundLayerInfo(this HostObjAttributes hostType, string prefix = null, ConfigRoot settings = null, Dictionary<string, List<IEntity>> cache = null)
        {
            var document = hostType.Document;
            settings = ModelExtensions.EnsureRoot(settings);
            var key = ElementExtensions.FormatIdLabel(hostType.Id, prefix);
            var result = ElementExtensions.GetSingleElementByKey<MarkerStyle>(cache, key);
            if (result != null) return result;

            IAnalysisBase material = null;
            var thickness = 0.0;
            var layers = hostType.GetCompoundStructure()?.GetLayers();
            if (layers != null)
            {
                var multipleStructuralLayers = false;
                var otherLayers = false;
                foreach (var layer in layers)
                {
                    if (layer.Function == MaterialFunctionAssignment.Structure)
                    {
                        // A second structural layer is treated as ambiguous. Thickness goes back
                        // to zero and the scan stops, so no thickness is taken from either layer.
                        if (thickness != 0.0)
                        {
                            multipleStructuralLayers = true;
                            thickness = 0.0;
                            break;
                        }
                        thickness = ConvertToInternal(layer.Width, SpecTypeId.SectionDimension);
                        var layerMaterial = document.GetElement(layer.MaterialId) as Material;
                        // A layer without its own material uses the category material. If that
                        // resolves to no asset either, an undefined material stands in so the
                        // result always carries one.
                        if (layerMaterial == null) layerMaterial = hostType.Category.Material;
                        material = GetMaterialAsset(layerMaterial, prefix, settings, cache);
                        if (material == null)
                        {
                            Logger.Log(string.Concat(StringTable.MaterialNotResolvedMessage(), ElementExtensions.GetIntegerId(hostType.Id).ToString()));
                            material = ElementExtensions.BuildMaterialAsset(StructuralMaterialType.Undefined, prefix);
                        }
                    }
                    else if (layer.Function == MaterialFunctionAssignment.StructuralDeck)
                        Logger.Log(string.Format(StringTable.StructuralDeckLayerMessage(), hostType.Id));
                    else
                        otherLayers = true;
                }
                if (otherLayers) Logger.Log(string.Format(StringTable.NonStructuralLayersMessage(), hostType.Id));
                // A zero thickness means no structural layer was found, or that several made the
                // thickness ambiguous. In both cases the result is still built and cached with a
                // thickness of zero.
                if (multipleStructuralLayers)
                    FamilyLoaderExtensions.LogHostAttributesId(hostType);
                else if (thickness == 0.0)
                    Logger.Log(string.Format(StringTable.NoStructuralLayerMessage(), ElementExtensions.GetIntegerId(hostType.Id)));
            }
            else
                Logger.Log(string.Format(StringTable.NoCompoundStructureMessage(), hostType.Id));

            // The edge side depends on the host kind: walls use Side2, floors Side1, and every
            // other type Side0.
            var side = EdgeSide.Side0;
            if (hostType is WallType) side = EdgeSide.Side2;
            else if (hostType is FloorType) side = EdgeSide.Side1;

            result = new MarkerStyle
            {
                Style = side,
                Size = thickness,
                Position = material,
                Description = hostType.Name
            };
            PointTransforms.ApplyTypeInfo(result, hostType);
            PointTransforms.ApplyParameters(result, hostType, settings.Templates);
            PointTransforms.ApplyLayerParameters(result, hostType, settings.Templates);
            // Type info and parameters are applied before the result is cached, so cached hits
            // come back complete.
            PointTransforms.AddToCache(cache, key, result);
            return result;
        }




        public static Element ResolveElement(this Document2 model, Document document, ConfigRoot settings = null, Dictionary<Guid, List<long>> cache = null)
        {
            return CreateDocumentElement(model, document, settings, cache);
        }


    }
}
