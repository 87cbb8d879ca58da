using Autodesk.Revit.DB;
using LayoutModel;
using RequestModel;

namespace KeyHelpers
{
    /// <summary>The settings side of the accessor.</summary>
    public static partial class ActiveViewAccessor
    {

        /// <summary>A setting row's tag request, whose items carry the stored leader handles.</summary>
        public static TagRequest CreateRequest(FilterElement filter) => filter.GetRequest().GetTagRequest();

        public static long GetTagTypeId(FamilySymbol symbol) => ElementHelpers.CurveProvider.GetIdValue(symbol.Id);

        /// <summary>A tag type has a leader end point when it is a type of a tag category.</summary>
        public static bool HasEndpoint(FamilySymbol symbol) => symbol.Category != null && symbol.Category.IsTagCategory;
    }
}
