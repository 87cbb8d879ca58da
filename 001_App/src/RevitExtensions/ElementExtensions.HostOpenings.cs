// Members of ElementExtensions that the opening profiles of a hosted instance call (ElementExtensions.Rotation
// ReplaceOnHosts/GetHostProfiles/ToProfileList/
// BuildSolidsFromHosts, which FindHostedPart calls): the predicates and converters those
// members pass as method groups, joined to the closures of ElementExtensions.Closures and to the
// converters of ElementConverters where one holds the body.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;
using Options;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>Every insert of the host (GetInsertIds with Code1), as a method group over hosts.</summary>
        static IEnumerable<ElementId> GetInsertIds(HostObject host) => GetInsertIds(host, CodeB.Code1);

        static bool IsNotUnsetId(ElementId id) => id != null && id != ElementId.InvalidElementId;

        /// <summary>A host no longer in its document (or none) is dropped before its solids are read.</summary>
        static bool IsInvalidHost(HostObject host) => host == null || !host.IsValidObject;

        static Solid CloneSolid(Solid solid) => SolidUtils.Clone(solid);

        static IEnumerable<Solid> SplitSolidVolumes(Solid solid) => SolidUtils.SplitVolumes(solid);

        static bool IsSolidNotNull(Solid solid) => solid != null;

        /// <summary>A half-space cut that leaves nothing gives null or an empty solid: both are dropped.</summary>
        static bool HasSolidGeometry(Solid solid) => solid != null && solid.Volume > 0;

        /// <summary>The closure's cut (ElementExtensions.Closures CutPlaneSolidCutter): the part on the first plane's side.</summary>
        static Solid CutWithFirstPlane(Solid solid, List<Plane> planes) => new CutPlaneSolidCutter { Planes = planes }.CutWithFirstPlane(solid);

        /// <summary>The closure's test (ElementExtensions.Closures PlanarFaceMatcher): same normal within Ratio, on the plane within Scale.</summary>
        static bool MatchesFacePlane(PlanarFace face, Plane plane, ConfigRoot config)
            => new PlanarFaceMatcher { Face = face, CutPlaneSolidCutter = new CutPlaneSolidCutter { LevelOffsetHolder = new LevelOffsetHolder { ElevationTolerances = config } } }.MatchesFacePlane(plane);

        /// <summary>The closure's test (ElementExtensions.Closures GeneratingInstanceFilter): a face the instance generated in the host.</summary>
        static bool GeneratedByInstance(HostObject host, FamilyInstance instance, Face face)
            => new GeneratingInstanceFilter { Host = host, InstanceIdFilter = new InstanceIdFilter { Instance = instance } }.GeneratedByInstance(face);

        /// <summary>
        /// The planes an opening outline is read on, as the host's outline faces (GetHostFaces)
        /// lie: a wall's vertical plane through its straight location line (none for another
        /// location), else the distinct planes of the host's faces.
        /// </summary>
        static List<Plane> GetPlanesDynamic(HostObject host, ConfigRoot config)
        {
            var planes = new List<Plane>();
            if (host is Wall)
            {
                Line line = (host.Location as LocationCurve)?.Curve as Line;
                if (line != null) planes.Add(Plane.CreateByNormalAndOrigin(line.Direction.CrossProduct(XYZ.BasisZ), line.Origin));
                return planes;
            }
            foreach (PlanarFace face in (GetHostFaces(host, config) ?? new List<Face>()).OfType<PlanarFace>())
            {
                Plane plane = Plane.CreateByNormalAndOrigin(face.FaceNormal, face.Origin);
                if (!planes.Any(other => IsGeometricallyEqual(other, plane, config, true))) planes.Add(plane);
            }
            return planes;
        }

        /// <summary>The faces an opening's edges are traced on without editing the model: a wall's side faces, another host's top faces.</summary>
        static List<Face> GetExteriorFaces(HostObject host, ConfigRoot config)
            => PlanarFaces(host, host is Wall ? HostObjectUtils.GetSideFaces(host, ShellLayerType.Exterior) : HostObjectUtils.GetTopFaces(host));

        static Curve2 ToCurveSegment(Curve curve) => ElementConverters.ToCurveData(curve);

        /// <summary>An opening loop as a region without holes (as ComputeCutRegions wraps them).</summary>
        static ConstraintGroup WrapCurveLoop(CurveLoop loop) => new ConstraintGroup(ElementConverters.ToCompositeCurve(loop), new List<Curve2>());

        static ConstraintGroup WrapLoopNode(CompositeCurve chain) => new ConstraintGroup(chain, new List<Curve2>());

        /// <summary>A curtain panel's loop as a region; a panel without curves gives none.</summary>
        static Element2 BuildRegion(CompositeCurve panel) => panel?.Curves == null || panel.Curves.Count == 0 ? null : WrapLoopNode(panel);

        static bool HasRegion(Element2 region) => region != null;
    }
}
