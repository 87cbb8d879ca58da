// Missing member written from its caller (001 App/ReferenceLevels/ElementHelpers.4.cs, fire
// dampers and collars): after a fitting is placed on a duct or pipe, the pieces joined to it.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The elements joined to a family instance's connectors (for a fitting placed on a curve:
        /// the curve pieces on both sides), each once; empty for an instance without connectors.
        /// </summary>
        public static List<Element> CollectNewlyAddedElements(FamilyInstance instance)
        {
            IEnumerable<Connector> connectors = instance?.MEPModel?.ConnectorManager?.Connectors ?? Enumerable.Empty<Connector>();
            return connectors.SelectMany(c => c.AllRefs).Select(r => r.Owner)
                .Where(o => o != null && o.Id != instance.Id).GroupBy(o => o.Id).Select(g => g.First()).ToList();
        }
    }
}
