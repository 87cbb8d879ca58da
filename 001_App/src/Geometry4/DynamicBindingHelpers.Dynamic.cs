using App.Models3;
using Geometry;

namespace Geometry4
{
    /// <summary>
    /// The axes of a catalog, track or sample batch under the names the frame, face and transform
    /// members call them by (GetAxes, GetCatalogAxes, GetAxisSet) = ToAxisSet.
    /// </summary>
    public static partial class DynamicBindingHelpers
    {
        private static AxisSet GetAxes(Catalog2 ad) => ToAxisSet(ad);

        private static AxisSet GetCatalogAxes(Catalog2 catalog) => ToAxisSet(catalog);

        public static AxisSet GetAxisSet(Catalog2 catalog) => ToAxisSet(catalog);

        public static AxisSet GetAxisSet(Track track) => ToAxisSet(track);
    }
}
