/*
 * Turns the faces of Revit host objects into outer and inner curve chains, and adds small helpers
 * that map categories to a CategoryGroup, look up parameter labels and gather type parameters.
 * ComputeCutLoops edits the document inside a transaction that it rolls back at the end. In that
 * transaction it unjoins hosts, deletes inserts in two passes and regenerates, then compares the
 * solids taken before and after the second pass to find opening outlines on each face plane.
 * GetPlanarFaceLoops reads loops straight from valid faces without editing the document, drops
 * edges that lie on insert faces and bridges the gaps this leaves. Both match faces to planes
 * through the tolerance's Precision and DistanceTolerance.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using ShapeModels;
using Tolerances;
using x0656fa0a0eba7c1b;
using Geometry.Extensions;
using Filters;
using App.Tracking;
using App.Resources;

#pragma warning disable 1591

namespace RevitElementFactory {


    public static partial class DocumentGeometryExtensions {

        /// <summary>
        /// Returns, per host id, a map from each outer loop on a face plane to its inner loops,
        /// opening cut-outs included. A host with no usable face planes, no solids or a failed
        /// computation maps to null. Precondition: tolerance must not be null, since its Precision and
        /// DistanceTolerance are read without a check.
        /// </summary>
        private static Dictionary<ElementId, Dictionary<CurveChain, List<CurveChain>>> ComputeCutLoops(
            this Document document,
            List<(ElementId, IEnumerable<ElementId>)> hostsAndInserts,
            GeometryTolerance tolerance = null) {
            var doc = document;
            var idsOfHostsAndInserts = hostsAndInserts;
            // z gives every collected solid its own copy, so the in-place half-space cuts further
            // down work on copies rather than on geometry returned by the element.
            Func<Solid, Solid> z = (solid) => SolidUtils.Clone(solid);
            Func<(ElementId, IEnumerable<ElementId>), ElementId> r = ((ElementId, IEnumerable<ElementId>) tuple) => tuple.Item1;
            // o reads a host's solids as they are at the moment of the call; it runs once, right
            // after the transaction starts, to keep a pre-edit copy per host.
            Func<(ElementId, IEnumerable<ElementId>), List<Solid>> o = ((ElementId, IEnumerable<ElementId>) tuple) => GetSolids(doc.GetElement(tuple.Item1) as HostObject, new Options(), null).Select(z).ToList();
            Dictionary<ElementId, Dictionary<CurveChain, List<CurveChain>>> resultDict = new Dictionary<ElementId, Dictionary<CurveChain, List<CurveChain>>>();
            Dictionary<ElementId, List<Plane>> facePlanesDict = new Dictionary<ElementId, List<Plane>>();
            List<(ElementId, IEnumerable<ElementId>)> remaining = new List<(ElementId, IEnumerable<ElementId>)>();
            foreach((ElementId hostId, IEnumerable<ElementId> hostedIds) in idsOfHostsAndInserts) {
                var hostObject = doc.GetElement(hostId) as HostObject;
                List<Plane> facePlanes = hostObject is null ? null : GetFacePlanes(hostObject, tolerance);
                // Ids that are not HostObjects, or hosts with no face planes, are settled as null
                // here and take no part in the transaction.
                if(facePlanes is null || facePlanes.Count == 0) resultDict.Add(hostId, null);
                else {
                    remaining.Add((hostId, hostedIds));
                    facePlanesDict.Add(hostId, facePlanes);
                }
            }
            // Every edit below (unjoins, join bans, deletions) exists only to read altered
            // geometry; the transaction is rolled back at the end, so the document keeps none of
            // it.
            using(Transaction ta = new Transaction(doc, StringTable.LazyString1722())) {
                var failureHandlingOptions = ta.GetFailureHandlingOptions().SetClearAfterRollback(true);
                ta.Start();
                // This snapshot is taken before any edit and is used only as the fallback when a
                // host can no longer be found after regeneration.
                var organic = remaining.ToDictionary(r, o);
                var removedInserts = new HashSet<ElementId>();
                var hostShellsToChange = new HashSet<ElementId>();
                foreach((ElementId hostId, IEnumerable<ElementId> hostedIds) in remaining) {
                    HostObject host = doc.GetElement(hostId) as HostObject;
                    // Joined neighbours are unjoined so that each host's solids are read on their
                    // own.
                    foreach(var j in JoinGeometryUtils.GetJoinedElements(doc, host)) {
                        JoinGeometryUtils.UnjoinGeometry(doc, host, doc.GetElement(j));
                    }
                    // Walls also lose the joins at both ends (0 and 1) and are marked for the
                    // thin-slice treatment further down.
                    if(host is Wall) {
                        WallUtils.DisallowWallJoinAtEnd(host as Wall, 0);
                        WallUtils.DisallowWallJoinAtEnd(host as Wall, 1);
                        hostShellsToChange.Add(hostId);
                    }
                    // In the first pass only the given inserts are collected, so a null list
                    // deletes nothing here.
                    if(hostedIds != null) foreach(var hostedId in hostedIds) {
                        removedInserts.Add(hostedId);
                    }
                }
                if(removedInserts.Count != 0) doc.Delete(removedInserts);
                // The document is regenerated so that geometry read next reflects the unjoins and
                // deletions.
                doc.Regenerate();
                var forSolids = new Dictionary<ElementId, List<Solid>>();
                foreach((ElementId hostId, IEnumerable<ElementId> hostedIds) in remaining) {
                    var host = doc.GetElement(hostId) as HostObject;
                    var solids = host != null ? GetSolids(host, new Options(), null).Select(z).ToList() : organic[hostId];
                    forSolids.Add(hostId, solids);
                }
                removedInserts = new HashSet<ElementId>();
                // perfectResults is true for a host only when the second pass finds at least one
                // more insert to delete; only then are before and after solids compared.
                var perfectResults = new Dictionary<ElementId, bool>();
                foreach((ElementId hostId, IEnumerable<ElementId> hostedIds) in remaining) {
                    var host = doc.GetElement(hostId) as HostObject;
                    var solids = forSolids[hostId];
                    if(solids is null || host is null) perfectResults.Add(hostId, false);
                    else {
                        var ids = host.FindInserts(true, true, true, true);
                        // With a given list, only inserts not on that list are deleted in this
                        // second pass; with null, every insert the host reports is deleted.
                        if(hostedIds != null) ids = ids.Where(i => !hostedIds.Contains(i)).ToList();
                        perfectResults.Add(hostId, ids.Count != 0);
                        foreach(var id in ids) {
                            removedInserts.Add(id);
                        }
                    }
                }
                if(removedInserts.Count != 0) {
                    doc.Delete(removedInserts);
                    doc.Regenerate();
                }
                // For hosts that lost inserts in the second pass, the solids are read again; other
                // hosts reuse their first-pass solids.
                var moreOrganic = new Dictionary<ElementId, List<Solid>>();
                foreach((ElementId hostId, IEnumerable<ElementId> _) in remaining) {
                    var solids = forSolids[hostId];
                    if(solids is null) moreOrganic.Add(hostId, null);
                    else if(perfectResults[hostId]) {
                        var host = doc.GetElement(hostId) as HostObject;
                        moreOrganic.Add(hostId, GetSolids(host, new Options(), null).Select(z).ToList());
                    } else moreOrganic.Add(hostId, solids);
                }
                foreach((ElementId hostId, IEnumerable<ElementId> hostedIds) in remaining) {
                    var host = doc.GetElement(hostId) as HostObject;
                    var solids2 = forSolids[hostId];
                    var moreOrganicSolids = moreOrganic[hostId];
                    if(solids2 is null || moreOrganicSolids is null) resultDict.Add(hostId, null);
                    else {
                        var facePlanes = facePlanesDict[hostId];
                        try {
                            var current = new Dictionary<CurveChain, List<CurveChain>>();
                            // SplitVolumes separates disjoint lumps so that each becomes its own
                            // outer loop; pieces with zero volume are dropped.
                            moreOrganicSolids = moreOrganicSolids.SelectMany(s => SolidUtils.SplitVolumes(s)).Where(s => s.Volume != 0).ToList();
                            // For walls, two half-space cuts use opposite normals with origins
                            // 0.001 apart along the first plane's normal, so only the material in
                            // the thin band between them survives.
                            if(hostShellsToChange.Contains(hostId)) {
                                moreOrganicSolids.ForEach(s => BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(s, facePlanes[0]));
                                moreOrganicSolids = moreOrganicSolids.Where(s => s.Volume != 0).ToList();
                                var flippedPlane = Plane.CreateByNormalAndOrigin(-facePlanes[0].Normal, facePlanes[0].Origin + facePlanes[0].Normal * 0.001);
                                moreOrganicSolids.ForEach(s => BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(s, flippedPlane));
                                moreOrganicSolids = moreOrganicSolids.Where(s => s.Volume != 0).SelectMany(s => SolidUtils.SplitVolumes(s)).ToList();
                                // The first plane is replaced by its reverse, so the matching
                                // below picks the slice face lying on the original plane, whose
                                // outward normal points the other way; the list is the one stored
                                // per host, so the change persists there.
                                facePlanes[0] = Plane.CreateByNormalAndOrigin(-facePlanes[0].Normal, facePlanes[0].Origin);
                            }
                            foreach(var facePlane in facePlanes) {
                                foreach(var solid in moreOrganicSolids) {
                                    var constructiveLoops = new List<CurveLoop>();
                                    foreach(Face missile in solid.Faces) {
                                        if(!(missile is PlanarFace face)) continue;
                                        // A face matches when its normal is parallel to the plane
                                        // normal and its origin lies on the plane. Example:
                                        // normals (0,0,1) and (0,0,1) give |1-1| = 0 and match,
                                        // while an opposite normal gives |1-(-1)| = 2 and is
                                        // rejected; an origin 0.5 off the plane along the normal
                                        // is compared as 0.5 against DistanceTolerance.
                                        if(Math.Abs(1 - face.FaceNormal.DotProduct(facePlane.Normal)) <= tolerance.Precision
                                            && Math.Abs((face.Origin - facePlane.Origin).DotProduct(facePlane.Normal)) <= tolerance.DistanceTolerance)
                                            constructiveLoops.AddRange(face.GetEdgesAsCurveLoops());
                                    }
                                    // The first loop that runs counterclockwise about the plane
                                    // normal becomes the outer boundary; every other matching
                                    // loop, whatever its direction, becomes an inner loop.
                                    CurveLoop shell = constructiveLoops.FirstOrDefault(cl => cl.IsCounterclockwise(facePlane.Normal));
                                    CurveChain outer = new CurveChain(ElementCreationExtensions.ToCurveChain(shell), new List<CurveSegment>());
                                    List<CurveChain> inner = new List<CurveChain>();
                                    foreach(var cl in constructiveLoops.Where(cl2 => cl2 != shell)) {
                                        inner.Add(new CurveChain(ElementCreationExtensions.ToCurveChain(cl), new List<CurveSegment>()));
                                    }
                                    // Subtracting the solid taken before the second deletion from
                                    // the one taken after leaves the volume that the deleted
                                    // inserts had cut away. Its faces on the plane add the opening
                                    // outlines as inner loops.
                                    if(perfectResults[hostId]) {
                                        var insertSolids = new List<Solid>();
                                        foreach(var s in solids2) {
                                            insertSolids.Add(BooleanOperationsUtils.ExecuteBooleanOperation(solid, s, BooleanOperationsType.Difference));
                                        }
                                        foreach(var insertSolid in insertSolids) {
                                            foreach(Face f in insertSolid.Faces) {
                                                if(!(f is PlanarFace cut)) continue;
                                                if(Math.Abs(1 - cut.FaceNormal.DotProduct(facePlane.Normal)) <= tolerance.Precision && Math.Abs((cut.Origin - facePlane.Origin).DotProduct(facePlane.Normal)) <= tolerance.DistanceTolerance) {
                                                    foreach(var c in cut.GetEdgesAsCurveLoops()) inner.Add(new CurveChain(ElementCreationExtensions.ToCurveChain(c), new List<CurveSegment>()));
                                                }
                                            }
                                        }
                                    }
                                    // Each solid on each plane adds one entry, and Dictionary.Add
                                    // throws on a duplicate key, which the catch below handles.
                                    current.Add(outer, inner);
                                }
                            }
                            resultDict.Add(hostId, current);
                        } catch {
                            Logger.Error(string.Format(StringTable.LazyString1723(), host.Id));
                            resultDict.Add(hostId, null);
                        }
                    }
                }
                // Rolling back undoes every deletion and unjoin; the results were already
                // converted to curve chains before this point.
                ta.RollBack(failureHandlingOptions);
            }
            return resultDict;
        }

        /// <summary>
        /// Builds loops straight from the host's valid faces with no document edits; non-planar
        /// faces are skipped with a warning. Returns null when there are no valid faces. tolerance must
        /// not be null.
        /// </summary>
        private static Dictionary<CurveChain, List<CurveChain>> GetPlanarFaceLoops(
            this HostObject host,
            IEnumerable<ElementId> insertIds = null,
            GeometryTolerance tolerance = null) {
            // A null from GetValidFaces is passed on as null, while an empty face list gives an
            // empty map.
            var validFaces = GetValidFaces(host, tolerance);
            if(validFaces is null) return null;
            else {
                var planarValidFaces = validFaces.Where(o => o is PlanarFace).Cast<PlanarFace>().ToList();
                // Valid faces that are not planar are counted here only for the warning and are
                // otherwise skipped.
                if(!(validFaces.Count == planarValidFaces.Count)) Logger.Warn(string.Format(StringTable.LazyString1724(), host.Id, host.Document.PathName));
                Dictionary<CurveChain, List<CurveChain>> result = new Dictionary<CurveChain, List<CurveChain>>();
                List<Face> inserts = null;
                // When insert ids are given, these are the host's solid faces whose reference
                // points to one of those inserts; edges lying on them are treated as insert
                // boundaries.
                if(insertIds != null && insertIds.Any()) inserts = GetSolidFaces(host, new Options(), tolerance).Where(o => o.Reference != null && insertIds.Contains(o.Reference.ElementId)).ToList();
                foreach(var planarValidFace in planarValidFaces) {
                    CurveSegment _primaryLoop = null;
                    var _secondaryLoops = new List<CurveSegment>();
                    int num = 0;
                    // num counts the loops of a face. Only the first loop can be primary, and
                    // later ones are secondary, so if the first loop ends up empty the face has no
                    // primary loop and is left out.
                    foreach(EdgeArray loop in planarValidFace.EdgeLoops) {
                        num++;
                        var access = new CurveChain2();
                        if(inserts != null) {
                            var toJoin = new List<CurveSegment>();
                            foreach(Edge edge in loop) {
                                Curve curve = edge.AsCurveFollowingFace(planarValidFace);
                                // Edges that lie on any insert face are dropped, which can leave
                                // gaps between the remaining segments.
                                if(!LiesOnAnyFace(curve, inserts, tolerance)) toJoin.Add(ElementCreationExtensions.ToCurveSegment(curve));
                            }
                            // The list is walked backwards so that an insertion at i never shifts
                            // entries not yet checked. Example: A ends at 1 and B starts at 2, so
                            // a distance of 1 above Precision inserts a straight segment from 1 to
                            // 2 between them.
                            for(int i = toJoin.Count - 1; i > 0; i--) {
                                Caption q = GeometryExtensions.GetEnd(toJoin[i - 1]);
                                Caption r = GeometryExtensions.GetStart(toJoin[i]);
                                if(GeometryExtensions.Distance(q, r) > tolerance.Precision) toJoin.Insert(i, new Segment { Start = q, End = r });
                            }
                            if(toJoin.Count != 0) {
                                var last = GeometryExtensions.GetEnd(toJoin.Last());
                                var first = GeometryExtensions.GetStart(toJoin[0]);
                                // The chain is closed with one more straight segment when the last
                                // end is farther than Precision from the first start.
                                if(GeometryExtensions.Distance(last, first) > tolerance.Precision) toJoin.Add(new Segment { Start = last, End = first });
                                access.Segments = toJoin;
                            }
                        }
                        else foreach(Edge edge in loop) {
                                access.Segments.Add(ElementCreationExtensions.ToCurveSegment(edge.AsCurveFollowingFace(planarValidFace)));
                            }
                        // Empty loops are skipped but still advance num.
                        if(access.Segments.Count == 0) continue;
                        if(num == 1) _primaryLoop = access;
                        else _secondaryLoops.Add(access);
                    }
                    if(_primaryLoop != null) result.Add(new CurveChain(_primaryLoop, new List<CurveSegment>()), _secondaryLoops.Select(u => new CurveChain(u, new List<CurveSegment>())).ToList());
                }
                return result;
            }
        }


        /// <summary>
        /// Only ceilings, floors, roofs and walls map to a group; every other category gives null.
        /// </summary>
        public static CategoryGroup? ToCategoryGroup(this BuiltInCategory category) {
            switch(category) {
                case BuiltInCategory.OST_Ceilings:
                return CategoryGroup.Ceilings;
                case BuiltInCategory.OST_Floors:
                return CategoryGroup.Floors;
                case BuiltInCategory.OST_Roofs:
                return CategoryGroup.Roofs;
                case BuiltInCategory.OST_Walls:
                return CategoryGroup.Walls;
                default:
                return null;
            }
        }

        public static CategoryGroup? ToCategoryGroup(this Category category) {
            if(category is null) return null;
            // Any category id that is not one of those four built-ins falls to the default and
            // gives null.
            return ((BuiltInCategory)category.Id.IntegerValue).ToCategoryGroup();
        }

        public static NameCollection FindByParameterName(
            this IEnumerable<NameCollection> collections,
            Parameter parameter) {
            // Null when either argument is null or the parameter's name is blank; otherwise the
            // first collection whose Name equals the definition name, or null if none does.
            if(collections is null || parameter is null || string.IsNullOrWhiteSpace(parameter.Definition.Name)) return null;
            return collections.FirstOrDefault(collection => collection.Name == parameter.Definition.Name);
        }
        public static string GetParameterLabel(
            this Document document,
            int id) {
            string label;
            // Negative ids are read as built-in parameters and labelled through LabelUtils. Other
            // ids are looked up as a ParameterElement, giving null if the element is missing or of
            // another kind.
            if(id < 0) label = LabelUtils.GetLabelFor((BuiltInParameter)id);
            else label = (document.GetElement(new ElementId(id)) as ParameterElement)?.Name;
            return label;
        }
        public static List<Parameter> GetTypeParameters(
            this List<Element> elementList,
            bool includeInstances = true) {
            var elements = elementList;
            var includeInstanceParameters = includeInstances;
            if(elements == null) return null;
            else if(elements.Count == 0) return new List<Parameter>();
            else if(elements.GroupBy(e => e.Document).Count() > 1) { Logger.Warn(StringTable.LazyString1725()); return null; }
            var typeIds = new HashSet<int>();
            foreach(var element in elements) {
                var id = element.GetTypeId();
                // Elements with the invalid type id (-1) are skipped, and the set removes repeats.
                // Example: three walls sharing two types give two type ids.
                if(!(id.IntegerValue == -1)) typeIds.Add(id.IntegerValue);
            }
            // The first element's document is the only one, as the check above ensures.
            var doc = elements[0].Document;
            var types = typeIds.Select(i => doc.GetElement(new ElementId(i))).ToList();
            return CollectParameters(types, includeInstanceParameters);
        }
    }
}
