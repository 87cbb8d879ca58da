/*
 * Derives faces, transforms, location lines and points from Revit elements, and reads their
 * parameter values with fallbacks. GetInstanceLocation picks a column, beam or curve-based routine
 * by the instance's category. When the location data is missing or degenerate, the column and
 * curve routines fall back to a 2000-unit probe line through the geometry centre, intersected with
 * the element's solid. The parameter readers return a marker value (NaN, -1, InvalidElementId or
 * null) instead of throwing when a parameter is absent or has no value. A null Calibration is
 * replaced through OrDefault before its Tolerance is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Bounds;
using App.Links;
using App.Strings;
using AssemblyHooks;
using Configuration4;
using Core;
using CurveGeometry;
using Geometry;
using Mapping;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>
        /// Built-in parameter ids read in GetCurveBasedLocation: the value of this one moves the
        /// segment start backwards along its direction, and the next one moves the end forwards.
        /// </summary>
        private const BuiltInParameter StartExtensionParameter = (BuiltInParameter)(-1152357);
        private const BuiltInParameter EndExtensionParameter = (BuiltInParameter)(-1152358);

        /// <summary>
        /// Collects the roof's top faces as reported by HostObjectUtils. References that resolve to
        /// a non-planar face are dropped, so a curved roof can yield an empty list.
        /// </summary>
        public static List<Face> GetRoofFaces(this RoofBase roof, Calibration calibration)
        {
            List<Face> faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetTopFaces(roof))
            {
                PlanarFace face = roof.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (face != null)
                    faces.Add(face);
            }

            return faces;
        }

        /// <summary>
        /// Same as GetRoofFaces but collects bottom faces, keeping only planar ones.
        /// </summary>
        public static List<Face> GetCeilingFaces(this Ceiling ceiling, Calibration calibration)
        {
            List<Face> faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetBottomFaces(ceiling))
            {
                PlanarFace face = ceiling.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (face != null)
                    faces.Add(face);
            }

            return faces;
        }

        /// <summary>
        /// Logs a warning naming the host's runtime type and returns an empty list, so callers can
        /// go on without special-casing unsupported hosts.
        /// </summary>
        private static List<Face> GetUnsupportedFaces(this HostObject host, Calibration calibration)
        {
            Logger.LogWarning($"{StringTable.UnsupportedHostPrefix()}{host.GetType().Name}{StringTable.UnsupportedHostSuffix()}");
            return new List<Face>();
        }

        /// <summary>
        /// Returns the total transform of the link instance found for this document, or null when
        /// none is found or it is not an Instance.
        /// </summary>
        public static Transform GetDocumentTransform(this Document document)
        {
            return (document.FindLinkInstance() as Instance)?.GetTotalTransform();
        }

        /// <summary>
        /// Family instances use their own transform. Other elements get a frame built from their
        /// line geometry, with the longest summed direction as BasisX.
        /// </summary>
        public static Transform GetElementTransform(this Element element)
        {
            if (element == null)
                return null;

            if (element is FamilyInstance familyInstance)
                return familyInstance.GetTotalTransform();

            double tolerance = 0.001;

            Options options = new Options();
            // Only Line objects count. Arcs and other curves add nothing to the direction totals.
            List<Line> lines = element.GetGeometryObjects(options, null, true).OfType<Line>().ToList();

            // Keys are the first line direction seen for each group of parallel lines. Values are
            // the summed lengths of all lines in that group.
            Dictionary<XYZ, double> directionLengths = new Dictionary<XYZ, double>();
            foreach (Line line in lines)
            {
                // Directions within tolerance of parallel, including opposite ones, merge into the
                // existing key, so the dictionary stays small. A linear search is used because XYZ
                // keys are not matched by value.
                XYZ match = directionLengths.Keys.FirstOrDefault(x => x.IsParallel(line.Direction, tolerance));
                if (match != null)
                    directionLengths[match] += line.Length;
                else
                    directionLengths[line.Direction] = line.Length;
            }

            // No lines at all, for example a pure solid without edges, gives the identity frame.
            if (directionLengths.Count == 0)
                return Transform.Identity;

            if (directionLengths.Count == 1)
            {
                XYZ mainDirection = directionLengths.Keys.First();
                XYZ secondDirection;

                // With one direction, a second axis is built perpendicular to it. If the main
                // direction is within tolerance of the X axis, Y is used. Otherwise X is projected
                // onto the plane normal to the main direction. Example: main (0,0,1) gives
                // (0,0,1)×X = (0,1,0), then ×(0,0,1) = (1,0,0) as BasisY and (0,1,0) as BasisZ.
                if (1.0 - Math.Abs(mainDirection.DotProduct(XYZ.BasisX)) <= tolerance)
                    secondDirection = XYZ.BasisY;
                else
                    secondDirection = mainDirection.CrossProduct(XYZ.BasisX).CrossProduct(mainDirection).Normalize();

                Transform singleTransform = Transform.Identity;
                singleTransform.BasisX = mainDirection;
                singleTransform.BasisY = secondDirection;
                singleTransform.BasisZ = mainDirection.CrossProduct(secondDirection);
                return singleTransform;
            }

            // Sorting by total length makes the dominant direction BasisX. Ties keep dictionary
            // order.
            List<XYZ> directions = directionLengths.OrderByDescending(x => x.Value).Select(x => x.Key).ToList();
            XYZ? first = directions[0];
            XYZ? second = null;
            // Starts above any possible |dot| (at most 1), so the first candidate is always
            // recorded and second cannot stay null here.
            double smallestDot = 2.0;

            Transform transform = Transform.Identity;

            foreach (XYZ candidate in directions.Skip(1))
            {
                double dot = Math.Abs(first.DotProduct(candidate));
                // A candidate perpendicular within tolerance ends the search immediately and gives
                // a right-handed frame from the two axes.
                if (dot <= tolerance)
                {
                    second = candidate;
                    transform.BasisX = first;
                    transform.BasisY = second;
                    transform.BasisZ = first.CrossProduct(second);
                    return transform;
                }
                else if (dot < smallestDot)
                {
                    smallestDot = dot;
                    second = candidate;
                }
            }

            // No perpendicular candidate was found, so the least-parallel one is used. BasisZ is
            // normalized from the cross product and BasisY is rebuilt as Z×X, which makes the
            // frame orthogonal even though second was not.
            transform.BasisX = first;
            transform.BasisZ = first.CrossProduct(second).Normalize();
            transform.BasisY = transform.BasisZ.CrossProduct(first);
            return transform;
        }

        /// <summary>
        /// Category sets are checked in order: columns, then beams, then link-source categories.
        /// The first match wins, and an instance in none of them returns null.
        /// </summary>
        public static Curve2 GetInstanceLocation(this FamilyInstance instance, Calibration calibration = null)
        {
            calibration = calibration.OrDefault();
            Curve2 location = null;

            if (typeof(ColumnCategories).GetCategoryValues().Contains((BuiltInCategory)instance.Category.Id.ToLongId()))
                location = instance.GetSlantedColumnLine(calibration);
            else if (typeof(BeamSpec).GetCategoryValues().Contains((BuiltInCategory)instance.Category.Id.ToLongId()))
                location = instance.GetBoundingBoxLine(calibration);
            else if (typeof(ILinkSource).GetCategoryValues().Contains((BuiltInCategory)instance.Category.Id.ToLongId()))
                location = instance.GetCurveBasedLocation(calibration);

            return location;
        }

        public static Curve2 GetCurveBasedLocation(this FamilyInstance instance, Calibration calibration = null)
        {
            calibration = calibration.OrDefault();

            // Only instances with a LocationCurve provide a starting curve. Point-based ones reach
            // the probe fallback below.
            Curve2 curve = (instance.Location as LocationCurve)?.Curve?.ToCurve2();

            // Falls back when there is no curve, or when a non-Contour curve is no longer than the
            // tolerance. Contours are exempt from the length test.
            if (curve == null || !(curve is Contour) && curve.GetLength() <= calibration.Tolerance)
            {
                Options options = new Options();
                Solid solid = instance.GetTransformedSolid(options);
                XYZ center = instance.GetGeometryCenter(options);
                // The probe runs from center minus to center plus 1000 along HandOrientation, 2000
                // units long in total. It is assumed to pass fully through the solid. Exactly one
                // intersection segment is accepted; zero or several log and return null.
                double halfLength = 1000.0;
                XYZ offset = instance.HandOrientation * halfLength;

                Line probe = Line.CreateBound(center - offset, center + offset);
                SolidCurveIntersection intersection = solid.IntersectWithCurve(probe, new SolidCurveIntersectionOptions());
                if (intersection?.SegmentCount == 1)
                    return intersection.GetCurveSegment(0).ToCurve2();
                FamilyElementHelpers.LogInstanceSecond(instance);
                return null;
            }

            // Non-line curves are logged and returned unchanged, without the projection and
            // extensions below.
            LineSegment segment = curve as LineSegment;
            if (segment == null)
            {
                FamilyElementHelpers.LogInstanceHostA(instance);
                return curve;
            }

            Transform transform = instance.GetTotalTransform();
            double precision = 1E-06;

            Vector3 direction = segment.GetDirection(precision);
            Line2 startLine = new Line2 { Origin = segment.Start, Direction = direction };
            Line2 endLine = new Line2 { Origin = segment.End, Direction = direction };
            // The end points are moved onto the instance's own X axis. Lines through the start and
            // end along the segment direction are intersected with that axis, which keeps the
            // length but removes any lateral offset from the transform origin.
            LineSegment axis = ArcFactory.CreateAxis(transform.Origin.ToPoint2(), transform.BasisX.ToVector3());

            segment = new LineSegment
            {
                Start = axis.Intersect(startLine, true, precision),
                End = axis.Intersect(endLine, true, precision)
            };

            // A NaN from the parameter reader means absent, and that end is left unchanged.
            // Example: direction (1,0,0), start x = 2 and startExtension 0.5 give start x = 1.5.
            double startExtension = instance.GetDoubleBuiltInParameter(StartExtensionParameter, true);

            if (!double.IsNaN(startExtension))
                segment.Start -= direction * startExtension;
            double endExtension = instance.GetDoubleBuiltInParameter(EndExtensionParameter, true);
            if (!double.IsNaN(endExtension))
                segment.End += direction * endExtension;
            return segment;
        }

        public static LineSegment GetSlantedColumnLine(this FamilyInstance instance, Calibration calibration = null)
        {
            calibration = calibration.OrDefault();
            LineSegment segment = null;

            // Slanted columns take their line from the location curve. The cast yields null if
            // that curve is not a line, which leads to the probe fallback.
            if (instance.IsSlantedColumn)
            {
                LocationCurve locationCurve = instance.Location as LocationCurve;
                segment = locationCurve.Curve.ToCurve2() as LineSegment;
            }
            else
            {
                // Vertical columns get a line at the insertion point from base level elevation
                // plus base offset up to top level elevation plus top offset. Example: levels 0
                // and 10 with offsets 1 and -0.5 give Z from 1 to 9.5.
                Parameter baseLevelParameter = instance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                if (baseLevelParameter != null)
                {
                    Parameter topLevelParameter = instance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    Parameter baseOffsetParameter = instance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter topOffsetParameter = instance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);

                    double baseElevation = (instance.Document.GetElement(baseLevelParameter.AsElementId()) as Level).ProjectElevation;
                    double topElevation = (instance.Document.GetElement(topLevelParameter.AsElementId()) as Level).ProjectElevation;
                    double baseOffset = baseOffsetParameter.AsDouble();
                    double topOffset = topOffsetParameter.AsDouble();
                    XYZ point = (instance.Location as LocationPoint).Point;
                    XYZ bottom = new XYZ(point.X, point.Y, baseElevation + baseOffset);
                    XYZ top = new XYZ(point.X, point.Y, topElevation + topOffset);

                    segment = new LineSegment
                    {
                        Start = bottom.ToPoint2(),
                        End = top.ToPoint2()
                    };
                }
            }

            if (segment != null)
            {
                // End offsets are applied only if either exceeds the tolerance. The start moves
                // backwards and the end forwards along the segment direction, so positive values
                // lengthen the line.
                var offsets = instance.GetEndOffsets(calibration);
                double startOffset = offsets.First;
                double endOffset = offsets.Second;

                if (Math.Abs(startOffset) > calibration.Tolerance || Math.Abs(endOffset) > calibration.Tolerance)
                {
                    Vector3 direction = segment.GetDirection(0.000001);
                    segment = new LineSegment { Start = segment.Start - direction * startOffset, End = segment.End + direction * endOffset };
                }
            }
            else
            {
                // No line could be built, so a probe through the geometry centre is used along
                // Hand×Facing, the axis normal to both orientations. End offsets are not applied
                // to this result.
                Options options = new Options();
                Solid solid = instance.GetTransformedSolid(options);

                XYZ center = instance.GetGeometryCenter(options);
                double halfLength = 1000.0;
                XYZ offset = instance.HandOrientation.CrossProduct(instance.FacingOrientation) * halfLength;
                Line probe = Line.CreateBound(center - offset, center + offset);
                SolidCurveIntersection intersection = solid.IntersectWithCurve(probe, new SolidCurveIntersectionOptions());
                if (intersection?.SegmentCount == 1)
                    segment = intersection.GetCurveSegment(0).ToCurve2() as LineSegment;
            }

            if (segment == null)
                FamilyElementHelpers.LogInstanceSecond(instance);

            return segment;
        }

        /// <summary>
        /// Builds a vertical line through the bounding box centre from its bottom to its top,
        /// independent of the beam's actual orientation.
        /// </summary>
        public static LineSegment GetBoundingBoxLine(this FamilyInstance instance, Calibration calibration = null)
        {
            calibration = calibration.OrDefault();

            BoundingBoxXYZ box = instance.get_BoundingBox(null);
            XYZ center = (box.Min + box.Max) / 2.0;

            Point2 top = new XYZ(center.X, center.Y, box.Max.Z).ToPoint2();
            Point2 bottom = new XYZ(center.X, center.Y, box.Min.Z).ToPoint2();

            // The named offset, unit-converted by GetDoubleParameter, lowers the top end only.
            // When it is missing, the full box height is kept and an info message with the element
            // id is logged.
            double offset = instance.GetDoubleParameter(StringTable.BeamOffsetParameterName());
            if (!double.IsNaN(offset))
                top.Z -= offset;
            else
                Logger.LogInfo($"{StringTable.MissingBeamOffsetMessage()}{instance.Id.ToLongId()}");
            return new LineSegment { Start = bottom, End = top };
        }

        /// <summary>
        /// Tries sources in priority order: the spatial calculation point (only when requested and
        /// available), the location point, the location curve midpoint, the instance transform
        /// origin, and finally the bounding box centre.
        /// </summary>
        public static XYZ GetCalculationPoint(this Element element, bool useCalculationPoint = false)
        {
            if (element == null)
                return null;

            XYZ point = null;

            if (element is FamilyInstance familyInstance && useCalculationPoint && familyInstance.HasSpatialElementCalculationPoint)
                point = familyInstance.GetSpatialElementCalculationPoint();

            if (point == null && element.Location is LocationPoint locationPoint)
                point = locationPoint?.Point;
            else if (point == null && element.Location is LocationCurve locationCurve)
            {
                Curve curve = locationCurve?.Curve;
                // Parameter 0.5 with normalized=true is the middle of the curve's parameter range,
                // which is the geometric midpoint for lines.
                point = curve?.Evaluate(0.5, true);
            }
            else if (point == null && element is Instance instance)
            {
                point = instance.GetTotalTransform().Origin;
            }

            if (point == null)
            {
                // The combined bounding box is preferred, with the element's own box as fallback.
                // If neither exists, null is returned.
                BoundingBoxXYZ box = element.GetCombinedBoundingBox(null) ?? element.get_BoundingBox(null);
                if (box != null)
                    point = (box.Max + box.Min) / 2.0;
            }
            return point;
        }

        /// <summary>
        /// Name order gives the priority: every parameter is scanned for the first name before the
        /// second is tried. A parameter matches only if it has a value, its name matches exactly,
        /// and its spec type is in specTypes when that list is given.
        /// </summary>
        public static Parameter FindParameter(this Element element, IEnumerable<string> names, IEnumerable<ForgeTypeId> specTypes = null)
        {
            if (names == null || !names.Any())
                return null;

            foreach (string name in names)
            {
                foreach (Parameter parameter in element.Parameters)
                {
                    ForgeTypeId specType = parameter.Definition.GetSpecType();

                    if (parameter?.HasValue == true && parameter.Definition.Name == name)
                    {
                        if (specTypes == null || specTypes.Any(x => x.Equals(specType)))
                            return parameter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks on the instance first, then, if includeType is set, on its type element. An
        /// instance parameter wins even if it has no value.
        /// </summary>
        public static Parameter FindParameter(this Element element, string name, bool includeType)
        {
            if (element == null || string.IsNullOrEmpty(name)) return null;

            Parameter parameter = element.LookupParameter(name);
            if (parameter != null) return parameter;

            if (!includeType) return null;

            Element elementType = element.Document.GetElement(element.GetTypeId());
            return elementType?.LookupParameter(name);
        }

        /// <summary>
        /// Returns NaN when the parameter is missing or has no value. With convert, the internal
        /// value is turned into display units according to the parameter's data type.
        /// </summary>
        public static double GetDoubleParameter(this Element element, string name, bool convert = true)
        {
            double value = double.NaN;
            Parameter parameter = element.LookupParameter(name);
            if (parameter?.HasValue == true)
            {
                value = parameter.AsDouble();
                if (convert)
                    value = value.FromInternalUnits(parameter.Definition.GetDataType());
            }
            return value;
        }

        /// <summary>
        /// Returns the first non-NaN value in name order. An empty list, or names that all miss,
        /// give NaN.
        /// </summary>
        public static double GetDoubleParameterFromNames(this Element element, IEnumerable<string> names, bool convert = true)
        {
            double value = double.NaN;
            foreach (string name in names)
            {
                value = element.GetDoubleParameter(name, convert);
                if (!double.IsNaN(value))
                    return value;
            }
            return value;
        }

        /// <summary>
        /// Like GetDoubleParameter, but the parameter is chosen by FindParameter's name-priority
        /// and spec-type filter.
        /// </summary>
        public static double GetDoubleParameterByType(this Element element, IEnumerable<string> names, IEnumerable<ForgeTypeId> specTypes, bool convert = true)
        {
            double value = double.NaN;
            Parameter parameter = element.FindParameter(names, specTypes);
            if (parameter?.HasValue == true)
            {
                value = parameter.AsDouble();
                if (convert)
                    value = value.FromInternalUnits(parameter.Definition.GetDataType());
            }
            return value;
        }

        public static int GetIntParameter(this Element element, string name)
        {
            // -1 marks a missing or empty parameter, so it cannot be told apart from a stored
            // value of -1.
            int value = -1;
            Parameter parameter = element.LookupParameter(name);
            if (parameter?.HasValue == true)
                value = parameter.AsInteger();
            return value;
        }

        public static int GetIntParameter(this Element element, BuiltInParameter builtInParameter)
        {
            int value = -1;
            Parameter parameter = element.get_Parameter(builtInParameter);
            if (parameter?.HasValue == true)
                value = parameter.AsInteger();
            return value;
        }

        public static ElementId GetElementIdParameter(this Element element, string name)
        {
            // InvalidElementId marks a missing or empty parameter.
            ElementId value = ElementId.InvalidElementId;
            Parameter parameter = element.LookupParameter(name);
            if (parameter?.HasValue == true)
                value = parameter.AsElementId();
            return value;
        }

        public static ElementId GetElementIdParameter(this Element element, BuiltInParameter builtInParameter)
        {
            ElementId value = ElementId.InvalidElementId;
            Parameter parameter = element.get_Parameter(builtInParameter);
            if (parameter?.HasValue == true)
                value = parameter.AsElementId();
            return value;
        }

        /// <summary>
        /// First searches the instance for the name and the aliases returned by GetAliases with
        /// false, in that order. Then it searches the type element for the aliases returned with
        /// true. The plain name is tried on the type only if it appears in that second alias set.
        /// With requireValue false, an empty parameter is also accepted.
        /// </summary>
        public static Parameter FindParameterBySpec(this Element element, ModelConfig modelConfig, Type type, string name, bool requireValue = true)
        {
            if (element == null || modelConfig == null || type == null)
                return null;

            List<string> names = new List<string> { name };
            HashSet<string>? aliases = modelConfig.GetAliases(type, name, false);
            if (aliases != null)
                names.AddRange(aliases);

            foreach (string candidate in names)
            {
                Parameter parameter = element.LookupParameter(candidate);
                if (parameter == null)
                    continue;
                if (parameter.HasValue || !requireValue)
                    return parameter;
            }

            aliases = modelConfig.GetAliases(type, name, true);
            if (aliases == null || aliases.Count == 0)
                return null;

            Element elementType = element.Document.GetElement(element.GetTypeId());
            if (elementType == null)
                return null;

            foreach (string alias in aliases)
            {
                Parameter typeParameter = elementType.LookupParameter(alias);
                if (typeParameter == null)
                    continue;
                if (typeParameter.HasValue || !requireValue)
                    return typeParameter;
            }
            return null;
        }

        public static Material FindMaterialByName(this Document document, string name)
        {
            // Returns the first material whose name matches exactly, case-sensitive, or null when
            // none matches.
            return new FilteredElementCollector(document).OfClass(typeof(Material)).FirstOrDefault(x => x.Name == name) as Material;
        }

        public static string GetSanitizedParameterValue(this Element element, Calibration calibration)
        {
            if (element == null)
                return null;

            // The parameter name comes from the configured region setting. A null value is passed
            // through unchanged, and otherwise one string-table text is replaced by another.
            string value = element.GetStringParameter(calibration.ModelSettings.Region);
            if (value != null)
                value = value.Replace(StringTable.Text0(), StringTable.Text9());
            return value;
        }

        public static List<IDisplayable> GetMaterialResults(this Material material, string name = null, Calibration calibration = null, Dictionary<string, List<IProperties>> properties = null)
        {
            calibration = calibration.OrDefault();
            List<IDisplayable> results = new List<IDisplayable>();

            // Always builds both a summary and an asset entry. Only those flagged Valid are
            // returned, so the list holds zero to two items.
            results.Add(material.BuildMaterialSummary(calibration, properties));
            results.Add(material.BuildMaterialAsset(name, calibration, properties));

            return results.Where(x => x.Valid).ToList();
        }
    }
}
