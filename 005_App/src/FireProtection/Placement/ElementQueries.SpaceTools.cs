// Members of the space tools (ElementQueries.Elevations.cs, .ViewPlans.cs), as part 001's twin holds them
// (App/ReferenceLevels/ElementHelpers.ReferenceLevels.cs, .Lambdas.cs): the methods of their lambdas and the colour
// conversion of the space colour overrides.
using RoomData;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        /// <summary>A row whose difference is set and not zero (a value that changed).</summary>
        private static bool HasChangedValue(ElementStyle style) => style.Suffix != null && style.Suffix != "0";

        /// <summary>A property name as the band names are matched against it (lower case).</summary>
        private static string Normalize(string name) => name.ToLowerInvariant();
    }
}

namespace RevitExtensions
{
    public static partial class ElementBuilders
    {
        /// <summary>A settings colour as a host colour.</summary>
        public static Autodesk.Revit.DB.Color ToHostColor(System.Drawing.Color color) => ElementConverters.ToRevitColor(color);
    }
}
