/*
 * Converts the planar faces of Revit host elements (walls, floors, roofs, ceilings) into 2D
 * boundary regions with holes, keyed by ConstraintGroup. GetPlanarFaceLoops reads a host's own
 * planar faces; when element ids are given, it drops edges that lie on faces generated from those
 * ids and bridges the gaps with line segments. ComputeCutRegions works inside a transaction that
 * it always rolls back. In it, the method unjoins hosts, deletes the given cutters and any other
 * inserts, and rereads the solids. It then keeps the solid faces that lie on each host plane and
 * assigns the removed inserts' faces on that plane as holes. The two small lookups map parameters
 * to records and categories to UnitCode values.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using static System.Math;
using Autodesk.Revit.DB;
using App.Geometry;
using App.Models4;
using App.Records;
using Diagnostics;
using Geometry;
using Options;
using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns null when records or the parameter is null or the definition name is blank;
        /// otherwise the first record accepted by ParameterContext.HasParameterName, or null if
        /// none matches.
        /// </summary>
        public static IRecord FindByParameterName(this IEnumerable<IRecord> records, Parameter parameter) { var context = new ParameterContext { Parameter = parameter }; return records != null && context.Parameter != null && !string.IsNullOrWhiteSpace(context.Parameter.Definition.Name) ?
        records.FirstOrDefault(context.HasParameterName) : null; }

        /// <summary>
        /// Only ceilings, roofs, floors and walls map to a UnitCode; every other category gives
        /// null.
        /// </summary>
        public static UnitCode? ToCategoryKind(this BuiltInCategory category) => category switch { BuiltInCategory.OST_Ceilings => (UnitCode?)UnitCode.Ceiling, BuiltInCategory.OST_Roofs => UnitCode.Roof,
        BuiltInCategory.OST_Floors => UnitCode.Floor, BuiltInCategory.OST_Walls => UnitCode.Wall, _ => null, };
        /// <summary>
        /// The category id's integer value is cast straight to BuiltInCategory, so only built-in
        /// categories can hit one of the four mapped cases.
        /// </summary>
        public static UnitCode? ToCategoryKind(this Category category) => category == null ? null : ToCategoryKind((BuiltInCategory)(int)GetIntegerId(category.Id));

        /// <summary>
        /// Maps each planar face's outer loop, wrapped with an empty child list, to its inner
        /// loops; returns null when GetHostFaces gives null.
        /// </summary>
        private static Dictionary<ConstraintGroup, List<ConstraintGroup>> GetPlanarFaceLoops(this HostObject hostObject, IEnumerable<ElementId> elementIds = null, ConfigRoot tolerance = null)
        {
            var matcher = new GeneratingIdsMatcher { HostObject = hostObject, ElementIds = elementIds }; var faces = GetHostFaces(matcher.HostObject, tolerance);
            if (faces == null) return null;
            // Non-planar faces are dropped here and contribute no loops.
            var planarFaces = faces.Where(DelegateCache.SharedInstance.IsPlanarFace).Cast<PlanarFace>().ToList();
            // The warning records the host id and document path whenever at least one face was not
            // planar.
            if (faces.Count != planarFaces.Count) Logger.LogWarning(string.Format("{0} {1}", matcher.HostObject.Id, matcher.HostObject.Document.PathName));
            var loops = new Dictionary<ConstraintGroup, List<ConstraintGroup>>(); List<Face> generatedFaces = null;
            // Generated faces are gathered only for a non-empty id list; with null or empty ids
            // every edge is kept unchanged.
            if (matcher.ElementIds != null && matcher.ElementIds.Any()) generatedFaces = GetFaces(matcher.HostObject, new Autodesk.Revit.DB.Options(), tolerance).Where(matcher.GeneratedFromAnyId).ToList();
            foreach (var face in planarFaces)
            {
                // loopIndex counts every edge loop, including empty ones, so an empty first loop
                // leaves outer null and the whole face is skipped.
                Curve2 outer = null; var inner = new List<Curve2>(); var loopIndex = 0;
                foreach (EdgeArray edgeLoop in face.EdgeLoops)
                {
                    ++loopIndex; var boundary = new CompositeCurve();
                    if (generatedFaces != null)
                    {
                        var curves = new List<Curve2>();
                        // Edges lying on a generated face (within tolerance) are left out, which
                        // can open gaps in the loop.
                        foreach (Edge edge in edgeLoop) { var curve = edge.AsCurveFollowingFace(face); if (!IsCurveOnFaces(curve, generatedFaces, tolerance)) curves.Add(ElementConverters.ToCurveData(curve)); }
                        // Walking backwards lets an inserted bridge shift only indices already
                        // visited: with curves A, B, C and a gap between B and C, index 2 inserts
                        // L to give A, B, L, C, then index 1 still compares A and B.
                        for (int index = curves.Count - 1; index > 0; index--)
                        {
                            var previousPoint = GeometryExtensions3.EndPoint(curves[index - 1]); var nextPoint = GeometryExtensions3.GetValue(curves[index]);
                            // A bridge is added only when the end of one curve and the start of
                            // the next are further apart than tolerance.Ratio.
                            if (GeometryExtensions3.Distance(previousPoint, nextPoint) > tolerance.Ratio) curves.Insert(index, new LineSegment() { First = previousPoint, Second = nextPoint });
                        }
                        if (curves.Count != 0)
                        {
                            var lastPoint = GeometryExtensions3.EndPoint(curves.Last()); var firstPoint = GeometryExtensions3.GetValue(curves[0]);
                            // Closes the loop from the last curve's end back to the first curve's
                            // start when that gap also exceeds tolerance.Ratio.
                            if (GeometryExtensions3.Distance(lastPoint, firstPoint) > tolerance.Ratio) curves.Add(new LineSegment() { First = lastPoint, Second = firstPoint });
                            boundary.Curves = curves;
                        }
                    }
                    else { foreach (Edge edge in edgeLoop) boundary.Curves.Add(ElementConverters.ToCurveData(edge.AsCurveFollowingFace(face))); }
                    // Loops with no curves are skipped; the first loop becomes the outer boundary
                    // and later non-empty loops become holes.
                    if (boundary.Curves.Count == 0) continue; else if (loopIndex == 1) outer = boundary; else inner.Add(boundary);
                }
                if (outer != null) loops.Add(new ConstraintGroup(outer, new List<Curve2>()), inner.Select(DelegateCache.SharedInstance.WrapSegmentNode).ToList());
            }
            return loops;
        }
        /// <summary>
        /// Returns, per host id, a map from each on-plane face region to its holes, or null when
        /// the host has no planes, has no solids, or fails; a repeated host id in hosts makes
        /// Dictionary.Add throw.
        /// </summary>
        private static Dictionary<ElementId, Dictionary<ConstraintGroup, List<ConstraintGroup>>> ComputeCutRegions(this Document document, List<(ElementId Item1, IEnumerable<ElementId> Item2)> hosts, ConfigRoot tolerance = null)
        {
            var documentContext = new DocumentContext { Document = document };
            var result = new Dictionary<ElementId, Dictionary<ConstraintGroup, List<ConstraintGroup>>>();
            var planesById = new Dictionary<ElementId, List<Plane>>();
            var validHosts = new List<(ElementId Item1, IEnumerable<ElementId> Item2)>();
            foreach (var host in hosts)
            {
                var hostId = host.Item1;
                var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                var planes = hostObject == null ? null : GetPlanesDynamic(hostObject, tolerance);
                // Hosts that are not HostObjects or have no planes get a null entry now and take
                // no part in the transaction.
                if (planes == null || planes.Count == 0) result.Add(hostId, null); else { validHosts.Add(host); planesById.Add(hostId, planes); }
            }
            using (var transaction = new Transaction(documentContext.Document, "Get And Adjust Solid"))
            {
                // The failure options are kept for the rollback at the end so that failures raised
                // inside are cleared with it.
                var failureOptions = transaction.GetFailureHandlingOptions().SetClearAfterRollback(true);
                transaction.Start();
                // Solids loaded before any change serve as a fallback when a host can no longer be
                // found after the cutters are deleted.
                var originalSolids = validHosts.ToDictionary(DelegateCache.SharedInstance.GetTupleElementId, documentContext.LoadSolids);
                var walls = new HashSet<ElementId>();
                var idsToDelete = new HashSet<ElementId>();
                foreach (var (hostId, cutterIds) in validHosts)
                {
                    var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                    // Unjoining every joined element keeps the neighbours' geometry out of the
                    // host solids read later.
                    foreach (var joinedId in JoinGeometryUtils.GetJoinedElements(documentContext.Document, hostObject))
                        JoinGeometryUtils.UnjoinGeometry(documentContext.Document, hostObject, documentContext.Document.GetElement(joinedId));
                    // Both wall ends are blocked from joining, and the wall is recorded so its
                    // solids are trimmed at the first plane below.
                    if (hostObject is Wall wall) { WallUtils.DisallowWallJoinAtEnd(wall, 0); WallUtils.DisallowWallJoinAtEnd(wall, 1); walls.Add(hostId); }
                    if (cutterIds != null)
                        foreach (var cutterId in cutterIds) idsToDelete.Add(cutterId);
                }
                // Cutters listed for any host are deleted together, then one Regenerate refreshes
                // the geometry before the solids are reread.
                if (idsToDelete.Count != 0) documentContext.Document.Delete(idsToDelete);
                documentContext.Document.Regenerate();
                var solidsAfterUnjoin = new Dictionary<ElementId, List<Solid>>();
                foreach (var (hostId, _) in validHosts)
                {
                    var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                    // These solids still include the effect of the host's remaining inserts; they
                    // become the base solids in the Boolean differences below.
                    var solids = hostObject != null
                        ? GetSolids(hostObject, new Autodesk.Revit.DB.Options(), null).Select(DelegateCache.SharedInstance.CloneSolidDuplicate).ToList()
                        : originalSolids[hostId];
                    solidsAfterUnjoin.Add(hostId, solids);
                }
                idsToDelete = new HashSet<ElementId>();
                var hasInserts = new Dictionary<ElementId, bool>();
                foreach (var host in validHosts)
                {
                    var insertMatcher = new AllElementIdsMatcher();
                    var hostId = host.Item1;
                    var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                    if (solidsAfterUnjoin[hostId] == null || hostObject == null) hasInserts.Add(hostId, false);
                    else
                    {
                        insertMatcher.ElementIds = host.Item2;
                        // FindInserts is called with all four inclusion flags set, so openings,
                        // shadows, embedded walls and shared inserts are all collected.
                        IList<ElementId> inserts = hostObject.FindInserts(true, true, true, true);
                        // Inserts are filtered with AllIdsDiffer against the host's cutter ids
                        // when a cutter list was given.
                        if (insertMatcher.ElementIds != null) inserts = inserts.Where(insertMatcher.AllIdsDiffer).ToList();
                        // hasInserts decides later whether the host's solids are reread and
                        // whether opening holes are computed at all.
                        hasInserts.Add(hostId, inserts.Count != 0);
                        foreach (var insertId in inserts) idsToDelete.Add(insertId);
                    }
                }
                if (idsToDelete.Count != 0)
                {
                    // Deleting the inserts and regenerating gives host solids without their insert
                    // openings.
                    documentContext.Document.Delete(idsToDelete);
                    documentContext.Document.Regenerate();
                }
                var solidsAfterInserts = new Dictionary<ElementId, List<Solid>>();
                foreach (var (hostId, _) in validHosts)
                {
                    var solids = solidsAfterUnjoin[hostId];
                    if (solids == null) solidsAfterInserts.Add(hostId, null);
                    else if (hasInserts[hostId])
                    {
                        var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                        // Only hosts that lost inserts are reread; the others reuse their
                        // post-unjoin solids, so base and cut solids are then the same list.
                        solidsAfterInserts.Add(hostId, GetSolids(hostObject, new Autodesk.Revit.DB.Options(), null).Select(DelegateCache.SharedInstance.CloneSolidInstance).ToList());
                    }
                    else solidsAfterInserts.Add(hostId, solids);
                }
                foreach (var (hostId, _) in validHosts)
                {
                    var planeContext = new CutPlaneContext();
                    var hostObject = documentContext.Document.GetElement(hostId) as HostObject;
                    var baseSolids = solidsAfterUnjoin[hostId];
                    var cutSolids = solidsAfterInserts[hostId];
                    if (baseSolids == null || cutSolids == null) result.Add(hostId, null);
                    else
                    {
                        // Planes is the same list stored in planesById, so the change to its first
                        // entry for walls alters that stored list too.
                        planeContext.Planes = planesById[hostId];
                        try
                        {
                            var regions = new Dictionary<ConstraintGroup, List<ConstraintGroup>>();
                            // Solids are split into parts and filtered with IsSolidAvailable
                            // before any plane test.
                            cutSolids = cutSolids.SelectMany(DelegateCache.SharedInstance.SplitSolidParts).Where(DelegateCache.SharedInstance.IsSolidAvailable).ToList();
                            if (walls.Contains(hostId))
                            {
                                var planeCutter = new PlaneSolidCutter();
                                // Walls are cut with the first plane, and the parts that pass
                                // IsSolidReady are then cut by a plane facing the other way and
                                // offset 0.001 along the normal.
                                cutSolids.ForEach(planeContext.CutSolidByFirstPlane);
                                cutSolids = cutSolids.Where(DelegateCache.SharedInstance.IsSolidReady).ToList();
                                planeCutter.Plane = Plane.CreateByNormalAndOrigin(-planeContext.Planes[0].Normal, planeContext.Planes[0].Origin + planeContext.Planes[0].Normal * 0.001);
                                cutSolids.ForEach(planeCutter.CutSolidByPlane);
                                cutSolids = cutSolids.Where(DelegateCache.SharedInstance.IsSolidExisting).SelectMany(DelegateCache.SharedInstance.SplitSolidVolumeParts).ToList();
                                // The first plane is flipped in place so that, for walls, faces
                                // are matched against the reversed normal at the original origin.
                                planeContext.Planes[0] = Plane.CreateByNormalAndOrigin(-planeContext.Planes[0].Normal, planeContext.Planes[0].Origin);
                            }
                            foreach (var plane in planeContext.Planes)
                                foreach (var solid in cutSolids)
                                {
                                    var faceGroups = new List<ConstraintGroup>();
                                    foreach (Face face in solid.Faces)
                                    {
                                        var planarFace = face as PlanarFace; if (planarFace == null) continue;
                                        // A face is kept only if its normal is within the angle
                                        // threshold of the plane normal and its origin lies within
                                        // the distance threshold of the plane.
                                        if (Abs(1 - planarFace.FaceNormal.DotProduct(plane.Normal)) <= 0.00174532925199433 &&
                                            Abs((planarFace.Origin - plane.Origin).DotProduct(plane.Normal)) <= 0.000780368637062501) faceGroups.Add(ElementConverters.ToPlanarFaceData(planarFace));
                                    }
                                    var openings = new List<(ConstraintGroup, Vector3D)>();
                                    if (hasInserts[hostId])
                                    {
                                        var differences = new List<Solid>();
                                        // Subtracting each base solid from the cut solid leaves
                                        // the volumes the inserts had removed; their on-plane
                                        // faces become candidate openings.
                                        foreach (var baseSolid in baseSolids) differences.Add(BooleanOperationsUtils.ExecuteBooleanOperation(solid, baseSolid, BooleanOperationsType.Difference));
                                        foreach (var difference in differences)
                                            foreach (Face face in difference.Faces)
                                            {
                                                var planarFace = face as PlanarFace; if (planarFace == null) continue;
                                                if (Abs(1 - planarFace.FaceNormal.DotProduct(plane.Normal)) <= 0.00174532925199433 &&
                                                    Abs((planarFace.Origin - plane.Origin).DotProduct(plane.Normal)) <= 0.000780368637062501)
                                                {
                                                    foreach (CurveLoop loop in planarFace.GetEdgesAsCurveLoops())
                                                        openings.Add((new ConstraintGroup(ElementConverters.ToCompositeCurve(loop), new List<Curve2>()), ElementConverters.XyzToPointData(GetFaceCentroid(planarFace))));
                                                }
                                            }
                                    }
                                    foreach (var faceGroup in faceGroups)
                                    {
                                        var region = new ConstraintGroup(faceGroup.Parent, new List<Curve2>());
                                        // Existing inner loops of the face become holes first;
                                        // openings found inside the boundary are appended after
                                        // them.
                                        var holes = faceGroup.Children.Select(DelegateCache.SharedInstance.WrapCurveSegment).ToList();
                                        var boundary = region.Parent;
                                        // Curved boundary pieces are turned into polylines only
                                        // when there are openings to test and a piece matches
                                        // IsParametricCurve.
                                        if (openings.Count != 0 && GeometryExtensions3.ExpandInstrument(boundary).Any(DelegateCache.SharedInstance.IsParametricCurve))
                                        {
                                            // Each parametric piece becomes a 101-point polyline
                                            // sampled at normalized parameters 0, 0.01 and so on
                                            // up to 1, so the containment test works on straight
                                            // segments.
                                            var approximated = new List<Curve2>();
                                            foreach (var curve in GeometryExtensions3.ExpandInstrument(boundary))
                                            {
                                                if (curve is ParametricCurve parametricCurve)
                                                {
                                                    var corners = new List<Vector3D>();
                                                    for (int step = 0; step <= 100; step++) corners.Add(GeometryExtensions3.PointAtParameter(parametricCurve, step / 100d, true));
                                                    approximated.Add(new Polyline() { Corners = corners });
                                                }
                                                else approximated.Add(curve);
                                            }
                                            boundary = new CompositeCurve() { Curves = approximated };
                                        }
                                        // Walking backwards lets RemoveAt run safely, and removing
                                        // a matched opening assigns it to at most one region, the
                                        // first one that contains its centroid.
                                        for (int index = openings.Count - 1; index >= 0; index--)
                                            if (GeometryExtensions3.InvokeIsWithinRegion(boundary, new List<Vector3D>() { openings[index].Item2 }, false, 0.000780368637062501))
                                            { holes.Add(openings[index].Item1); openings.RemoveAt(index); }
                                        regions.Add(region, holes);
                                    }
                                }
                            // A host gets its regions only if every plane and solid was processed
                            // without an exception.
                            result.Add(hostId, regions);
                        }
                        catch
                        {
                            // Any exception for this host is logged with its id and turns its
                            // entry into null, while other hosts carry on.
                            Logger.LogError(string.Format("Error occurs when getting body cut boundary solid of the element\r\n{0}", hostObject.Id));
                            result.Add(hostId, null);
                        }
                    }
                }
                // Rolling back undoes the unjoins, join settings and deletions, so only the
                // computed regions outlive the transaction.
                transaction.RollBack(failureOptions);
            }
            return result;
        }
    }
}
