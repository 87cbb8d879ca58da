// Members of ElementConverters that the host-to-model conversions call (ElementConverters.cs, .Placement,
// .Spatial): an instance's placement frame, a host type's layers, a family type's layer map.
using System.Collections.Generic;
using App.Contracts3;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// The family instance's placement as an own frame: the origin and the three axes of its
        /// transform (ConvertFamilyInstance keeps it as the component node's body).
        /// </summary>
        public static Mechanics.Frame2 GetFrame(this FamilyInstance instance)
        {
            if (instance == null) return null;
            Transform transform = instance.GetTransform();
            return new Mechanics.Frame2(transform.Origin.XyzToPointData(), ToVector(transform.BasisX), ToVector(transform.BasisY), ToVector(transform.BasisZ));
        }

        /// <summary>
        /// A wall, floor, roof or ceiling type's layers as an entry list (the exporters' Contact):
        /// one entry per layer of its compound structure in the structure's order, each with its
        /// material as a node (the category's material when the layer has none) and its width in
        /// display units of a section dimension. Cached under the type id and prefix; a type without a structure gives an
        /// empty list.
        /// </summary>
        public static Models.EntryList ExportLayers(this HostObjAttributes hostType, string prefix = null, Options.ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            if (hostType == null) return null;
            config = Mapping.ModelExtensions.EnsureRoot(config);
            string key = ElementExtensions.FormatIdLabel(hostType.Id, prefix);
            Models.EntryList list = ElementExtensions.GetSingleElementByKey<Models.EntryList>(cache, key);
            if (list != null) return list;
            list = new Models.EntryList { Description = hostType.Name };
            foreach (CompoundStructureLayer layer in hostType.GetCompoundStructure()?.GetLayers() ?? new List<CompoundStructureLayer>())
            {
                Material material = hostType.Document.GetElement(layer.MaterialId) as Material ?? hostType.Category?.Material;
                list.Entries.Add(new Models.Sample { Description = material?.Name, Details = ExportMaterialNode(material, cache), Weight = ConvertToInternal(layer.Width, SpecTypeId.SectionDimension) });
            }
            PointTransforms.ApplyTypeInfo(list, hostType);
            PointTransforms.ApplyParameters(list, hostType, config.Templates);
            PointTransforms.AddToCache(cache, key, list);
            return list;
        }

        /// <summary>
        /// A family type's layer map as the hosted-instance records (.Placement) keep it: an entry list named
        /// by the type, one entry per material the type uses (its material node), with the type's
        /// identity and parameters. Cached under the type id.
        /// </summary>
        public static Models.EntryList GetLayerMap(this FamilySymbol symbol, Options.ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            if (symbol == null) return null;
            config = Mapping.ModelExtensions.EnsureRoot(config);
            Models.EntryList list = ElementExtensions.GetSingleElementByKey<Models.EntryList>(cache, symbol.Id);
            if (list != null) return list;
            list = new Models.EntryList { Description = ElementExtensions.GetFamilyAndTypeName(symbol) };
            foreach (ElementId materialId in symbol.GetMaterialIds(false))
            {
                Material material = symbol.Document.GetElement(materialId) as Material;
                if (material != null) list.Entries.Add(new Models.Sample { Description = material.Name, Details = ExportMaterialNode(material, cache) });
            }
            PointTransforms.ApplyTypeInfo(list, symbol);
            PointTransforms.ApplyParameters(list, symbol, config.Templates);
            PointTransforms.AddToCache(cache, symbol.Id, list);
            return list;
        }

        /// <summary>A layer's material as a node: its name and parameters, cached under the material id.</summary>
        static App.Graph2.Node ExportMaterialNode(Material material, Dictionary<string, List<IEntity>> cache)
        {
            if (material == null) return null;
            App.Graph2.Node node = ElementExtensions.GetSingleElementByKey<App.Graph2.Node>(cache, material.Id);
            if (node != null) return node;
            node = new App.Graph2.Node { Description = material.Name };
            PointTransforms.CopyMaterialProperties(node, material);
            PointTransforms.AddToCache(cache, material.Id, node);
            return node;
        }
    }
}
