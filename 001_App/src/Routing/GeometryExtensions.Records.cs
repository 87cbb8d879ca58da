using System.Collections.Generic;
using Diagram.Model;

namespace Routing
{
    /// <summary>
    /// For FilterEmptyGroups of GeometryExtensions.Layers: a cell's or curve's network matches the
    /// exclusion dictionary when the dictionary holds it as a
    /// key; no dictionary excludes nothing.
    /// </summary>
    public static partial class GeometryExtensions
    {
        public static bool Matches(this Network2 network, Dictionary<Network2, BagContainer> excluded) =>
            excluded != null && network != null && excluded.ContainsKey(network);
    }
}
