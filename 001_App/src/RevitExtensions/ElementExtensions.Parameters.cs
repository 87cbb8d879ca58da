/*
 * Extension methods on Revit elements that read parameter values and turn MEP curves, connectors,
 * columns, doors, materials and mullions into the app's own geometry and record types. Each
 * parameter reader signals "not found" with a fixed value: NaN for doubles, -1 for integers,
 * InvalidElementId for ids, null for strings and parameters. The GetFirst... methods build on this
 * by calling the single-name readers in priority order and stopping at the first real value.
 * Several geometry methods first pass the optional ConfigRoot through ModelExtensions.EnsureRoot,
 * and convert Revit XYZ points through ElementConverters. Mullion records are cached in the limits
 * dictionary by element id: a stored record is returned before any geometry is built, and a new
 * record is stored as the last step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Operations;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using Diagnostics;
using Geometry;
using Loading;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// This method returns the Revit MEPCurves's centerline.
        /// </summary>
        /// <param name="mepCurve">The MEPCurve to find the centerline for.</param>
        /// <returns>The centerline of the MEPCurve, represented by a list of LineSegment.</returns>
        public static List<LineSegment> GetConnectorSegments(this Autodesk.Revit.DB.MEPCurve mepCurve, ConfigRoot anglesAndLengths = null)
        {
            ConnectorManager cManager = mepCurve.ConnectorManager;
            ConnectorSet myConnectorSet = cManager.Connectors;

            // The connector set is copied into a list because it is filtered twice below, once per
            // direction.
            List<Connector> connectors = myConnectorSet.Cast<Connector>().ToList();

            // Connectors whose local Z axis points almost straight up (Z component above 0.98,
            // within about 11.5 degrees of vertical) supply the end points of the centerline.
            List<Vector3D> mountPointCenterListCurve = connectors.Where(c => c.CoordinateSystem.BasisZ.Z > .98)
                .Select(c => ElementConverters.XyzToPointData(c.Origin)).ToList();

            // Connectors pointing almost straight down are kept apart and only used to split the
            // centerline, not to bound it.
            List<Vector3D> mountPointCenterListCurve2 = connectors.Where(c => c.CoordinateSystem.BasisZ.Z < -.98)
                .Select(c => ElementConverters.XyzToPointData(c.Origin)).ToList();

            mountPointCenterListCurve = GeometryExtensions.SortByDominantAxis(mountPointCenterListCurve, 1E-6);

            // At least two upward-facing connectors are required; with fewer, the index access
            // throws ArgumentOutOfRangeException. Only the first two entries of the sorted list
            // are used.
            LineSegment cutterToCenterOfHeadCurve = GeometryFactory.CreateSegment(mountPointCenterListCurve[0], mountPointCenterListCurve[1]);

            List<LineSegment> listOfCenterLines = new List<LineSegment>();

            // With downward connectors present, the single segment is cut at those points with
            // tolerance 1E-6, so one centerline can come back as several pieces; otherwise the
            // list holds just the one segment.
            if (mountPointCenterListCurve2.Any())
            {
                listOfCenterLines.AddRange(GeometryExtensions2.SplitAtIntersections(cutterToCenterOfHeadCurve, mountPointCenterListCurve2, 1E-6));
            }
            else
            {
                listOfCenterLines.Add(cutterToCenterOfHeadCurve);
            }

            return listOfCenterLines;
        }

        public static Parameter FindParameterInGroups(this Element element, IEnumerable<string> possibleParamNames,
            IEnumerable<BuiltInParameterGroup> enumerableGroup = null)
        {
            // A null or empty name list returns null without touching the element's parameters.
            if (possibleParamNames == null || !possibleParamNames.Any())
                return null;

            // Names are the outer loop, so their order sets priority: with names ["A","B"] and an
            // element whose parameters list B before A, A is returned.
            foreach (string possibleParamName in possibleParamNames)
            {
                foreach (Parameter parameter in element.Parameters)
                {
                    BuiltInParameterGroup parameterGroup = GetParameterGroup(parameter.Definition);
                    // Only parameters that hold a value and whose definition name matches exactly
                    // (case-sensitive) are candidates.
                    if (parameter != null && parameter.HasValue && parameter.Definition.Name == possibleParamName)
                    {
                        // A null group filter accepts any group; otherwise a name match in a group
                        // outside the filter is skipped and the scan goes on, so a second
                        // parameter with the same name in an allowed group can still win.
                        if (enumerableGroup == null || enumerableGroup.Any(p => p == parameterGroup))
                            return parameter;
                    }
                }
            }

            return null;
        }

        public static Parameter FindParameterOrTypeParameter(this Element element, string parameterName, bool searchType)
        {
            if (element == null || string.IsNullOrEmpty(parameterName))
                return null;

            // Instance parameters take precedence; the type is consulted only when the instance
            // has no parameter of that name, even if the instance one has no value.
            Parameter theParam = element.LookupParameter(parameterName);

            if (theParam != null) return theParam;

            if (!searchType)
                return null;

            // The type element is fetched through the element's type id; when no type element is
            // found, the null-conditional call yields null.
            Element elementType = element.Document.GetElement(element.GetTypeId());
            return elementType?.LookupParameter(parameterName);
        }

        public static double GetDoubleParameter(this Element element, string parameterName, bool convertToInternalUnits = true)
        {
            // NaN is the "not found" value that GetFirstDoubleParameter tests for.
            double value = double.NaN;
            Parameter parameter = element.LookupParameter(parameterName);
            if (parameter != null && parameter.HasValue)
            {
                value = parameter.AsDouble();
                // The conversion is driven by the parameter definition's data type, so the same
                // call handles lengths, angles and other units.
                if (convertToInternalUnits)
                    value = ElementConverters.ConvertToInternal(value, parameter.Definition.GetDataType());
            }

            return value;
        }

        public static double GetFirstDoubleParameter(this Element element, IEnumerable<string> parameterName, bool convertToInternalUnits = true)
        {
            // Names are tried in order and the first non-NaN result wins; an empty list, or names
            // that all miss, give NaN.
            double value = double.NaN;
            foreach (string name in parameterName)
            {
                value = GetDoubleParameter(element, name, convertToInternalUnits);
                if (!double.IsNaN(value))
                    return value;
            }

            return value;
        }

        public static double GetDoubleParameterInGroups(this Element element, IEnumerable<string> parameterName, IEnumerable<BuiltInParameterGroup> enumerableGroup,
            bool convertToInternalUnits = true)
        {
            double value = double.NaN;
            // The group-aware lookup already requires HasValue, so this check only guards the null
            // result.
            Parameter parameter = FindParameterInGroups(element, parameterName, enumerableGroup);
            if (parameter != null && parameter.HasValue)
            {
                value = parameter.AsDouble();
                if (convertToInternalUnits)
                    value = ElementConverters.ConvertToInternal(value, parameter.Definition.GetDataType());
            }

            return value;
        }

        public static int GetIntParameter(this Element element, string parameterName)
        {
            // A stored value of -1 cannot be told apart from a missing parameter.
            int value = -1;
            Parameter parameter = element.LookupParameter(parameterName);
            if (parameter != null && parameter.HasValue)
                value = parameter.AsInteger();

            return value;
        }

        public static ElementId GetElementIdParameter(this Element element, string parameterName)
        {
            // InvalidElementId is returned when the parameter is missing or empty.
            ElementId value = ElementId.InvalidElementId;
            Parameter parameter = element.LookupParameter(parameterName);
            if (parameter != null && parameter.HasValue)
                value = parameter.AsElementId();

            return value;
        }

        public static ElementId GetElementIdBuiltInParameter(this Element element, BuiltInParameter parameter)
        {
            ElementId value = ElementId.InvalidElementId;
            // Lookup is by the BuiltInParameter enum rather than by display name.
            Parameter parameterObj = element.get_Parameter(parameter);
            if (parameterObj != null && parameterObj.HasValue)
                value = parameterObj.AsElementId();

            return value;
        }

        public static string GetFirstStringParameter(this Element element, IEnumerable<string> parameterNames)
        {
            string value = null;
            // Null and empty strings both move on to the next name. If every name fails, the last
            // name's result is returned, which may be an empty string rather than null; an empty
            // list returns null.
            foreach (string name in parameterNames)
            {
                value = GetStringParameter(element, name);
                if (!string.IsNullOrEmpty(value))
                    return value;
            }

            return value;
        }

        public static Material FindMaterialByName(this Document doc, string materialName)
        {
            // The collector walks every Material in the document and returns the first whose Name
            // matches exactly, or null.
            return new FilteredElementCollector(doc)
                .OfClass(typeof(Material))
                .FirstOrDefault(x => x.Name == materialName) as Material;
        }

        public static string GetSanitizedParameterText(this Element mullion, ConfigRoot anglesAndLengths)
        {
            // anglesAndLengths is used without EnsureRoot here, so callers must pass a non-null
            // root with Templates set.
            if (mullion == null) return null;
            string mullionType = GetStringParameter(mullion, anglesAndLengths.Templates.Footer);
            if (mullionType != null)
                mullionType = mullionType.Replace(StringTable.Text000(), StringTable.Text010());
            return mullionType;
        }

        public static string GetSpatialDisplayName(this SpatialElement spatialElement)
        {
            if (spatialElement == null)
                return null;

            // The number comes from the element property, the name from the ROOM_NAME built-in
            // parameter.
            string roomName = null;
            string roomNumber = spatialElement.Number;

            Parameter nameParam = spatialElement.get_Parameter(BuiltInParameter.ROOM_NAME);
            if (nameParam != null)
                roomName = nameParam.AsString();

            string displayName = null;
            if (!string.IsNullOrEmpty(roomName))
                displayName = roomName;

            // Name alone gives the name, number alone gives the number, both are combined with the
            // number as format argument 0 and the name as argument 1, and neither gives null.
            if (!string.IsNullOrEmpty(roomNumber))
            {
                if (string.IsNullOrEmpty(displayName))
                    displayName = roomNumber;
                else
                    displayName = string.Format(StringTable.RoomNumberNameFormat(), roomNumber, displayName);
            }

            return displayName;
        }

        public static List<Vector3D> GetConnectors(this FamilyInstance column, ConfigRoot anglesAndLengths = null)
        {
            // The root is ensured before the null check, so it is resolved even when the method
            // returns early.
            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            if (column == null)
            {
                Logger.LogError(StringTable.NoColumnConnectorsMessage());
                return null;
            }

            MEPModel mepModel = column.MEPModel;

            // A missing MEPModel and a missing ConnectorManager log the same message and both
            // return null.
            if (mepModel == null)
            {
                Logger.LogError(StringTable.NoMepModelMessage());
                return null;
            }

            ConnectorManager connectorManager = mepModel.ConnectorManager;

            if (connectorManager == null)
            {
                Logger.LogError(StringTable.NoMepModelMessage());
                return null;
            }

            ConnectorSet connectors = connectorManager.Connectors;

            List<Connector> connectorList = connectors.Cast<Connector>().ToList();

            // Every connector origin is returned in set order, with no filtering by direction as
            // in GetConnectorSegments.
            return connectorList.Select(x => ElementConverters.XyzToPointData(x.Origin)).ToList();
        }
        public static LineSegment GetBoundingSegment(this Autodesk.Revit.DB.FamilyInstance door, ConfigRoot anglesAndLengths = null)
        {
            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            // A null view gives the model bounding box; the door must have one, since its Min and
            // Max are read directly.
            BoundingBoxXYZ hostBox = door.get_BoundingBox(null);
            XYZ midPoint = (hostBox.Min + hostBox.Max) / 2;
            // The segment is vertical through the box's center, running from the box bottom to the
            // box top.
            Vector3D maxDot = ElementConverters.XyzToPointData(new XYZ(midPoint.X, midPoint.Y, hostBox.Max.Z));
            Vector3D minDot = ElementConverters.XyzToPointData(new XYZ(midPoint.X, midPoint.Y, hostBox.Min.Z));

            // The head width, read with unit conversion, lowers the top point: box top Z 10 and
            // head width 0.5 give a top at Z 9.5. When it is missing, only a warning is logged and
            // the top stays at the box top.
            double heaadWidth = GetDoubleParameter(door, StringTable.HeadWidthName(), true);

            if (!double.IsNaN(heaadWidth))
                maxDot.Z -= heaadWidth;
            else
                Logger.LogWarning(string.Format(StringTable.MissingHeadWidthFormat(), GetIntegerId(door.Id)));

            return new LineSegment { First = minDot, Second = maxDot };
        }

        public static Parameter FindParameterByLookup(this Element element, TemplateSettings paramConf, Type expectedType, string paramName,
            bool searchForType = true)
        {
            if (element == null || paramConf == null || expectedType == null)
                return null;

            List<string> parameterAliases = new List<string> { paramName };

            HashSet<string> instParams = MetadataExtensions.GetNameSet(paramConf, expectedType, paramName, false);
            if (instParams != null)
                parameterAliases.AddRange(instParams);

            foreach (string alias in parameterAliases)
            {
                Parameter parameter = element.LookupParameter(alias);

                if (parameter == null)
                    continue;

                if (parameter.HasValue || !searchForType)
                    return parameter;
            }

            HashSet<string> typeParams = MetadataExtensions.GetNameSet(paramConf, expectedType, paramName, true);
            if (typeParams == null || typeParams.Count == 0)
                return null;

            Element type = element.Document.GetElement(element.GetTypeId());
            if (type == null)
                return null;

            foreach (string alias in typeParams)
            {
                Parameter parameter = type.LookupParameter(alias);

                if (parameter == null)
                    continue;

                if (parameter.HasValue || !searchForType)
                    return parameter;
            }

            return null;
        }

        public static List<App.Graph2.Element2> GetMaterialLayers(this Material material, string mullionType = null,
            ConfigRoot anglesAndLengths = null, Dictionary<string, List<IEntity>> limits = null)
        {
            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            List<App.Graph2.Element2> allLayers = new List<App.Graph2.Element2>();
            allLayers.Add((App.Graph2.Element2)ElementConverters.ExportMaterial(material, anglesAndLengths, limits));
            allLayers.Add((App.Graph2.Element2)ElementConverters.GetMaterialAsset(material, mullionType, anglesAndLengths, limits));
            return allLayers.Where(p => p != null).ToList();
        }
        public static Geometry.Element2 FindHostedPart(this FamilyInstance door, HostObject possibleHost = null, ConfigRoot anglesAndLengths = null)
        {
            if (door == null)
                return null;

            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            Element superComponent = door.SuperComponent;
            long superComponentId = -1;

            if (superComponent != null)
                superComponentId = GetIntegerId(door.SuperComponent.Id);

            List<HostObject> possibleHosts;

            // A caller-supplied host skips the spatial search entirely.
            if (possibleHost != null)
                possibleHosts = new List<HostObject>() { possibleHost };
            else
            {
                // Without a host, candidates are HostObjects whose bounding boxes overlap the
                // door's box, narrowed to walls and floors; a door with no bounding box returns
                // null.
                BoundingBoxXYZ scanBox = door.get_BoundingBox(null);
                if (scanBox == null)
                    return null;
                BoundingBoxIntersectsFilter intersectFilter = new BoundingBoxIntersectsFilter(new Outline(scanBox.Min, scanBox.Max));
                possibleHosts = new FilteredElementCollector(door.Document)
                    .OfClass(typeof(HostObject))
                    .WherePasses(intersectFilter)
                    .Cast<HostObject>()
                    .ToList();

                possibleHosts = possibleHosts.Where(x => x is Wall || x is Floor).ToList();
            }

            List<Geometry.Element2> intersectedHosts;

            // Doors in a linked document log a warning and go through GetHostProfiles instead of
            // ReplaceOnHosts.
            if (!door.Document.IsLinked)
                intersectedHosts = ReplaceOnHosts(door, possibleHosts, superComponent, anglesAndLengths);
            else
            {
                Logger.LogWarning(StringTable.LinkedDoorMessage());
                intersectedHosts = GetHostProfiles(door, possibleHosts, superComponent, anglesAndLengths);
            }

            if (intersectedHosts == null || intersectedHosts.Count == 0)
                return null;

            // A single host result is returned as is; several are wrapped in one NodeList.
            return intersectedHosts.Count == 1 ? intersectedHosts[0] : new NodeList() { Nodes = intersectedHosts };
        }

        /// <summary>
        /// This method returns the Revit Column's centerline.
        /// </summary>
        /// <param name="column">The Column to find the centerline for.</param>
        /// <returns>The centerline of the Column, represented by a LineSegment.</returns>
        public static LineSegment GetColumnSegment(this Autodesk.Revit.DB.FamilyInstance column, ConfigRoot anglesAndLengths = null)
        {
            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            LineSegment centerLine = null;

            // Slanted columns take their location curve; the as-cast yields null for a curve that
            // does not convert to a LineSegment, which sends it to the solid-based fallback below.
            if (column.IsSlantedColumn)
                centerLine = ElementConverters.ToCurveData((column.Location as LocationCurve).Curve) as LineSegment;
            else
            {
                Parameter baseLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);

                // Vertical columns get a line at the location point from base level elevation plus
                // base offset to top level elevation plus top offset: levels at 0 and 12 with
                // offsets 1 and -0.5 give Z from 1 to 11.5.
                if (baseLevelParam != null)
                {
                    Parameter topLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    Parameter baseOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter topOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);

                    double baseElevation = (column.Document.GetElement(baseLevelParam.AsElementId()) as Level).ProjectElevation;
                    double topElevation = (column.Document.GetElement(topLevelParam.AsElementId()) as Level).ProjectElevation;

                    double baseOffset = baseOffsetParam.AsDouble();
                    double topOffset = topOffsetParam.AsDouble();

                    XYZ point = (column.Location as LocationPoint).Point;

                    XYZ baseXYZ = new XYZ(point.X, point.Y, baseElevation + baseOffset);
                    XYZ topXYZ = new XYZ(point.X, point.Y, topElevation + topOffset);

                    centerLine = new LineSegment { First = ElementConverters.XyzToPointData(baseXYZ), Second = ElementConverters.XyzToPointData(topXYZ) };
                }
            }

            if (centerLine != null)
            {
                PairHolder<double, double> anglesAndDistances = ComputeCenterlineAnglesAndDistances(column, anglesAndLengths);
                double xAndYShift = anglesAndDistances.First;
                double zShift = anglesAndDistances.Second;

                // The shifts are applied only when either magnitude exceeds
                // anglesAndLengths.Ratio. The start moves back along the line by the first value
                // and the end moves forward by the second: along +Z, shifts 0.2 and 0.3 turn
                // 1..11.5 into 0.8..11.8.
                if (System.Math.Abs(xAndYShift) > anglesAndLengths.Ratio || System.Math.Abs(zShift) > anglesAndLengths.Ratio)
                {
                    Vector3 direction = GeometryExtensions3.UnitEdgeVector(centerLine, 1E-6);
                    centerLine = new LineSegment { First = centerLine.First - direction * xAndYShift, Second = centerLine.Second + direction * zShift };
                }
            }
            else
            {
                Autodesk.Revit.DB.Options geomOptions = new Autodesk.Revit.DB.Options();
                Solid solid = GetTransformedSolid(column, geomOptions);

                XYZ centerPoint = GetElementCentroid(column, geomOptions);

                XYZ shift = column.HandOrientation.CrossProduct(column.FacingOrientation) * 1000;
                Autodesk.Revit.DB.Line lineThroughMassCenter = Autodesk.Revit.DB.Line.CreateBound(centerPoint - shift, centerPoint + shift);

                Autodesk.Revit.DB.SolidCurveIntersection intersection = solid.IntersectWithCurve(lineThroughMassCenter, new SolidCurveIntersectionOptions());

                // Only an intersection made of exactly one segment is accepted; zero or several
                // segments leave the centerline null.
                if (intersection?.SegmentCount == 1)
                    centerLine = ElementConverters.ToCurveData(intersection.GetCurveSegment(0)) as LineSegment;
            }

            // A column with no centerline is reported, and null is still returned.
            if (centerLine == null)
                FamilyLoaderExtensions.ReportInstanceGuard(column);

            return centerLine;
        }

        public static List<PointIndexSet> GetGeometryItems(this Element element, Autodesk.Revit.DB.Options ptions,
            ConfigRoot anglesAndLengths = null)
        {
            if (element == null)
                return null;
            // Results come from three sources in turn: triangulated faces, Mesh geometry objects
            // and converted curves.
            List<PointIndexSet> elementFaces = GetFaces(element, ptions, anglesAndLengths)
                .Select(new FaceTriangulator { Options = ptions }.TriangulateFace)
                .ToList();

            // The exact type comparison keeps only objects whose runtime type is Mesh itself, not
            // types derived from it.
            elementFaces.AddRange(GetElementGeometry(element, ptions, anglesAndLengths).Where(g => g.GetType() == typeof(Mesh))
                .Cast<Mesh>().Select(ElementConverters.ToMeshData));

            elementFaces.AddRange(GetGeometryCurves(element, ptions, anglesAndLengths, false).Select(ElementConverters.CurveToMeshData));

            // Empty entries from any of the three sources are dropped.
            return elementFaces.Where(f => !f.IsEmpty).ToList();
        }

        public static OperationList CreateMullionRecord(this Mullion mullion, ConfigRoot anglesAndLengths,
            Dictionary<string, List<IEntity>> limits = null)
        {
            // A mullion without a symbol returns null, since the symbol name labels the record.
            if (mullion?.Symbol == null)
                return null;

            // A record already cached under this mullion's id in limits is returned without
            // rebuilding anything.
            OperationList mullionFace = GetSingleElementByKey<OperationList>(limits, mullion.Id);

            if (mullionFace != null)
                return mullionFace;

            Node mullionCurves = BuildInstanceMaterial(mullion, anglesAndLengths, limits);
            INodeInfo mullionProfile = ElementConverters.GetSectionProfile(mullion.MullionType, anglesAndLengths, limits);

            // A missing section profile only logs a warning; the null profile is still passed on
            // to CreatePriceQuote.
            if (mullionProfile == null)
                Logger.LogWarning(string.Format(StringTable.MullionProfileMissingFormat(), GetIntegerId(mullion.Id)));

            // The value from GetMullionAngle is passed as the extrusion depth argument.
            double mullionDepth = GetMullionAngle(mullion, anglesAndLengths);

            List<PriceQuote> extrusion = new List<PriceQuote>() { Valuation.ShapeFactory.CreatePriceQuote(mullionProfile, mullionCurves, mullionDepth, mullion.Symbol.Name) };

            mullionFace = new OperationList() { Description = mullion.Symbol.Name, Operations = extrusion };

            // Geometry, unique faces and template values are stored against the symbol before the
            // record is cached by element id, so later calls for this mullion stop at the cache
            // lookup.
            PointTransforms.StoreMullionGeometry(mullionFace, mullion.Symbol);

            PointTransforms.SaveUniqueFaces(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            PointTransforms.SaveTemplateValues(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            PointTransforms.StoreElementGeometry(limits, mullion.Id, mullionFace);

            return mullionFace;
        }
    }
}
