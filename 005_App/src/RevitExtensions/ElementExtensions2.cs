/*
 * Extension methods that turn Revit elements and documents into the program's own geometry and
 * type choices. Workset helpers read the document's workset table or collector. Curve and solid
 * helpers rebuild geometry: a line segment from a link is adjusted by the family instance's end
 * offsets and extension parameters, and analytical panel loops become composite paths. A converter
 * map is built once by reflection and kept in the shared converterMethods cache, so later calls
 * reuse it. ConvertToType dispatches on the element's runtime type to one of the GetTargetType
 * overloads, and each overload maps an ElementKind to a target type or null.
 */
namespace RevitExtensions {
    using Annotations;
    using App.Codes;
    using App.Entries;
    using App.Exports;
    using App.Links;
    using App.Paths;
    using App.Phases;
    using App.Rules;
    using App.Strings;
    using AssemblyHooks;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Analysis;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Plumbing;
    using Autodesk.Revit.DB.Structure;
    using Configuration4;
    using Core;
    using CurveGeometry;
    using Datums;
    using Defaults;
    using Documents2;
    using Geometry;
    using Groups;
    using Options3;
    using Records;
    using Settings;
    using Sheets;
    using Spaces;
    using Styles2;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    public static partial class ElementExtensions2 {
        private static readonly ForgeTypeId[] ForgeTypeIds;
        private static readonly string[] stringNames;
        private static BuiltInCategory[] builtInCategories;
        private static double defaultElevation;
        private static double maximumTolerance;
        /// <summary>
        /// Returns null for a null document; otherwise it reads the active workset from the
        /// document's workset table.
        /// </summary>
        public static WorksetId GetActiveWorksetId(this Document document) {
            if (document == null)
                return null;
            WorksetTable worksetTable = document.GetWorksetTable();
            return worksetTable.GetActiveWorksetId();
        }
        /// <summary>
        /// Builds the curve for a family instance from the link's source. Short or missing sources
        /// give null, and curves that are not line segments come back unchanged. For a line
        /// segment, matching end offsets are applied, then the start and end extension parameters.
        /// </summary>
        public static Curve2 GetFamilyInstanceCurve(this ILinkSource link, FamilyInstance instance, Calibration calibration = null) {
            // A null calibration is replaced by the default, so calibration.Tolerance can be read
            // below without a null check.
            calibration = OptionsDefaults.Resolve(calibration);
            var source = link?.Source;
            // A Contour skips the length test and goes on even when it is very short. Any other
            // source with length at or below tolerance is rejected, like a missing source.
            if (source == null || (!(source is Contour) && source.GetLength() <= calibration.Tolerance)) {
                FamilyElementHelpers.LogPTGuid(link);
                return null;
            }

            var segment = source as LineSegment;
            // Sources that are not line segments (arcs, contours and so on) are returned as-is,
            // with no offset or extension applied.
            if (segment == null) {
                FamilyElementHelpers.LogInstanceHostA(instance);
                return source;
            }

            var offsets = GetEndOffsets(instance);
            // Both end offsets are negated before use. For example, First = (0, 0.2, 0) becomes
            // (0, -0.2, 0), with magnitude 0.2.
            Vector3 firstOffset = -offsets.First;
            Vector3 secondOffset = -offsets.Second;

            double firstMagnitude = firstOffset.GetMagnitude();
            double secondMagnitude = secondOffset.GetMagnitude();

            // Offsets are applied only when at least one end moves by more than tolerance. Two
            // offsets that are both within tolerance leave the segment as it is.
            if (firstMagnitude > calibration.Tolerance || secondMagnitude > calibration.Tolerance) {
                // Both ends must move by the same vector within tolerance, so the segment shifts
                // as a whole. If the offsets differ, the method warns with the instance id and
                // gives up with null.
                if ((firstOffset - secondOffset).GetMagnitude() > calibration.Tolerance) {
                    Logger.Warn(string.Format(StringTable.EndOffsetMismatch(), instance.Id));
                    return null;
                }

                // Only the Y and Z parts of each offset are used, each scaled onto the instance's
                // BasisY and BasisZ; the X part is dropped. With BasisY = (0, 1, 0) and an offset
                // Y of -0.2, the point moves by (0, -0.2, 0).
                var transform = instance.GetTotalTransform();
                var firstY = new Vector3 { X = transform.BasisY.X * firstOffset.Y, Y = transform.BasisY.Y * firstOffset.Y, Z = transform.BasisY.Z * firstOffset.Y };
                var firstZ = new Vector3 { X = transform.BasisZ.X * firstOffset.Z, Y = transform.BasisZ.Y * firstOffset.Z, Z = transform.BasisZ.Z * firstOffset.Z };
                var secondY = new Vector3 { X = transform.BasisY.X * secondOffset.Y, Y = transform.BasisY.Y * secondOffset.Y, Z = transform.BasisY.Z * secondOffset.Y };
                var secondZ = new Vector3 { X = transform.BasisZ.X * secondOffset.Z, Y = transform.BasisZ.Y * secondOffset.Z, Z = transform.BasisZ.Z * secondOffset.Z };

                // A new segment replaces the old one. Note the pairing: End is moved by the first
                // offset and Start by the second.
                segment = new LineSegment {
                    End = segment.End.Translate(firstY + firstZ),
                    Start = segment.Start.Translate(secondY + secondZ),
                };
            }

            // The direction is taken after any offset, so the extensions follow the adjusted
            // segment.
            Vector3 direction = segment.GetDirection(1.0E-6);
            // A NaN result means the extension value was not obtained, and that end is then left
            // alone.
            double endExtension = GetDoubleBuiltInParameter(instance, BuiltInParameter.ELEM_END_EXTENSION, true);

            // End moves forward along the direction and Start moves backward, so both extensions
            // lengthen the segment. With direction (1, 0, 0), an end extension of 0.5 and a start
            // extension of 0.25, End.X grows by 0.5, Start.X shrinks by 0.25, and the length grows
            // by 0.75.
            if (!double.IsNaN(endExtension))
                segment.End += direction * endExtension;

            double startExtension = GetDoubleBuiltInParameter(instance, BuiltInParameter.ELEM_START_EXTENSION, true);
            if (!double.IsNaN(startExtension))
                segment.Start -= direction * startExtension;

            return segment;
        }
        /// <summary>
        /// Returns a box-shaped solid, not the element's real geometry. The solids are moved into
        /// the element's local frame, their bounding boxes are merged, and the merged box is turned
        /// back into a solid and moved back to model space. The result is a box aligned with the
        /// element's own axes.
        /// </summary>
        public static Solid GetTransformedSolid(this Element element, Options options) {
            
            var context = new { Transform = element.GetElementTransform() };
            var solids = element.GetSolids(options)
                .Select(solid => solid.ToLocalCoordinates(context.Transform))
                .ToList();
            
            var box = MergeBoundingBoxes(solids.Select(solid => solid.ComputeBoundingBox()));

            return SolidUtils.CreateTransformed(box.ToSolid(null), context.Transform);
        }
        /// <summary>
        /// Lazily builds the map that picks a converter by (element type, result type). The first
        /// call scans the executing assembly, and every later call returns the same dictionary,
        /// even if the scan found nothing.
        /// </summary>
        public static Dictionary<Tuple<Type, Type>, MethodInfo> GetConverterMethodMap() {
            if (converterMethods == null) {
                converterMethods = new Dictionary<Tuple<Type, Type>, MethodInfo>();

                // DeclaredOnly limits the search to public static methods declared on the
                // converter type itself, leaving out inherited ones.
                BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly;

                var types = Assembly.GetExecutingAssembly().GetTypes();
                foreach (var type in types) {
                    // Static classes appear to reflection as abstract, so this keeps non-interface
                    // abstract types whose name equals the converter type name from the string
                    // table.
                    if (type.IsInterface || !type.IsAbstract || type.Name != StringTable.ConverterTypeName())
                        continue;

                    var methods = type.GetMethods(flags);
                    // Only methods flagged as special-name are considered.
                    foreach (var method in methods.Where(candidate => candidate.IsSpecialName)) {
                        var returnType = method.ReturnType;
                        // The result must be a single IProperties or a sequence of them; any other
                        // return type is skipped.
                        if (!typeof(IProperties).IsAssignableFrom(returnType) && !typeof(IEnumerable<IProperties>).IsAssignableFrom(returnType))
                            continue;

                        var parameters = method.GetParameters();
                        if (parameters?.Length != 3)
                            continue;

                        var elementType = parameters[0].ParameterType;
                        // A converter from plain Element to a single IProperties is left out of
                        // the map. Only converters for more specific element types, or ones that
                        // return sequences, are registered.
                        if (returnType == typeof(IProperties) && elementType == typeof(Element))
                            continue;

                        // The accepted signature is (Element-derived type, Calibration,
                        // Dictionary<string, List<IProperties>>), and the types must match exactly
                        // in that order.
                        if (!typeof(Element).IsAssignableFrom(elementType) ||
                            parameters[1].ParameterType != typeof(Calibration) ||
                            parameters[2].ParameterType != typeof(Dictionary<string, List<IProperties>>))
                            continue;

                        // Dictionary.Add throws if two converters share the same element and
                        // return types, so each pair must be unique across the scanned types.
                        converterMethods.Add(new Tuple<Type, Type>(elementType, returnType), method);
                    }
                }
            }

            return converterMethods;
        }
        /// <summary>
        /// Returns null for a null document; otherwise it returns the ids of the worksets yielded
        /// by an unfiltered workset collector.
        /// </summary>
        public static IEnumerable<WorksetId> GetWorksetIds(this Document document) => document == null ? null : new FilteredWorksetCollector(document).ToWorksetIds();
        /// <summary>
        /// Converts the analytical panels tied to a physical host into one composite path per loop.
        /// Each panel gives its outer contour first, followed by its openings. No associated panels
        /// gives null rather than an empty list.
        /// </summary>
        public static List<Curve2> GetAnalyticalSurfaces(this HostObject host, Calibration calibration = null) {
            calibration = OptionsDefaults.Resolve(calibration);
            var surfaces = new List<Curve2>();
            var context = new { Document = host.Document };
            // The association manager links the physical host to its analytical elements; only
            // those that are AnalyticalPanel are kept.
            var associationManager = AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager(context.Document);
            var panels = associationManager.GetAssociatedElementIds(host.Id).Select(context.Document.GetElement).OfType<AnalyticalPanel>().ToList();

            if (panels.Count == 0)
                return null;

            foreach (var panel in panels) {
                var loops = new List<CurveLoop>() {
                    panel.GetOuterContour()
                };

                // Openings that do not resolve to an element or have no loop are skipped, so the
                // loop below iterates only over real loops.
                loops.AddRange(panel.GetAnalyticalOpeningsIds().Select(id => context.Document.GetElement(id)?.GetCurveLoops()?.FirstOrDefault()).Where(loop => loop != null));
                foreach (CurveLoop loop in loops) {
                    var path = new CompositePath();
                    foreach (Curve curve in loop) {
                        Curve2 converted = curve.ToCurve2();
                        // A curve that converts to a Contour is replaced by a Barrier built from
                        // Revit's tessellated points, so the path holds polyline points instead of
                        // that curve.
                        if (converted is Contour) {
                            Logger.Info(StringTable.CurveTessellated());
                            converted = new Barrier {
                                Points = curve.Tessellate().Select(point => new Point2 {
                                    Location = {
                                        X = point.X,
                                        Y = point.Y,
                                        Z = point.Z,
                                    }
                                }).ToList()
                            };
                        }

                        path.Segments.Add(converted);
                    }

                    // Each loop becomes its own path, so a panel with two openings adds three
                    // surfaces.
                    surfaces.Add(path);
                }
            }

            // A single degenerate path drops the whole result: the host is logged and null is
            // returned, even if other paths are valid.
            if (surfaces.Any(surface => surface.IsDegenerate())) {
                host.LogHostObjectVariantB();
                return null;
            }

            return surfaces;
        }
        /// <summary>
        /// Flattens nested registries depth-first and keeps their order. Each nested registry is
        /// replaced in place by its contents and is not included itself. For example, [a, R(b,
        /// R2(c)), d] gives [a, b, c, d].
        /// </summary>
        public static List<IProperties> FlattenGroups(this InterceptorRegistry registry) {
            var result = new List<IProperties>();
            foreach (IProperties item in registry.Interceptors) {
                if (item is InterceptorRegistry) {
                    Logger.Info(StringTable.NestedRegistry());
                    result.AddRange(FlattenGroups((InterceptorRegistry)item));
                } else result.Add(item);
            }

            return result;
        }
        /// <summary>
        /// The dynamic cast makes overload resolution happen at run time on the element's actual
        /// type. A Wall goes to the Wall overload, and a wall type goes to the HostObjAttributes
        /// overload rather than the ElementType one, because it is more derived. An element type
        /// with no matching overload makes the runtime binder throw.
        /// </summary>
        public static System.Type ConvertToType(this Element element, ElementKind kind, Calibration calibration = null) => GetTargetType((dynamic) element, kind, calibration);
        /// <summary>
        /// Project information maps to a type only for SpecificJoin; every other kind gives null.
        /// </summary>
        public static System.Type GetTargetType(this ProjectInfo element, ElementKind kind, Calibration calibration = null) { if (kind == ElementKind.SpecificJoin) return typeof(ProjectInfoType); return null; }
        /// <summary>
        /// Tests are checked in order and the first match wins. Moving a line can change the result
        /// for elements that fit several categories, such as a column that is also in a beam
        /// category.
        /// </summary>
        public static System.Type GetTargetType(this FamilyInstance element, ElementKind kind, Calibration calibration = null) {
            var familyName = element?.Symbol?.FamilyName;
            // The category id is cast straight to BuiltInCategory. The lists from GetCategories
            // are compared by that value.
            var category = (BuiltInCategory) element.Category.Id.ToLongId();

            switch (kind) {
                case ElementKind.SpecificForStructural:
                    // Structural use needs both a structural type other than NonStructural and a
                    // category listed for Record.
                    if (element.StructuralType != StructuralType.NonStructural && GetCategories(typeof(Record)).Contains(category)) return typeof(Record);
                    break;
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    // Foundations are classed by shape, using the model bounding box (null view).
                    // Width is the larger horizontal extent. A 2 x 2 x 0.5 footing has height 0.5,
                    // which is below width 2, so it gives null. A 0.5 x 0.5 x 10 pile passes this
                    // test and, with no subcomponents, maps to BeamSpec.
                    if (category == BuiltInCategory.OST_StructuralFoundation) {
                        var box = element.get_BoundingBox(null);
                        var width = Math.Max(box.Max.X - box.Min.X, box.Max.Y - box.Min.Y);
                        var height = box.Max.Z - box.Min.Z;
                        if (height < width)
                            return null;
                        // A foundation that has nested subcomponents is not mapped.
                        if (element.GetSubComponentIds().Count != 0)
                            return null;

                        return typeof(BeamSpec);
                    }

                    if (GetCategories(typeof(Session)).Contains(category)) return typeof(Session);
                    if (GetCategories(typeof(SectionItem)).Contains(category)) return typeof(SectionItem);
                    // The structural type and usage checks let a column or brace match even when
                    // its category is not listed.
                    if (GetCategories(typeof(ColumnCategories)).Contains(category) || element.StructuralType == StructuralType.Column) return typeof(ColumnCategories);
                    if (GetCategories(typeof(BeamFamilySpec)).Contains(category) || element.StructuralUsage == StructuralInstanceUsage.HorizontalBracing || element.StructuralUsage == StructuralInstanceUsage.KickerBracing || element.StructuralUsage == StructuralInstanceUsage.Other || element.StructuralType == StructuralType.Brace) return typeof(BeamFamilySpec);
                    if (GetCategories(typeof(ColumnSpec)).Contains(category)) return typeof(ColumnSpec);
                    if (GetCategories(typeof(ItemGroup)).Contains(category)) return typeof(ItemGroup);
                    // A model group also needs its family name listed in the calibration's model
                    // settings. A null calibration is resolved to the default before it is read.
                    if (GetCategories(typeof(ModelGroup)).Contains(category) && MappingResolver.GetFamilyNames(OptionsDefaults.Resolve(calibration).ModelSettings, typeof(ModelGroup)).Contains(familyName)) return typeof(ModelGroup);
                    if (GetCategories(typeof(AnnotationType)).Contains(category)) return typeof(AnnotationType);
                    break;


                case ElementKind.SpecificJoin:
                    if (GetCategories(typeof(ItemGroup)).Contains(category)) return typeof(ItemGroup);
                    // For joins, every family instance maps to a type: ItemGroup categories get
                    // ItemGroup and all others get DefaultType.
                    return typeof(DefaultType);

                case ElementKind.SpecificCurtain:
                    // For curtain use, grid categories are checked before mullion categories, and
                    // anything else falls through to null.
                    if (GetCategories(typeof(CurtainGridType)).Contains(category)) return typeof(CurtainGridType);
                    if (GetCategories(typeof(MullionType2)).Contains(category)) return typeof(MullionType2);
                    break;

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this FamilySymbol element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                // The kind is ignored. Phase-source categories are checked before
                // annotation-symbol categories, and a category in neither list gives null.
                default: if (GetCategories(typeof(IPhaseSource)).Contains((BuiltInCategory) element.Category.Id.ToLongId())) return typeof(IPhaseSource); else if (GetCategories(typeof(Annotations.AnnotationSymbol)).Contains((BuiltInCategory) element.Category.Id.ToLongId())) return typeof(Annotations.AnnotationSymbol); else return null;
            }
        }
        public static System.Type GetTargetType(this Wall element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                    return typeof(DefaultType);

                case ElementKind.SpecificForStructural:
                    // Only walls whose structural-significant parameter reads exactly 1 map for
                    // structural use; other values give null.
                    if (element.GetIntParameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT) == 1) return typeof(App.Paths.RoofType);
                    break;
                case ElementKind.SpecificCurtain:
                    // For curtain use every wall maps to a type: walls with a curtain grid get
                    // CurtainSystemType and all others get CurtainWallType.
                    if (element.CurtainGrid != null) return typeof(App.Rules.CurtainSystemType);
                    return typeof(CurtainWallType);
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    return typeof(CurtainPanelSet);

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this Ceiling element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                    return typeof(DefaultType);

                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificForStructural:
                    return typeof(Spaces.CeilingType);

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this Floor element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                    return typeof(DefaultType);

                case ElementKind.SpecificForStructural:
                    // Like walls, a floor counts as structural only when its structural parameter
                    // reads exactly 1. Curtain use maps floors to the same host type as data and
                    // active use.
                    if (element.GetIntParameter(BuiltInParameter.FLOOR_PARAM_IS_STRUCTURAL) == 1) return typeof(App.Paths.RoofType);
                    break;
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificCurtain:
                    return typeof(FloorHostType);

                default: break;
            }

            return null;
        }
        /// <summary>
        /// Roofs map for structural use with no parameter check. The default branch returns null
        /// directly.
        /// </summary>
        public static System.Type GetTargetType(this RoofBase element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                    return typeof(DefaultType);

                case ElementKind.SpecificForStructural:
                    return typeof(App.Paths.RoofType);

                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificCurtain:
                    return typeof(RoofHostType);

                default: return null;
            }
        }
        /// <summary>
        /// Curtain systems have no mapping for SpecificJoin or SpecificCurtain; those kinds give
        /// null.
        /// </summary>
        public static System.Type GetTargetType(this CurtainSystem element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificForStructural:
                    return typeof(App.Rules.CurtainSystemType);

                default: break;
            }

            return null;
        }
        /// <summary>
        /// Wall, floor and roof types reach this overload through dynamic dispatch rather than the
        /// ElementType one. Structural use gets IViewSource and the other four listed kinds get
        /// EntryList.
        /// </summary>
        public static System.Type GetTargetType(this HostObjAttributes element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificForStructural:
                    return typeof(IViewSource);

                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificCurtain:
                    return typeof(EntryList);

                default: break;
            }

            return null;
        }
        /// <summary>
        /// Cable trays, ducts, pipes and wires below all follow one pattern: a type for join,
        /// data-all and active kinds, and null for structural and curtain kinds.
        /// </summary>
        public static System.Type GetTargetType(this CableTray element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    return typeof(Sheets.CableTrayType);

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this Duct element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    return typeof(Sheets.DuctType);

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this Pipe element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    return typeof(Placement2);

                default: break;
            }

            return null;
        }
        public static System.Type GetTargetType(this Wire element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                    return typeof(EntryCollection);
                default: break;
            }

            return null;
        }
        /// <summary>
        /// PipeSegment, Level, Grid, MultiSegmentGrid, ElementType and GraphicsStyle overloads
        /// ignore the kind. The SpecificJoin label falls into default and always returns one fixed
        /// type.
        /// </summary>
        public static System.Type GetTargetType(this PipeSegment element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(Weight);
            }
        }
        public static System.Type GetTargetType(this Level element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(Datums.LevelType);
            }
        }
        public static System.Type GetTargetType(this Grid element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(Datums.GridType);
            }
        }
        public static System.Type GetTargetType(this MultiSegmentGrid element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(Datums.GridType);
            }
        }
        public static System.Type GetTargetType(this ElementType element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(NameSetting);
            }
        }
        public static System.Type GetTargetType(this GraphicsStyle element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                default: return typeof(NameSetting);
            }
        }
        /// <summary>
        /// Join maps spaces to SpatialType, and data, active and structural kinds map to
        /// SpatialZoneType. Curtain use gives null.
        /// </summary>
        public static System.Type GetTargetType(this SpatialElement element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                    return typeof(SpatialType);

                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificForStructural:
                    return typeof(SpatialZoneType);
                default: break;
            }

            return null;
        }
        /// <summary>
        /// Energy analysis spaces use SpatialType for all four listed kinds, and any other kind
        /// gives null.
        /// </summary>
        public static System.Type GetTargetType(this EnergyAnalysisSpace element, ElementKind kind, Calibration calibration = null) {
            switch (kind) {
                case ElementKind.SpecificJoin:
                case ElementKind.SpecificDataAll:
                case ElementKind.SpecificForActive:
                case ElementKind.SpecificForStructural:
                    return typeof(SpatialType);
                default: break;
            }

            return null;
        }
    }
}
