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
    using Mapping; // AngleUtils: no file declares it; ModelExtensions.EnsureRoot is in Mapping
    using Diagnostics;
    using Geometry;
    using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too
    using Options;
    using Resources;
    using Model; // Sources: no file declares it; ShipmentRecord, LedgerEntry, IPivotBinding are in Model

    /// <summary>
    /// <para>Revit API (not UI)-related static utility methods.</para>
    /// </summary>
    public static partial class ElementExtensions
    {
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
        /// Tests only the curve's midpoint, at normalized parameter 0.5. A curve counts as on the
        /// faces when that point projects onto one of them within config.Ratio.
        /// </summary>
        private static bool IsCurveOnFaces(
            this Curve curve,
            List<Face> faces,
            ConfigRoot config) {
            XYZ midpoint = curve.Evaluate(0.5, true);

            foreach (Face face in faces) {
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
            if (document == null) {
                return null;
            }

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
            // NaN is the result when the category matches none of the groups below.
            double angle = double.NaN;

            config = ModelExtensions.EnsureRoot(config);

            // Mullions are checked before the category lookup and always use the mullion angle.
            if (instance is Mullion) {
                return instance.GetMullionAngle(config);
            }

            var category = (BuiltInCategory)(int)GetIntegerId(instance.Category.Id);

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

            Curve locationCurve = (mepCurve.Location as LocationCurve)?.Curve;

            if (locationCurve == null) {
                Logger.Warning(
                    string.Format(
                        StringTable.MissingLocationCurveFormat(),
                        GetIntegerId(mepCurve.Id)));

                return double.NaN;
            }

            Curve2 modelCurve = ElementConverters.ToModelCurve(locationCurve);
            List<Connector> connectors = GetConnectors(mepCurve, ConnectorType.End);

            // Exactly two end connectors are needed to fix a direction; any other count gives NaN.
            if (connectors.Count != 2) {
                Logger.Warning(
                    string.Format(
                        StringTable.ConnectorCountFormat(),
                        GetIntegerId(mepCurve.Id)));

                return double.NaN;
            }

            XYZ start = locationCurve.GetEndPoint(0);
            // Sorting by distance to the curve start makes connectors[0] the connector at the
            // start end, whatever order the API returns them in.
            connectors = connectors.
                OrderBy(connector => connector.Origin.DistanceTo(start)).
                ToList();

            var firstConnector = connectors[0];
            var coordinateSystem = firstConnector.CoordinateSystem;
            double angle;

            // When the location line has coincident ends, the connector X axis is measured from
            // world Y instead.
            if (GeometryExtensions3.HasCoincidentEnds(modelCurve as LineSegment)) {
                angle = coordinateSystem.BasisX.AngleOnPlaneTo(
                    XYZ.BasisY, coordinateSystem.BasisZ);
            } else {
                angle = XYZ.BasisZ.AngleOnPlaneTo(
                    coordinateSystem.BasisY, coordinateSystem.BasisZ);

                double deltaX = connectors[1].Origin.X - connectors[0].Origin.X;
                // Direction is decided by the sign of the X difference between the ends. When the
                // ends share an X within 1e-6, the Y difference decides instead, so a line
                // pointing in +X or +Y flips the sign.
                bool isReversed = Math.Abs(deltaX) < 0.000001 ?
                    connectors[1].Origin.Y > connectors[0].Origin.Y : deltaX > 0;

                if (isReversed) {
                    angle *= -1;
                }
            }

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

            if (location is LocationPoint) {
                // A point-based instance is measured from a quarter turn. For example, a location
                // rotation of 0 gives π/2 before normalization.
                angle = (Math.PI / 2) +
                    (location as LocationPoint).Rotation;
            } else if (location is LocationCurve) {
                Curve2 modelCurve = ElementConverters.ToModelCurve(
                    (location as LocationCurve).Curve);

                Transform transform = instance.GetTotalTransform();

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
            Curve locationCurve = (instance.Location as LocationCurve)?.Curve;

            if (locationCurve == null) {
                return double.NaN;
            }

            config = ModelExtensions.EnsureRoot(config);

            double angle;

            if (locationCurve is Line) {
                Transform transform = instance.GetTotalTransform();

                // When the instance X axis lies within config.Scale of vertical, the angle is
                // taken about that axis from world Y; otherwise it is taken from world Z.
                if (1 - Math.Abs(transform.BasisX.DotProduct(XYZ.BasisZ)) <= config.Scale) {
                    angle = XYZ.BasisY.AngleOnPlaneTo(
                        transform.BasisY, transform.BasisX);
                } else {
                    angle = XYZ.BasisZ.AngleOnPlaneTo(
                        transform.BasisZ, transform.BasisX);
                }
            } else {
                if (IsInVerticalPlane(locationCurve, config)) {
                    // For a curve in a vertical plane, the parameter value is measured from a
                    // quarter turn. Otherwise it is only negated; a mirrored instance flips the
                    // sign in both cases.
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

            // When the mullion Z axis is close to world Z, the angle is measured about Z from
            // world Y; otherwise it is measured from world Z to the mullion X axis.
            if (1 - Math.Abs(transform.BasisZ.DotProduct(XYZ.BasisZ)) <= config.Scale) {
                angle = XYZ.BasisY.AngleOnPlaneTo(
                    transform.BasisY, transform.BasisZ);
            } else {
                angle = XYZ.BasisZ.AngleOnPlaneTo(
                    transform.BasisX, transform.BasisZ);
            }

            return PointTransforms.NormalizeAngle(angle);
        }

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

            // The type fields are filled after the instance fields, on the same record.
            PointTransforms.FillTextFields(record, host, config.Templates);

            PointTransforms.FillTextFields(
                record,
                host.Document.GetElement(host.GetTypeId()) as ElementType,
                config.Templates);

            return record;
        }

        public static string FormatElementId(
            this ElementId id) {
            return string.Format(
                StringTable.ElementIdFormat(),
                GetIntegerId(id));
        }
        /// <summary>
        /// Curtain panels count as windows. Every category other than windows and doors maps to
        /// null.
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
            if (category == null) {
                return null;
            }

            // The category ID is read as a built-in category value; user-defined categories hit
            // the default case and give null.
            return ((BuiltInCategory)(int)
                GetIntegerId(category.Id)).
                ToUnitRole();
        }
    }
}
