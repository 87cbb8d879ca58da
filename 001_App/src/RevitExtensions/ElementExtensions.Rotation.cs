/*
 * Computes rotation angles in radians for family instances, mullions and MEP curves, and builds
 * the profiles of openings an instance makes in its host elements. The family-instance
 * GetRotationAngle picks one of the specific angle methods by mullion type or category. Each angle
 * method reads a location point rotation, a transform basis, a connector coordinate system or a
 * built-in parameter, then passes the result through PointTransforms.NormalizeAngle. The profile
 * helpers follow one of three paths, chosen by whether a linked element is given and whether hosts
 * exist: deleting inserts inside a transaction and subtracting solids, tracing edges on faces the
 * instance creates, or falling back to curtain panel curves. BuildSolidsFromHosts needs a
 * transaction its caller has already started, and rolls every edit back.
 */
namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Events;
    using Autodesk.Revit.DB.Structure;
    using App.Geometry;
    using App.Models4;
    using App.Profiles;
    using Mapping; // ModelExtensions.EnsureRoot
    using Diagnostics;
    using Geometry;
    using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too
    using Options;
    using Resources;
    using Model; // ShipmentRecord, LedgerEntry, IPivotBinding

    /// <summary>
    /// <para>Revit API (not UI)-related static utility methods.</para>
    /// </summary>
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Logs that the instance has no host geometry and returns a new empty list; the document
        /// and config arguments are not read.
        /// </summary>
        private static List<Element2> LogNoHostGeometry(
            this FamilyInstance instance,
            Document document,
            ConfigRoot config = null) {
            Logger.Info(
                string.Format(
                    StringTable.MissingHostGeometryFormat(),
                    GetIntegerId(instance.Id)));

            var profiles = new List<Element2>();

            return profiles;
        }


        /// <summary>
        /// Tests only the curve's midpoint, at normalized parameter 0.5. It is true as soon as that
        /// point projects onto any face within config.Ratio, and false for an empty face list.
        /// </summary>
        private static bool IsCurveOnFaces(
            this Curve curve,
            List<Face> faces,
            ConfigRoot config) {
            XYZ midpoint = curve.Evaluate(0.5, true);

            foreach (Face face in faces) {
                // A null projection is skipped, so a face the point cannot be projected onto
                // counts as a miss rather than an error.
                IntersectionResult projection = face.Project(midpoint);

                if (
                    projection != null &&
                    projection.Distance <= config.Ratio
                ) {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// <para>Returns the IDs of the open user worksets of a document,
        /// or null if there is no document.</para>
        /// </summary>
        public static IEnumerable<WorksetId> GetOpenWorksetIds(
            this Document document) {
            // Callers get null here rather than an empty sequence and must check for it.
            if (document == null) {
                return null;
            }

            // Only user worksets are collected, and the loop below keeps only the open ones, in
            // collector order.
            var worksets = new FilteredWorksetCollector(document).
                OfKind(WorksetKind.UserWorkset);

            var worksetIds = new List<WorksetId>();

            foreach (Workset workset in worksets) {
                if (workset.IsOpen) {
                    worksetIds.Add(workset.Id);
                }
            }

            return worksetIds;
        }

        /// <summary>
        /// <para>Returns the rotation of the family instance in radians.</para>
        /// </summary>
        public static double GetRotationAngle(
            this FamilyInstance instance,
            ConfigRoot config = null) {
            // NaN stays the result when the category is in none of the three category lists.
            double angle = double.NaN;

            config = ModelExtensions.EnsureRoot(config);

            // Mullions are tested first and never reach the category lookup.
            if (instance is Mullion) {
                return instance.GetMullionAngle(config);
            }

            // The category id is read as a BuiltInCategory, so instance.Category must not be null
            // here.
            var category = (BuiltInCategory)(int)GetIntegerId(instance.Category.Id);

            // Tests run in this order, so a category in more than one list takes the first
            // matching method.
            if (GetCategories(typeof(ShipmentRecord)).Contains(category)) {
                angle = instance.GetInstanceAngle(config);
            } else if (GetCategories(typeof(LedgerEntry)).Contains(category)) {
                angle = instance.GetPointRotationAngle(config);
            } else if (GetCategories(typeof(IPivotBinding)).Contains(category)) {
                angle = instance.GetFaceBasedAngle(config);
            }

            return angle;
        }

        /// <summary>
        /// <para>Returns the system angle of ducts and pipes in radians.</para>
        /// </summary>
        public static double GetRotationAngle(
            this MEPCurve mepCurve,
            ConfigRoot config = null) {
            config = ModelExtensions.EnsureRoot(config);

            // A location that is not a LocationCurve gives null here and leads to a warning and
            // NaN.
            Curve locationCurve = (mepCurve.Location as LocationCurve)?.Curve;

            if (locationCurve == null) {
                Logger.Warning(
                    string.Format(
                        StringTable.MissingLocationCurveFormat(),
                        GetIntegerId(mepCurve.Id)));

                return double.NaN;
            }

            Curve2 modelCurve = ElementConverters.ToCurveData(locationCurve);
            // Only end connectors are counted, and exactly two are required; any other count gives
            // NaN.
            List<Connector> connectors = GetConnectors(mepCurve, ConnectorType.End);

            if (connectors.Count != 2) {
                Logger.Warning(
                    string.Format(
                        StringTable.ConnectorCountFormat(),
                        GetIntegerId(mepCurve.Id)));

                return double.NaN;
            }

            XYZ start = locationCurve.GetEndPoint(0);
            // Sorting by distance to the curve's first end point makes connectors[0] the connector
            // at the start of the curve.
            connectors = connectors.
                OrderBy(connector => connector.Origin.DistanceTo(start)).
                ToList();

            var firstConnector = connectors[0];
            var coordinateSystem = firstConnector.CoordinateSystem;
            double angle;

            // For coincident ends the angle runs from the Y axis to the connector's X basis,
            // measured about its Z basis; otherwise it runs from the Z axis to the connector's Y
            // basis.
            if (GeometryExtensions3.HasCoincidentEnds(modelCurve as LineSegment)) {
                angle = XYZ.BasisY.AngleOnPlaneTo(
                    coordinateSystem.BasisX, coordinateSystem.BasisZ);
            } else {
                angle = XYZ.BasisZ.AngleOnPlaneTo(
                    coordinateSystem.BasisY, coordinateSystem.BasisZ);

                // The sign depends on the run from the first to the second connector. For example,
                // from (0,0) to (5,0) deltaX is 5, so the angle is negated. When deltaX is below
                // 1e-6, as from (0,0) to (0,3), a rising Y decides instead, and that case is
                // negated as well.
                double deltaX = connectors[1].Origin.X - connectors[0].Origin.X;
                bool isReversed = Math.Abs(deltaX) < 0.000001 ?
                    connectors[1].Origin.Y > connectors[0].Origin.Y : deltaX > 0;

                if (isReversed) {
                    angle *= -1;
                }
            }

            // NormalizeAngle is given the angle after the sign flip, so reversed runs are
            // normalized too.
            return PointTransforms.NormalizeAngle(angle);
        }

        /// <summary>
        /// <para>Returns the rotation of the family instance in radians.</para>
        /// </summary>
        public static double GetInstanceAngle(
            this FamilyInstance instance,
            ConfigRoot config) {
            config = ModelExtensions.EnsureRoot(config);

            double angle = double.NaN;

            Location location = instance.Location;

            // Point-based instances add a quarter turn to the stored rotation; a rotation of 0
            // gives π/2 before normalizing.
            if (location is LocationPoint) {
                angle = (Math.PI / 2) +
                    (location as LocationPoint).Rotation;
            } else if (location is LocationCurve) {
                Curve2 modelCurve = ElementConverters.ToCurveData(
                    (location as LocationCurve).Curve);

                // Curve-based instances use the total transform, which includes any nested family
                // transform.
                Transform transform = instance.GetTotalTransform();

                // The two branches match those in the MEP curve method, but use the instance
                // transform instead of a connector coordinate system. Locations that are neither
                // point nor curve leave NaN.
                if (GeometryExtensions3.HasCoincidentEnds(modelCurve as LineSegment)) {
                    angle = XYZ.BasisY.AngleOnPlaneTo(
                        transform.BasisX, transform.BasisZ);
                } else {
                    angle = XYZ.BasisZ.AngleOnPlaneTo(
                        transform.BasisY, transform.BasisZ);
                }
            }

            return PointTransforms.NormalizeAngle(angle);
        }

        /// <summary>
        /// <para>Returns the rotation of the family instance in radians.</para>
        /// </summary>
        public static double GetPointRotationAngle(
            this FamilyInstance instance,
            ConfigRoot config) {
            // The location must be a LocationPoint; any other location makes the cast null and the
            // Rotation read throws. The stored rotation is used without the quarter-turn offset
            // applied in GetInstanceAngle.
            Location location = instance.Location;
            var locationRotation = (location as LocationPoint).Rotation;

            return PointTransforms.NormalizeAngle(locationRotation);
        }

        /// <summary>
        /// <para>Returns the rotation of the family instance in radians.</para>
        /// </summary>
        public static double GetFaceBasedAngle(
            this FamilyInstance instance,
            ConfigRoot config = null) {
            // Instances without a curve location return NaN before config is resolved.
            Curve locationCurve = (instance.Location as LocationCurve)?.Curve;

            if (locationCurve == null) {
                return double.NaN;
            }

            config = ModelExtensions.EnsureRoot(config);

            double angle;

            if (locationCurve is Line) {
                Transform transform = instance.GetTotalTransform();

                // The test treats the X basis as vertical when 1 − |X·Z| is at most config.Scale.
                // For example, X = (0,0,1) gives 0, which takes the first branch and measures from
                // the Y axis to the Y basis about X. Otherwise the angle runs from the Z axis to
                // the Z basis.
                if (1 - Math.Abs(transform.BasisX.DotProduct(XYZ.BasisZ)) <= config.Scale) {
                    angle = XYZ.BasisY.AngleOnPlaneTo(
                        transform.BasisY, transform.BasisX);
                } else {
                    angle = XYZ.BasisZ.AngleOnPlaneTo(
                        transform.BasisZ, transform.BasisX);
                }
            } else {
                // Non-line curves read the angle from a double built-in parameter. In a vertical
                // plane it is subtracted from π/2; otherwise it is only negated.
                if (IsInVerticalPlane(locationCurve, config)) {
                    angle = (Math.PI / 2) - GetDoubleBuiltInParameter(
                        instance,
                        (BuiltInParameter)(-1001586),
                        true);
                } else {
                    angle = -GetDoubleBuiltInParameter(
                        instance,
                        (BuiltInParameter)(-1001586),
                        true);
                }

                // Mirrored instances flip the sign. For example, a value of 0.3 in a vertical
                // plane gives π/2 − 0.3 ≈ 1.2708, and mirrored gives −1.2708 before normalizing.
                if (instance.Mirrored) {
                    angle *= -1;
                }
            }

            return PointTransforms.NormalizeAngle(angle);
        }

        /// <summary>
        /// <para>Returns the rotation of the mullion in radians.</para>
        /// </summary>
        public static double GetMullionAngle(
            this FamilyInstance instance,
            ConfigRoot config = null) {
            config = ModelExtensions.EnsureRoot(config);

            double angle;

            Transform transform = instance.GetTotalTransform();

            // A mullion whose Z basis is within config.Scale of vertical is measured from the Y
            // axis to its Y basis; otherwise from the Z axis to its X basis, both about its Z
            // basis.
            if (1 - Math.Abs(transform.BasisZ.DotProduct(XYZ.BasisZ)) <= config.Scale) {
                angle = XYZ.BasisY.AngleOnPlaneTo(
                    transform.BasisY, transform.BasisZ);
            } else {
                angle = XYZ.BasisZ.AngleOnPlaneTo(
                    transform.BasisX, transform.BasisZ);
            }

            return PointTransforms.NormalizeAngle(angle);
        }

        /// <summary>
        /// Builds a text record for a host, keyed by its integer id and tagged with its family and
        /// type name. Unlike the angle methods, config is not resolved through EnsureRoot, so it
        /// must not be null.
        /// </summary>
        public static TextFields ToHostRecord(
            this HostObject host,
            ConfigRoot config) {
            if (host == null) {
                return null;
            }

            var record = new TextFields {
                Code = GetIntegerId(host.Id).ToString(),
                Tag = GetFamilyAndTypeName(host)
            };

            // Fields are filled from the host first and then from its element type, through the
            // same templates.
            PointTransforms.FillTextFields(record, host, config.Templates);

            PointTransforms.FillTextFields(
                record,
                host.Document.GetElement(host.GetTypeId()) as ElementType,
                config.Templates);

            return record;
        }

        public static string FormatElementId(
            this ElementId id) {
            // Uses StringTable.ElementIdFormat with the integer id as its only argument.
            return string.Format(
                StringTable.ElementIdFormat(),
                GetIntegerId(id));
        }
        /// <summary>
        /// Curtain wall panels and windows both map to Window and doors to Door; every other
        /// category gives null.
        /// </summary>
        public static UnitRole? ToUnitRole(
            this BuiltInCategory category) {
            switch (category) {
                case BuiltInCategory.OST_CurtainWallPanels:
                case BuiltInCategory.OST_Windows:
                    return UnitRole.Window;
                case BuiltInCategory.OST_Doors:
                    return UnitRole.Door;
                default:
                    return null;
            }
        }

        public static UnitRole? ToUnitRole(
            this Category category) {
            // A null category gives null. Ids that match no listed built-in value also reach the
            // default case and give null.
            if (category == null) {
                return null;
            }

            return ((BuiltInCategory)(int)
                GetIntegerId(category.Id)).
                ToUnitRole();
        }
        /// <summary>
        /// Chooses how to get opening profiles. With a linked element and hosts, a copy of the
        /// instance is placed on the first host. With hosts only, the instance itself is used. With
        /// no hosts, curtain panel curves are used.
        /// </summary>
        private static List<Element2> ReplaceOnHosts(
            this FamilyInstance instance,
            List<HostObject> hosts,
            Element linkedElement,
            ConfigRoot config = null) {
            if (linkedElement != null) {
                Document document = instance.Document;

                if (hosts.Count != 0) {
                    // The transaction is started here but never committed; BuildSolidsFromHosts
                    // rolls it back.
                    var transaction = new Transaction(document);

                    transaction.Start(StringTable.TemporaryHostEditName());

                    // Inserts are gathered from every host without duplicates, and unset ids are
                    // dropped.
                    List<ElementId> insertIds = hosts.
                        SelectMany<HostObject, ElementId>(GetInsertIds).
                        Distinct().
                        Where(IsNotUnsetId).
                        ToList();

                    var location = instance.Location as LocationPoint;
                    Element newInstance = null;

                    // The copy has the same symbol and point as the instance but sits on
                    // hosts.First(). Two built-in parameters are then copied from the instance
                    // onto it.
                    newInstance = document.Create.NewFamilyInstance(
                        location.Point,
                        instance.Symbol,
                        hosts.First(),
                        StructuralType.NonStructural);

                    var copiedParameters = new List<BuiltInParameter> {
                        (BuiltInParameter)(-1001362),
                        (BuiltInParameter)(-1001361)
                    };

                    PointTransforms.CopyParameters(instance, newInstance, copiedParameters);

                    // Deleting the gathered inserts leaves only the new copy cutting the hosts.
                    // Its id is not in insertIds, so after the rollback the second pass deletes
                    // the original inserts only.
                    document.Delete(insertIds);

                    document.Regenerate();

                    return BuildSolidsFromHosts(
                        transaction,
                        document,
                        hosts,
                        insertIds,
                        instance,
                        config);
                } else {
                    return instance.LogNoHostGeometry(document, config);
                }
            } else if (hosts.Count != 0) {
                Document document = instance.Document;
                var transaction = new Transaction(document);

                transaction.Start(StringTable.TemporaryHostEditName());

                // The instance is excluded from this first deletion, so the captured solids still
                // show its cut.
                List<ElementId> insertIds = hosts.
                    SelectMany<HostObject, ElementId>(GetInsertIds).
                    Distinct().
                    Where(id => id != instance.Id).
                    ToList();

                document.Delete(insertIds);

                document.Regenerate();

                try {
                    // The instance is added only after the first deletion. The second pass then
                    // removes it too, and the difference between full and cut hosts leaves the
                    // volume it removed.
                    insertIds.Add(instance.Id);
                } catch {
                }

                return BuildSolidsFromHosts(
                    transaction,
                    document,
                    hosts,
                    insertIds,
                    instance,
                    config);
            } else {
                // With no hosts, the profiles come from curtain panels.
                return instance.ToProfileList();
            }
        }
        private static List<Element2> GetHostProfiles(
            this FamilyInstance instance,
            List<HostObject> hosts,
            Element linkedElement,
            ConfigRoot config = null) {
            PlanarFace bottomFace;

            if (linkedElement != null) {
                // Linked hosts are not traced; a warning naming the document path is logged and an
                // empty list is returned.
                Logger.Warning(
                    StringTable.LinkedHostMessageStart() +
                    instance.Document.PathName +
                    StringTable.LinkedHostMessageEnd());

                return new List<Element2>();
            } else if (hosts.Count != 0) {
                var chains = new List<CompositeCurve>();

                foreach (HostObject host in hosts) {
                    List<Face> edgeFaces = GetExteriorFaces(host, config);
                    List<Face> hostFaces = GetFaces(host, new Options(), config);
                    // Faces the host reports as generated by this instance form the starting set
                    // of faces that edges must lie on.
                    List<Face> insertFaces = hostFaces.
                        Where(face => GeneratedByInstance(host, instance, face)).
                        ToList();

                    if (insertFaces.Count == 1) {
                        bottomFace = insertFaces[0] as PlanarFace;
                    } else {
                        bottomFace = null;
                    }

                    List<Curve> curves;
                    List<Curve2> segments;

                    // Extra faces are searched only when exactly one generated face exists, it is
                    // planar, and it faces straight down.
                    if (bottomFace != null && bottomFace.FaceNormal.IsAlmostEqualTo(new XYZ(0, 0, -1))) {
                        BoundingBoxUV bounds = bottomFace.GetBoundingBox();
                        XYZ center = (bottomFace.Evaluate(bounds.Min) + bottomFace.Evaluate(bounds.Max)) / 2;
                        // The host must have a straight location line; otherwise direction is null
                        // and no faces are added.
                        XYZ direction = ((host?.Location as LocationCurve)?.Curve as Line)?.Direction;

                        if (direction != null) {
                            foreach (Face face in hostFaces) {
                                if (face == bottomFace) {
                                    continue;
                                }

                                XYZ normal = (face as PlanarFace)?.FaceNormal;

                                if (normal == null) {
                                    continue;
                                }

                                BoundingBoxUV faceBounds = face.GetBoundingBox();
                                // The face's top is the higher Z of its UV bounding-box corners
                                // evaluated in model space.
                                var top = Math.Max(
                                    face.Evaluate(faceBounds.Min).Z,
                                    face.Evaluate(faceBounds.Max).Z);

                                // A face is added when its top is within config.Ratio of the
                                // bottom face's centre height and its normal is within
                                // config.Scale of parallel to the host direction. The
                                // closest-point query must also return 0 in Third.
                                if (
                                    Math.Abs(top - center.Z) <= config.Ratio &&
                                    1.0 - Math.Abs(normal.DotProduct(direction)) <= config.Scale &&
                                    GetClosestPointsBetweenFaces(bottomFace, face, center, 0.001).Third == 0
                                ) {
                                    insertFaces.Add(face);
                                }
                            }
                        }
                    }

                    curves = new List<Curve>();

                    // Only edges of exterior faces are kept, and only those whose midpoint lies on
                    // one of the collected faces.
                    foreach (Face face in edgeFaces) {
                        foreach (EdgeArray loop in face.EdgeLoops) {
                            foreach (Edge edge in loop) {
                                Curve curve = edge.AsCurve();

                                if (curve.IsCurveOnFaces(insertFaces, config)) {
                                    curves.Add(curve);
                                }
                            }
                        }
                    }

                    segments = curves.
                        Select<Curve, Curve2>(ToCurveSegment).
                        ToList();

                    // Segments are merged into chains separately per host, using config.Ratio as
                    // the tolerance, and all chains are pooled.
                    chains.AddRange(GeometryExtensions.MergeCloseChains(segments, config.Ratio));
                }

                foreach (CompositeCurve chain in chains) {
                    // An open chain gets one closing line segment, from its EndPoint to its
                    // FirstAvailableValue.
                    if (!GeometryExtensions3.IsClosed2(chain, config.Ratio)) {
                        chain.Curves.Add(new LineSegment {
                            First = GeometryExtensions3.EndPoint(chain),
                            Second = GeometryExtensions3.FirstAvailableValue(chain)
                        });
                    }
                }

                return
                    new List<Element2>(chains.Select<CompositeCurve, ConstraintGroup>(WrapLoopNode));
            } else {
                return instance.ToProfileList();
            }
        }
        private static List<Element2> ToProfileList(
            this FamilyInstance instance) {
            // A null instance gives null rather than an empty list. Each panel curve becomes a
            // region, and results without a region are dropped.
            List<CompositeCurve> panels = instance != null ? GetHostCurtainPanels(instance) : null;
            return panels?.
                Select<CompositeCurve, Element2>(BuildRegion).
                Where(HasRegion).
                ToList();
        }
        private static List<Element2> BuildSolidsFromHosts(
            Transaction transaction,
            Document document,
            List<HostObject> hosts,
            List<ElementId> deletedIds,
            FamilyInstance instance,
            ConfigRoot config = null) {
            List<List<Solid>> originalSolids = new List<List<Solid>>();

            // Invalid hosts are removed before any solids are collected, so originalSolids[index]
            // stays aligned with hosts[index].
            hosts.RemoveAll(IsInvalidHost);

            foreach (HostObject host in hosts) {
                // The solids are copied while the caller's edits are current; after the rollback
                // the hosts are read again in their restored state.
                originalSolids.Add(
                    GetSolids(host, new Options(), null).
                        Select<Solid, Solid>(CloneSolid).
                        ToList());
            }

            FailureHandlingOptions failureOptions = transaction.GetFailureHandlingOptions();
            // SetClearAfterRollback(true) is applied to the options used for both rollbacks.
            failureOptions = failureOptions.SetClearAfterRollback(true);

            transaction.RollBack(failureOptions);

            // Restarting the same transaction gives a second, separate edit pass on the restored
            // document.
            transaction.Start();

            var profiles = new List<Element2>();
            var loops = new List<CurveLoop>();

            try {
                document.Delete(deletedIds);

                document.Regenerate();

                for (int index = 0; index < hosts.Count; index++) {
                    HostObject host = hosts[index];
                    List<Plane> planes = GetPlanesDynamic(host, config);

                    // Hosts with no planes add nothing.
                    if (planes.Count == 0) {
                        continue;
                    }

                    List<Solid> solids = GetSolids(host, new Options(), null).
                        SelectMany<Solid, Solid>(SplitSolidVolumes).
                        Where(IsSolidNotNull).
                        ToList();

                    // Wall solids are first cut with the first plane and kept only if geometry
                    // remains. The first plane's normal is then reversed, so face matching below
                    // uses the opposite side.
                    if (host is Wall) {
                        solids = solids.
                            Select(solid => CutWithFirstPlane(solid, planes)).
                            Where(HasSolidGeometry).
                            ToList();

                        planes[0] = Plane.CreateByNormalAndOrigin(-planes[0].Normal, planes[0].Origin);
                    }

                    foreach (Solid solid in solids) {
                        foreach (Solid original in originalSolids[index]) {
                            // Each copied solid is subtracted from the current solid in place,
                            // leaving only the volume that differs between the two passes.
                            BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(
                                solid,
                                original,
                                BooleanOperationsType.Difference);
                        }

                        foreach (Face face in solid.Faces) {
                            var planarFace = face as PlanarFace;

                            if (planarFace == null) {
                                continue;
                            }

                            // A planar face counts when it matches any plane, and all of its edge
                            // loops are added.
                            if (planes.Any(plane => MatchesFacePlane(planarFace, plane, config))) {
                                loops.AddRange(planarFace.GetEdgesAsCurveLoops());
                            }
                        }
                    }
                }
            } catch {
                // Any exception discards every loop gathered so far, so a partial result is never
                // returned.
                loops = null;
            }

            // The second pass is always rolled back, so the document keeps none of these edits.
            transaction.RollBack(failureOptions);

            if (loops != null) {
                profiles.AddRange(loops.Select<CurveLoop, ConstraintGroup>(WrapCurveLoop));
            } else if (profiles.Count == 0) {
                Logger.Info(
                    string.Format(
                        StringTable.HostProfileFailureFormat(),
                        instance.Id));
            }

            return profiles;
        }
    }
}
