// Members of ElementExtensions that the host conversions call (ElementConverters.cs, .Placement,
// .Spatial, ElementExtensions.Lookup/.FaceLoops): the planar face loops of a host under the name the
// exporters call, the faces they are read from, and a host's curtain grids.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagnostics;
using Geometry;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The host's planar faces as outer loop → inner loops, the edges lying on faces generated
        /// by the given inserts left out: GetPlanarFaceLoops (.FaceLoops) under the name the exporters
        /// (ElementConverters Export*, ConvertCeiling, walls of .3) call.
        /// </summary>
        public static Dictionary<ConstraintGroup, List<ConstraintGroup>> BuildElementMap(this HostObject host, IEnumerable<ElementId> insertIds = null, ConfigRoot config = null)
            => GetPlanarFaceLoops(host, insertIds, Mapping.ModelExtensions.EnsureRoot(config));

        /// <summary>
        /// The faces a host's outline is read from (GetPlanarFaceLoops): a wall's section on the
        /// vertical plane through its location line, a floor's and a roof's top faces, a ceiling's
        /// bottom faces; other hosts log a warning and give none. A wall without a straight
        /// location line logs an error and gives null.
        /// </summary>
        public static List<Face> GetHostFaces(this HostObject host, ConfigRoot config)
        {
            config = Mapping.ModelExtensions.EnsureRoot(config);
            switch (host)
            {
                case Wall wall:
                    return GetWallFaces(wall, config);
                case Floor floor:
                    return PlanarFaces(floor, HostObjectUtils.GetTopFaces(floor));
                case Ceiling ceiling:
                    return PlanarFaces(ceiling, HostObjectUtils.GetBottomFaces(ceiling));
                case RoofBase roof:
                    return PlanarFaces(roof, HostObjectUtils.GetTopFaces(roof));
                default:
                    Logger.LogWarning(StringTable.UnsupportedHostPrefix() + host?.GetType().Name + StringTable.UnsupportedHostSuffix());
                    return new List<Face>();
            }
        }

        /// <summary>The planar faces the references point at; others are skipped.</summary>
        static List<Face> PlanarFaces(HostObject host, IEnumerable<Reference> references)
            => references.Select(reference => host.GetGeometryObjectFromReference(reference)).OfType<PlanarFace>().Cast<Face>().ToList();

        /// <summary>
        /// The wall's solids cut by the vertical plane through its location line; the cut faces
        /// are the planar faces parallel to that plane (within config.Scale) lying on it (within
        /// config.Ratio).
        /// </summary>
        static List<Face> GetWallFaces(Wall wall, ConfigRoot config)
        {
            Line line = (wall?.Location as LocationCurve)?.Curve as Line;
            if (line == null)
            {
                Logger.LogError(StringTable.WallWithoutLineMessage());
                return null;
            }
            XYZ normal = line.Direction.CrossProduct(XYZ.BasisZ);
            Plane plane = Plane.CreateByNormalAndOrigin(normal, line.Origin);
            var faces = new List<Face>();
            foreach (Solid solid in GetSolids(wall, new Autodesk.Revit.DB.Options(), null))
            {
                Solid cut = BooleanOperationsUtils.CutWithHalfSpace(solid, plane);
                if (cut == null || cut.Volume <= 0) continue;
                foreach (Face face in cut.Faces)
                    if (face is PlanarFace planar
                        && 1 - System.Math.Abs(planar.FaceNormal.DotProduct(normal)) <= config.Scale
                        && System.Math.Abs(normal.DotProduct(planar.Origin - plane.Origin)) <= config.Ratio)
                        faces.Add(planar);
            }
            return faces;
        }

        /// <summary>A wall's curtain grid (the one a curtain wall has); other hosts have none here.</summary>
        public static List<CurtainGrid> GetCurtainGrids(this HostObject host)
        {
            var grids = new List<CurtainGrid>();
            if (host is Wall wall && wall.CurtainGrid != null) grids.Add(wall.CurtainGrid);
            return grids;
        }

        /// <summary>
        /// A curtain grid's panels as records (the curtain walls and roofs of ElementConverters.Placement):
        /// each panel with the loops of its cell (panel ids and cells pair by index, as
        /// GetHostCurtainPanels reads them; the first loop outer, the rest holes) through
        /// ResolveFamilyInstanceOfType. Panels that are no family instance or whose cell has no
        /// loops are skipped; a grid whose panels and cells do not pair gives null.
        /// </summary>
        public static List<Model.IParentBinding> ConvertCurtainGrid(this CurtainGrid grid, Document document, ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            List<ElementId> panelIds = grid?.GetPanelIds().ToList();
            List<CurtainCell> cells = grid?.GetCurtainCells().ToList();
            if (panelIds == null || cells == null || panelIds.Count != cells.Count) return null;
            var bindings = new List<Model.IParentBinding>();
            for (int index = 0; index < panelIds.Count; index++)
            {
                FamilyInstance panel = document.GetElement(panelIds[index]) as FamilyInstance;
                if (panel == null || !HasPlanarizedCurveLoops(cells[index])) continue;
                List<Curve2> loops = new List<Curve2>();
                foreach (CurveArray loop in cells[index].CurveLoops)
                    loops.Add(new Geometry.CompositeCurve { Curves = loop.Cast<Autodesk.Revit.DB.Curve>().Select(curve => (Curve2)new Geometry.LineSegment { First = ElementConverters.XyzToPointData(curve.GetEndPoint(0)), Second = ElementConverters.XyzToPointData(curve.GetEndPoint(1)) }).ToList() });
                Model.IParentBinding binding = ElementConverters.ResolveFamilyInstanceOfType(panel, new ConstraintGroup(loops[0], loops.Skip(1).ToList()), config, cache);
                if (binding != null) bindings.Add(binding);
            }
            return bindings;
        }

        /// <summary>
        /// An energy opening's shape as ConvertOpening keeps it: its polyloop as one closed curve
        /// in model units.
        /// </summary>
        public static Curve2 GetOpeningShape(this Autodesk.Revit.DB.Analysis.EnergyAnalysisOpening opening, ConfigRoot config = null)
            => opening == null ? null : ElementConverters.ToPolyloopCurve(opening.GetPolyloop());

    }
}
