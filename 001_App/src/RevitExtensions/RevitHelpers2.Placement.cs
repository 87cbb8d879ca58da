// Family placement: PlaceFamilyInstance by point, curve and view, and the placement routines per
// family placement type.
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using App.Geometry;
using Geometry;
using Options;
using Mapping;
using Diagnostics;
using Resources;
#endregion
namespace RevitExtensions
{
    public static partial class RevitHelpers2
    {
        public static FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, XYZ point, Transform transform = null, Element host = null, ConfigRoot config = null)
        {
            if (document == null || symbol == null || point == null) return null;
            config = ModelExtensions.EnsureRoot(config);
            if (!symbol.IsActive) symbol.Activate();
            // The family placement type selects the routine. View-based and detail families cannot
            // be placed from a model point and are only logged.
            switch (symbol.Family.FamilyPlacementType)
            {
                case FamilyPlacementType.OneLevelBased:
                    // An MEP curve host breaks the pipe or duct and inserts a fitting instead of
                    // doing a free placement.
                    if (host is MEPCurve)
                        return PlaceOneLevelBased(document, symbol, point, transform, (MEPCurve)host, config);
                    return PlaceOneLevelBased(document, symbol, point, transform, host, config);
                case FamilyPlacementType.OneLevelBasedHosted:
                    return PlaceOneLevelBasedHosted(document, symbol, point, transform, host, config);
                case FamilyPlacementType.TwoLevelsBased:
                    return PlaceTwoLevelsBased(document, symbol, point, transform, host, config);
                case FamilyPlacementType.WorkPlaneBased:
                    return PlaceOnWorkPlane(document, symbol, point, transform, host, config);
                case FamilyPlacementType.ViewBased:
                case FamilyPlacementType.CurveBasedDetail:
                    FamilyLoaderExtensions.ReportPlacementType(symbol);
                    return null;
            }
            Logger.Error(string.Format(StringTable.UnsupportedPlacementFormat(), symbol.Family.FamilyPlacementType, ElementExtensions.GetIntegerId(symbol.Id)));
            return null;
        }

        public static FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, Curve curve, Element host = null, ConfigRoot config = null)
        {
            if (document == null || symbol == null || curve == null) return null;
            config = ModelExtensions.EnsureRoot(config);
            if (!symbol.IsActive) symbol.Activate();
            switch (symbol.Family.FamilyPlacementType)
            {
                case FamilyPlacementType.TwoLevelsBased:
                    return PlaceTwoLevelsBased(document, symbol, curve, host, config);
                case FamilyPlacementType.WorkPlaneBased:
                    return PlaceOnWorkPlane(document, symbol, curve, host, config);
                case FamilyPlacementType.CurveBased:
                    return PlaceCurveBased(document, symbol, curve, host, config);
                case FamilyPlacementType.CurveDrivenStructural:
                    return PlaceCurveDrivenStructural(document, symbol, curve, host, config);
                case FamilyPlacementType.ViewBased:
                case FamilyPlacementType.CurveBasedDetail:
                    FamilyLoaderExtensions.ReportPlacementType(symbol);
                    return null;
            }
            Logger.Error(string.Format(StringTable.UnsupportedCurvePlacementFormat(), symbol.Family.FamilyPlacementType, ElementExtensions.GetIntegerId(symbol.Id)));
            return null;
        }

        public static FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, XYZ point, Transform transform, View view, ConfigRoot config = null)
        {
            if (document == null || symbol == null || point == null || view == null) return null;
            config = ModelExtensions.EnsureRoot(config);
            if (!symbol.IsActive) symbol.Activate();
            if (symbol.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
                return PlaceViewBased(document, symbol, point, transform, view, config);
            FamilyLoaderExtensions.ReportPlacementTypeAlt(symbol);
            return null;
        }

        public static FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol symbol, Curve curve, View view, ConfigRoot config = null)
        {
            if (document == null || symbol == null || curve == null || view == null) return null;
            config = ModelExtensions.EnsureRoot(config);
            if (!symbol.IsActive) symbol.Activate();
            if (symbol.Family.FamilyPlacementType == FamilyPlacementType.CurveBasedDetail)
                return PlaceDetailCurve(document, symbol, curve, view, config);
            FamilyLoaderExtensions.ReportPlacementTypeAlt(symbol);
            return null;
        }

        private static FamilyInstance PlaceOneLevelBased(Document document, FamilySymbol symbol, XYZ point, Transform transform, Element host, ConfigRoot config)
        {
            Level level = ElementExtensions.FindLevelAtOrBelow(document, point, config, true);
            if (level == null) return null;
            // The Z coordinate is made relative to the level's project elevation before placement,
            // because NewFamilyInstance with a level treats Z as an offset.
            double elevation = point.Z - level.ProjectElevation;
            point = new XYZ(point.X, point.Y, elevation);
            FamilyInstance instance = document.Create.NewFamilyInstance(point, symbol, level, StructuralType.NonStructural);
            if (instance == null) return null;
            if (transform?.BasisX != null && Math.Abs(transform.BasisX.Z) > config.Scale) FamilyLoaderExtensions.ReportPlacementOfInstance(instance);
            if (host != null) FamilyLoaderExtensions.ReportPlacementOfInstanceAlt(instance);
            // The instance is rotated about vertical from global X to the transform's horizontal
            // X. With a null transform the extension returns BasisX and the angle is 0.
            double angle = XYZ.BasisX.AngleOnPlaneTo(transform.GetHorizontalDirection(config), XYZ.BasisZ);
            ElementTransformUtils.RotateElement(document, instance.Id, Line.CreateUnbound(point, XYZ.BasisZ), angle);
            return instance;
        }

        private static FamilyInstance PlaceOneLevelBased(Document document, FamilySymbol symbol, XYZ point, Transform transform, MEPCurve mepCurve, ConfigRoot config)
        {
            if (symbol == null)
            {
                Logger.Error(StringTable.SymbolNullMessage());
                return null;
            }
            if (mepCurve == null)
            {
                Logger.Error(StringTable.MepCurveNullMessage());
                return null;
            }
            LocationCurve location = mepCurve.Location as LocationCurve;
            Line line = location.Curve as Line;
            if (line == null)
            {
                Logger.Error(StringTable.MepCurveNotLineMessage());
                return null;
            }
            // A point farther than config.Ratio from the pipe or duct axis is snapped onto the
            // axis before the curve is broken.
            if (line.Distance(point) > config.Ratio)
            {
                point = line.Project(point).XYZPoint;
                if (point == null)
                {
                    Logger.Error(StringTable.ProjectionFailedMessage());
                    return null;
                }
                Logger.Warn(StringTable.PointProjectedMessage());
            }
            ElementId newCurveId;
            if (mepCurve is Pipe)
                newCurveId = PlumbingUtils.BreakCurve(document, mepCurve.Id, point);
            else if (mepCurve is Duct)
                newCurveId = MechanicalUtils.BreakCurve(document, mepCurve.Id, point);
            else
            {
                Logger.Error(StringTable.UnsupportedMepCurveMessage());
                return null;
            }
            Element newElement = document.GetElement(newCurveId);
            MEPCurve newCurve = newElement as MEPCurve;
            ConnectorSet originalConnectors = mepCurve.ConnectorManager.Connectors;
            ConnectorSet newConnectors = newCurve.ConnectorManager.Connectors;
            Connector firstConnector = null;
            Connector secondConnector = null;
            double minimumDistance = double.MaxValue;
            // The two connectors closest to each other across the original and new segments mark
            // the break. The union fitting joins them.
            foreach (Connector originalConnector in originalConnectors)
            {
                foreach (Connector newConnector in newConnectors)
                {
                    double distance = originalConnector.Origin.DistanceTo(newConnector.Origin);
                    if (distance < minimumDistance)
                    {
                        firstConnector = originalConnector;
                        secondConnector = newConnector;
                        minimumDistance = distance;
                    }
                }
            }
            FamilyInstance fitting = document.Create.NewUnionFitting(firstConnector, secondConnector);
            if (fitting == null)
            {
                Logger.Error(StringTable.UnionFittingFailedMessage());
                return null;
            }
            // The union fitting's type is then switched to the requested symbol. A failed switch
            // only logs a warning and keeps the default union.
            if (!PointTransforms.SetParameter(fitting, BuiltInParameter.ELEM_TYPE_PARAM, symbol.Id))
                Logger.Warn(StringTable.PartTypeNotSetMessage());
            XYZ targetZ = transform?.BasisZ;
            if (targetZ != null)
            {
                Transform fittingTransform = fitting.GetTotalTransform();
                if (Math.Abs(transform.BasisZ.DotProduct(fittingTransform.BasisX)) > config.Scale) FamilyLoaderExtensions.ReportInstanceIdNotice(fitting);
                // The fitting is spun about its own X axis, the run axis, until its Z points along
                // the requested Z.
                double angle = fittingTransform.BasisZ.AngleOnPlaneTo(transform.BasisZ, fittingTransform.BasisX);
                if (Math.Abs(angle) > config.Scale)
                {
                    Line axis = Line.CreateBound(point, point + fittingTransform.BasisX);
                    ElementTransformUtils.RotateElement(document, fitting.Id, axis, angle);
                    document.Regenerate();
                }
            }
            return fitting;
        }

        private static FamilyInstance PlaceOneLevelBasedHosted(Document document, FamilySymbol symbol, XYZ point, Transform transform, Element host, ConfigRoot config)
        {
            if (host == null)
            {
                Logger.Error(string.Format(StringTable.HostRequiredFormat(), symbol.Family.FamilyPlacementType, ElementExtensions.GetIntegerId(symbol.Id)));
                return null;
            }
            FamilyInstance instance;
            Level level = host.Document.GetElement(host.LevelId) as Level;
            if (level != null)
                instance = document.Create.NewFamilyInstance(point, symbol, host, level, StructuralType.NonStructural);
            else
                instance = document.Create.NewFamilyInstance(point, symbol, host, StructuralType.NonStructural);
            if (instance == null) return null;
            // A regenerate is needed so that GetTotalTransform reflects the hosted placement
            // before the angles are measured.
            document.Regenerate();
            if (transform?.BasisX != null)
            {
                Transform instanceTransform = instance.GetTotalTransform();
                XYZ axis;
                // The hosting behavior keyword picks whether the rotation axis is the instance's
                // BasisY or its BasisZ.
                if (ElementExtensions.GetStringBuiltInParameter(symbol.Family, BuiltInParameter.FAMILY_HOSTING_BEHAVIOR) == StringTable.HostedAxisKeyword())
                    axis = instanceTransform.BasisY;
                else
                    axis = instanceTransform.BasisZ;
                if (Math.Abs(axis.DotProduct(transform.BasisX)) > config.Scale) Logger.Warn(string.Format(StringTable.AxisMismatchFormat(), ElementExtensions.GetIntegerId(instance.Id)));
                double angle = instanceTransform.BasisX.AngleOnPlaneTo(transform.BasisX, axis);
                if (Math.Abs(angle) > config.Scale)
                {
                    Line rotationAxis = Line.CreateBound(point, point + axis);
                    ElementTransformUtils.RotateElement(document, instance.Id, rotationAxis, angle);
                }
            }
            XYZ location = (instance.Location as LocationPoint)?.Point;
            // If the instance was placed more than config.Ratio away from the requested point and
            // no host solid contains that point, a warning is raised.
            if (location != null && location.DistanceTo(point) > config.Ratio)
            {
                List<Solid> solids = ElementExtensions.GetSolids(host, new Autodesk.Revit.DB.Options(), null);
                if (solids != null && solids.All(solid => !ElementExtensions.ContainsPoint(solid, point, config.Ratio))) Logger.Warn(string.Format(StringTable.PointOutsideHostFormat(), ElementExtensions.GetIntegerId(instance.Id)));
            }
            return instance;
        }

        private static FamilyInstance PlaceTwoLevelsBased(Document document, FamilySymbol symbol, XYZ point, Transform transform, Element host, ConfigRoot config)
        {
            Level level = ElementExtensions.FindLevelAtOrBelow(document, point, config, true);
            if (level == null) return null;
            // The structural type is derived from the symbol's built-in category, read from its
            // integer category id.
            BuiltInCategory category = (BuiltInCategory)(int)ElementExtensions.GetIntegerId(symbol.Category.Id);
            StructuralType structuralType = ElementExtensions.GetStructuralType(category);
            FamilyInstance instance = document.Create.NewFamilyInstance(point, symbol, level, structuralType);
            if (instance == null) return null;
            FamilyLoaderExtensions.ReportInstanceRefAlt(instance);
            XYZ basisX = transform?.BasisX;
            if (basisX != null)
            {
                if (Math.Abs(basisX.Z) > config.Scale) FamilyLoaderExtensions.ReportPlacementOfInstance(instance);
                XYZ direction = transform.GetHorizontalDirection(config);
                double angle = XYZ.BasisX.AngleOnPlaneTo(direction, XYZ.BasisZ);
                if (Math.Abs(angle) > config.Scale)
                {
                    Line axis = Line.CreateBound(point, point + XYZ.BasisZ);
                    ElementTransformUtils.RotateElement(document, instance.Id, axis, angle);
                    document.Regenerate();
                }
            }
            if (host != null) FamilyLoaderExtensions.ReportPlacementOfInstanceAlt(instance);
            return instance;
        }

        private static FamilyInstance PlaceOnWorkPlane(Document document, FamilySymbol symbol, XYZ point, Transform transform, Element host, ConfigRoot config)
        {
            if (host != null)
            {
                RevitLinkInstance link = null;
                // A host whose path differs from the document's is taken to come from a link, and
                // the link instance is looked up by the host document's title.
                if (document.PathName != host.Document.PathName) link = ElementExtensions.FindLinkInstanceByName(document, host.Document.Title);
                XYZ location;
                Reference reference;
                bool isNearest;
                if (host is Level)
                {
                    location = point;
                    // A level host uses the level plane directly, and the point is left
                    // unprojected.
                    reference = ((Level)host).GetPlaneReference();
                    isNearest = true;
                }
                else
                {
                    location = host.ProjectToNearestFace(point, out reference, out isNearest, transform?.BasisZ, link, config);
                    if (location == null || reference == null) return null;
                }
                XYZ direction = XYZ.BasisX;
                if (transform?.BasisX != null)
                {
                    direction = transform.BasisX;
                    // For a left-handed transform, where Z·(X×Y) < 0, the X direction is reversed
                    // so the placed instance keeps the mirrored facing.
                    if (transform.BasisZ.DotProduct(transform.BasisX.CrossProduct(transform.BasisY)) < 0) direction = -direction;
                }
                else
                {
                    // With no transform, a linear host's direction, transformed into the host
                    // document when linked, orients the instance.
                    Line hostLine = (host.Location as LocationCurve)?.Curve as Line;
                    if (hostLine != null)
                    {
                        Transform linkTransform = link?.GetTotalTransform() ?? Transform.Identity;
                        if (!linkTransform.IsIdentity) hostLine = hostLine.CreateTransformed(linkTransform) as Line;
                        direction = hostLine.Direction;
                    }
                }
                FamilyInstance instance = document.Create.NewFamilyInstance(reference, location, direction, symbol);
                if (instance == null) return null;
                document.Regenerate();
                if (transform?.BasisZ != null && 1 - Math.Abs(instance.GetTotalTransform().BasisZ.DotProduct(transform.BasisZ.Normalize())) > config.Scale)
                    Logger.Warn(string.Format(StringTable.AxisMismatchFormat(), ElementExtensions.GetIntegerId(instance.Id)));
                if (!isNearest)
                    Logger.Warn(string.Format(StringTable.SlopedFaceFormat(), ElementExtensions.GetIntegerId(instance.Id)));
                else if (point.DistanceTo(location) > config.Ratio) Logger.Warn(string.Format(StringTable.OffSurfaceFormat(), ElementExtensions.GetIntegerId(instance.Id)));
                return instance;
            }
            Reference planeReference;
            XYZ referenceDirection;
            FamilyInstance placed;
            // A transform whose Z axis leaves vertical by more than config.Scale is placed on a
            // new reference plane. Otherwise it uses the plane of the level at or below the point.
            if (transform?.BasisZ != null && 1 - Math.Abs(transform.BasisZ.DotProduct(XYZ.BasisZ)) > config.Scale)
            {
                ReferencePlane referencePlane = CreateReferencePlane(document, point, transform, StringTable.Text010());
                planeReference = referencePlane?.GetReference();
            }
            else
                planeReference = ElementExtensions.FindLevelAtOrBelow(document, point, config, true).GetPlaneReference();
            referenceDirection = XYZ.BasisX;
            if (transform?.BasisX != null)
            {
                referenceDirection = transform.BasisX;
                if (transform.BasisZ.DotProduct(transform.BasisX.CrossProduct(transform.BasisY)) < 0) referenceDirection = -referenceDirection;
            }
            placed = document.Create.NewFamilyInstance(planeReference, point, referenceDirection, symbol);
            if (placed == null) return null;
            // This logs when the instance was placed on a generated reference plane instead of a
            // level.
            if (document.GetElement(planeReference.ElementId) is ReferencePlane) FamilyLoaderExtensions.ReportInstanceKind(placed);
            return placed;
        }

        private static FamilyInstance PlaceTwoLevelsBased(Document document, FamilySymbol symbol, Curve curve, Element host, ConfigRoot config)
        {
            Line line = curve as Line;
            if (line == null)
            {
                FamilyLoaderExtensions.ReportPlacementTypeOther(symbol);
                return null;
            }
            // The line must run upward or stay level. A top end below the start is rejected so the
            // base level is found from the start point.
            if (line.GetEndPoint(0).Z > line.GetEndPoint(1).Z)
            {
                FamilyLoaderExtensions.ReportSymbolId(symbol);
                return null;
            }
            Level level = ElementExtensions.FindLevelAtOrBelow(document, line.GetEndPoint(0), config, true);
            if (level == null) return null;
            BuiltInCategory category = (BuiltInCategory)(int)ElementExtensions.GetIntegerId(symbol.Category.Id);
            StructuralType structuralType = ElementExtensions.GetStructuralType(category);
            FamilyInstance instance = document.Create.NewFamilyInstance(line, symbol, level, structuralType);
            if (instance == null) return null;
            if (host != null) FamilyLoaderExtensions.ReportPlacementOfInstanceAlt(instance);
            return instance;
        }

        private static FamilyInstance PlaceOnWorkPlane(Document document, FamilySymbol symbol, Curve curve, Element host, ConfigRoot config)
        {
            Line line = curve as Line;
            if (line == null)
            {
                FamilyLoaderExtensions.ReportPlacementTypeOther(symbol);
                return null;
            }

            Line placementLine;
            Reference reference;
            if (host != null)
            {
                RevitLinkInstance link = null;
                if (document.PathName != host.Document.PathName) link = ElementExtensions.FindLinkInstanceByName(document, host.Document.Title);
                placementLine = host.ProjectLineToPlanarFace(line, out reference, link);
            }
            else
            {
                placementLine = line;
                Level level = ElementExtensions.FindLevelAtOrBelow(document, line, config, true);
                if (level == null) return null;
                reference = level.GetPlaneReference();
            }
            if (placementLine == null || reference == null) return null;
            FamilyInstance instance = document.Create.NewFamilyInstance(reference, placementLine, symbol);
            if (instance == null) return null;
            if (host == null)
                FamilyLoaderExtensions.ReportInstanceRef(instance);
            else
                FamilyLoaderExtensions.ReportInstanceSymbol(instance);
            return instance;
        }

        private static FamilyInstance PlaceCurveBased(Document document, FamilySymbol symbol, Curve curve, Element host, ConfigRoot config)
        {
            Line line = curve as Line;
            if (line == null)
            {
                FamilyLoaderExtensions.ReportPlacementTypeOther(symbol);
                return null;
            }
            Level level = ElementExtensions.FindLevelAtOrBelow(document, line, config, true);
            if (level == null) return null;
            FamilyInstance instance = null;
            if (host == null)
            {
                instance = document.Create.NewFamilyInstance(line, symbol, level, StructuralType.NonStructural);
                if (instance == null) return null;
                FamilyLoaderExtensions.ReportInstanceRef(instance);
            }
            else
            {
                RevitLinkInstance link = null;
                if (document.PathName != host.Document.PathName) link = ElementExtensions.FindLinkInstanceByName(document, host.Document.Title);
                Reference reference;
                Line projectedLine = host.ProjectLineToPlanarFace(line, out reference, link);
                if (projectedLine != null && reference != null) instance = document.Create.NewFamilyInstance(reference, projectedLine, symbol);
                // A hosted instance warns when either projected end moved by more than
                // config.Ratio from the given line.
                if (instance != null && (projectedLine.GetEndPoint(0).DistanceTo(line.GetEndPoint(0)) > config.Ratio || projectedLine.GetEndPoint(1).DistanceTo(line.GetEndPoint(1)) > config.Ratio))
                    Logger.Warn(string.Format(StringTable.CurveEndsMismatchFormat(), ElementExtensions.GetIntegerId(instance.Id)));
            }
            return instance;
        }

        private static FamilyInstance PlaceCurveDrivenStructural(Document document, FamilySymbol symbol, Curve curve, Element host, ConfigRoot config)
        {
            Level level = ElementExtensions.FindLevelAtOrBelow(document, curve, config, true);
            if (level == null) return null;
            BuiltInCategory category = (BuiltInCategory)(int)ElementExtensions.GetIntegerId(symbol.Category.Id);
            StructuralType structuralType = ElementExtensions.GetStructuralType(category);
            FamilyInstance instance = document.Create.NewFamilyInstance(curve, symbol, level, structuralType);
            if (instance == null) return null;
            if (host != null) FamilyLoaderExtensions.ReportPlacementOfInstanceAlt(instance);
            return instance;
        }

        private static FamilyInstance PlaceViewBased(Document document, FamilySymbol symbol, XYZ point, Transform transform, View view, ConfigRoot config)
        {
            FamilyInstance instance = view.Document.Create.NewFamilyInstance(point, symbol, view);
            if (instance == null) return null;
            if (transform?.BasisZ != null)
            {
                if (1 - Math.Abs(view.ViewDirection.DotProduct(transform.BasisZ)) > config.Scale) FamilyLoaderExtensions.ReportInstanceIdAlert(instance);
                double angle;
                Line axis;
                if (1 - Math.Abs(view.ViewDirection.DotProduct(transform.BasisX)) > config.Scale)
                {
                    XYZ right = transform.BasisY.CrossProduct(view.ViewDirection);
                    angle = view.RightDirection.AngleOnPlaneTo(right, view.ViewDirection);
                }
                else
                {
                    XYZ up = view.ViewDirection.CrossProduct(transform.BasisX);
                    angle = view.UpDirection.AngleOnPlaneTo(up, view.ViewDirection);
                }
                axis = Line.CreateBound(point, point + view.ViewDirection);
                ElementTransformUtils.RotateElement(view.Document, instance.Id, axis, angle);
            }
            return instance;
        }

        private static FamilyInstance PlaceDetailCurve(Document document, FamilySymbol symbol, Curve curve, View view, ConfigRoot config)
        {
            Line line = curve as Line;
            if (line == null)
            {
                FamilyLoaderExtensions.ReportPlacementTypeOther(symbol);
                return null;
            }
            return view.Document.Create.NewFamilyInstance(line, symbol, view);
        }

        private static XYZ ProjectToNearestFace(this Element element, XYZ point, out Reference reference, out bool isNearest, XYZ normal = null, RevitLinkInstance link = null, ConfigRoot config = null)
        {
            isNearest = true;
            config = ModelExtensions.EnsureRoot(config);
            normal = normal?.Normalize();
            double bestWeightedDistance = double.MaxValue;
            double nearestDistance = double.MaxValue;
            reference = null;
            // Hosts in a link are tested in the link's own coordinates. The point is mapped back
            // into the host document by the link inverse here, and the result is mapped forward
            // again at the end.
            if (link != null) point = link.GetTotalTransform().Inverse.OfPoint(point);
            Autodesk.Revit.DB.Options geometryOptions = new Autodesk.Revit.DB.Options()
            {
                ComputeReferences = true
            };
            List<Face> faces = ElementExtensions.GetFaces(element, geometryOptions, null);
            IntersectionResult projection;
            XYZ projectedPoint = null;
            foreach (Face face in faces)
            {
                projection = face.Project(point);
                if (projection == null || projection.XYZPoint == null) continue;
                if (projection.Distance < nearestDistance)
                    nearestDistance = projection.Distance;
                double weightedDistance = projection.Distance;
                if (normal != null)
                {
                    // When a normal is given, faces that point away from it or lie within
                    // config.Scale of perpendicular are skipped. The distance to each remaining
                    // face is divided by its alignment, so 2 ft at an alignment of 0.5 weighs as 4
                    // ft.
                    double alignment = normal.DotProduct(face.ComputeNormal(projection.UVPoint));
                    if (alignment < config.Scale)
                        continue;
                    weightedDistance /= alignment;
                }
                if (weightedDistance < bestWeightedDistance)
                {
                    bestWeightedDistance = weightedDistance;
                    projectedPoint = projection.XYZPoint;
                    reference = face.Reference;
                }
            }
            if (projectedPoint == null || reference == null)
            {
                Logger.Error(StringTable.NoProjectableFaceMessage());
                return null;
            }
            // isNearest becomes false when the weighting picked a face farther than the
            // geometrically closest one by more than config.Ratio. Callers use this to warn about
            // a sloped face.
            isNearest = !(point.DistanceTo(projectedPoint) - nearestDistance > config.Ratio);
            // For an unmodified family instance the face reference is rebuilt from the instance's
            // unique id plus the stable string, so it refers to the instance rather than to the
            // symbol geometry. Modified instances already carry their own geometry references.
            if (element is FamilyInstance && !((FamilyInstance)element).HasModifiedGeometry())
            {
                string stableReference = ((FamilyInstance)element).UniqueId + StringTable.StableReferenceSeparator() + reference.ConvertToStableRepresentation(element.Document);
                reference = Reference.ParseFromStableRepresentation(element.Document, stableReference);
            }
            if (link != null)
            {
                projectedPoint = link.GetTotalTransform().OfPoint(projectedPoint);
                reference = reference.CreateLinkReference(link);
            }
            return projectedPoint;
        }

        private static Line ProjectLineToPlanarFace(this Element element, Line line, out Reference reference, RevitLinkInstance link = null)
        {
            reference = null;
            if (link != null)
            {
                Logger.Error(StringTable.LinkNotSupportedMessage());
                return null;
            }
            Autodesk.Revit.DB.Options geometryOptions = new Autodesk.Revit.DB.Options()
            {
                ComputeReferences = true
            };
            List<Face> faces = ElementExtensions.GetFaces(element, geometryOptions, null);
            IntersectionResult startProjection;
            IntersectionResult endProjection;
            XYZ start = line.GetEndPoint(0);
            XYZ end = line.GetEndPoint(1);
            XYZ projectedStart = null;
            XYZ projectedEnd = null;
            double bestDistance = double.MaxValue;
            foreach (Face face in faces)
            {
                // Only planar faces take part, so the projected line stays straight. The face
                // chosen is the one with the smallest sum of start and end projection distances.
                if (!(face is PlanarFace)) continue;
                startProjection = face.Project(start);
                endProjection = face.Project(end);
                if (startProjection?.XYZPoint == null || endProjection?.XYZPoint == null) continue;
                double distance = startProjection.Distance + endProjection.Distance;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    projectedStart = startProjection.XYZPoint;
                    projectedEnd = endProjection.XYZPoint;
                    reference = face.Reference;
                }
            }
            if (projectedStart == null || projectedEnd == null || reference == null)
            {
                Logger.Error(StringTable.NoProjectableFaceMessage());
                return null;
            }
            if (element is FamilyInstance && !((FamilyInstance)element).HasModifiedGeometry())
            {
                string stableReference = ((FamilyInstance)element).UniqueId + StringTable.StableReferenceSeparator() + reference.ConvertToStableRepresentation(element.Document);
                reference = Reference.ParseFromStableRepresentation(element.Document, stableReference);
            }
            return Line.CreateBound(projectedStart, projectedEnd);
        }

        private static XYZ GetHorizontalDirection(this Transform transform, ConfigRoot config)
        {
            XYZ basisX = transform?.BasisX;
            if (basisX == null) return XYZ.BasisX;
            XYZ direction = new XYZ(basisX.X, basisX.Y, 0);
            // For a vertical X basis the horizontal part is too short to use, so the direction
            // falls back to BasisY × BasisZ. That fallback is not projected to horizontal.
            if (direction.GetLength() < config.Ratio) direction = transform.BasisY.CrossProduct(transform.BasisZ);
            return direction;
        }
    }
}
