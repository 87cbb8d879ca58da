// Lambda-cache entries and call sites of ElementExtensions for ComputeCutRegions (.FaceLoops) and the
// closures of .20 (ConnectionSearch,
// ParameterGroupFilter, DocumentContext). Their sibling BuildSolidsFromHosts (ElementExtensions.Rotation) clones,
// splits and filters host solids the same way.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        private sealed partial class DelegateCache
        {
            internal ElementId GetTupleElementId((ElementId, IEnumerable<ElementId>) host) => host.Item1;

            internal long ElementIdToLong(ElementId id) => GetIntegerId(id);

            internal Solid CloneSolidCopy(Solid solid) => SolidUtils.Clone(solid);

            internal Solid CloneSolidDuplicate(Solid solid) => SolidUtils.Clone(solid);

            internal Solid CloneSolidInstance(Solid solid) => SolidUtils.Clone(solid);

            internal IEnumerable<Solid> SplitSolidParts(Solid solid) => SolidUtils.SplitVolumes(solid);

            internal IEnumerable<Solid> SplitSolidVolumeParts(Solid solid) => SolidUtils.SplitVolumes(solid);

            /// <summary>A part of the split (as IsSolidNotNull of BuildSolidsFromHosts).</summary>
            internal bool IsSolidAvailable(Solid solid) => solid != null;

            /// <summary>A solid the half-space cut left something of (as HasSolidGeometry).</summary>
            internal bool IsSolidReady(Solid solid) => solid != null && solid.Volume > 0;

            /// <summary>A solid the second cut left something of (as HasSolidGeometry).</summary>
            internal bool IsSolidExisting(Solid solid) => solid != null && solid.Volume > 0;

            /// <summary>A face's inner loop as a region without holes (as the openings are wrapped).</summary>
            internal ConstraintGroup WrapCurveSegment(Curve2 curve) => new ConstraintGroup(curve, new List<Curve2>());

            /// <summary>A curved boundary piece that is sampled into a polyline: a parametric curve.</summary>
            internal bool IsParametricCurve(Curve2 curve) => curve is ParametricCurve;
        }

        /// <summary>The call sites of ParameterGroupFilter, created on first use.</summary>
        private static class ParameterGroupCallSites
        {
            public static CallSite<System.Func<CallSite, object, bool>> IsParameterSite;
            public static CallSite<System.Func<CallSite, BuiltInParameterGroup, object, object>> ParameterGroupSite;
        }
    }
}
