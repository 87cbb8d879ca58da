using Configuration2;
using Diagram.Model;
using Curve2 = Diagram.Model.Curve2;

namespace Routing
{
    /// <summary>
    /// Members of GeometryExtensions that the routing code calls under names no file held, joined to
    /// the members that do the work (issue 5 job 3): a range setting by kind is Lookup (cell, curve,
    /// path segment) or FindByKind (block); a reading by kind is Lookup.
    /// </summary>
    public static partial class GeometryExtensions
    {
        public static RangeSettings GetRangeSettings(this Cell cell, SharedKindO kind) => Lookup(cell, kind);

        public static RangeSettings GetRangeSettings(this Curve2 curve, SharedKindL kind) => Lookup(curve, kind);

        public static RangeSettings GetRangeSettings(this PathSegment segment, SharedKindK kind) => Lookup(segment, kind);

        public static RangeSettings GetBlockRangeSettings(this Block2 block, SharedKindP kind) => FindByKind(block, kind);

        public static RangeSettings FindSetting(this Block2 block, SharedKindP kind) => FindByKind(block, kind);

        public static RangeSettings GetRange(this Block2 block, SharedKindP kind) => FindByKind(block, kind);

        public static Reading GetReading(this IMeasurable measurable, SharedKindP kind) => Lookup(measurable, kind);

        /// <summary>A reading's kind is the asked kind (SharedKindP is no flag set).</summary>
        public static bool Matches(this SharedKindP kind, SharedKindP other) => kind == other;
    }
}
