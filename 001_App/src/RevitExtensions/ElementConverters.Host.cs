// Members of ElementConverters that no file holds, written from their callers in the material
// readers of ElementExtensions.10/.18 (BuildInstanceMaterial, BuildFallbackMaterial,
// GetMaterialBreakdown). Only the members those callers use.
using System.Collections.Generic;
using App.Contracts3;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// A material as the node a layer or an element's material division is kept as (guess: the
        /// material node of ExportLayers, cached under the material id; the key names the element's
        /// division and does not change the node). No material gives an unnamed node that the
        /// caller names.
        /// </summary>
        public static App.Graph2.Node GetRegionDivision(this Material material, string key, Options.ConfigRoot config, Dictionary<string, List<IEntity>> cache)
            => material == null ? new App.Graph2.Node() : ExportMaterialNode(material, cache);

        /// <summary>The same without a division key.</summary>
        public static App.Graph2.Node GetRegionDivision(this Material material, Options.ConfigRoot config, Dictionary<string, List<IEntity>> cache)
            => GetRegionDivision(material, null, config, cache);
    }
}
