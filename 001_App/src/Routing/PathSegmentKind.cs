using Diagram.Model;

namespace Routing
{
    /// <summary>
    /// The kind of a path segment as IsReachable(PathSegment) names it: PathSegment.Kind is a
    /// SharedKindF, whose Default is Kind0, the kind GetSpatialKind gives what is no room, space
    /// or area.
    /// </summary>
    internal static class PathSegmentKind
    {
        public const SharedKindF Default = SharedKindF.Kind0;
    }
}
