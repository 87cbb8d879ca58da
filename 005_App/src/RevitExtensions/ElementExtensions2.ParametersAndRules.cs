/*
 * Provides extension helpers for Revit elements that turn host faces, room boundaries, pipes,
 * parameters and view ranges into the application's own curve, pipe and value types, and that test
 * elements against filter criteria. MatchesFilter picks one of the MatchesRule overloads from the
 * criterion's runtime type, and each overload that checks its inputs goes through IsValidInput
 * first. ToPipeData and the converters it calls share one optional string-keyed cache. Most
 * readers return null for null or unusable input and log through Logger instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Bounds;
using App.Codes;
using App.Dimensions;
using App.Phases;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Configuration4;
using Core;
using CurveGeometry;
using DataModel;
using DataRecords;
using Documents2;
using Filters;
using Geometry;
using Geometry4;
using Labels;
using Mapping;
using Piping;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>
        /// Builds one entry per planar face of the host: the key wraps the face's first edge loop
        /// and the value wraps its other loops. Returns null when GetHostFaces yields null. When
        /// filterHost lists ids, edges lying on faces of those elements are removed and the
        /// remaining loop is closed again with straight segments.
        /// </summary>
        private static Dictionary<Constraint, List<Constraint>> GroupFaceLoops(this HostObject host, IEnumerable<ElementId> filterHost = null,
            Calibration transform = null) 
        {
            var faces = GetHostFaces(host, transform);

            if (faces == null)
                return null;

            var planFaces = faces.Where(x => x is PlanarFace).Cast<PlanarFace>().ToList();

            // Only planar faces are processed below, so a count mismatch means some faces are
            // silently left out; the error records the host id and document path.
            if (faces.Count != planFaces.Count)
                Logger.Error($"{StringTable.NonPlanarFacesPrefix()}{host.Id}{StringTable.NonPlanarFacesSeparator()}{host.Document.PathName}");

            var facesInfo = new Dictionary<Constraint, List<Constraint>>();

            List<Face> intersectingHosts = null;

            // Faces of the listed elements are taken from the host's geometry, matched on each
            // face reference's element id; later edges are tested against them with
            // OverlapsElement.
            if (filterHost != null && filterHost.Any())
                intersectingHosts = GetFaces(host, new Options(), transform).Where(x => filterHost.Contains(x.Reference.ElementId)).ToList();

            foreach (var face in planFaces)
            {
                Curve2 outterLoopFace = null;

                var innerLoopFaces = new List<Curve2>();

                int loopIndex = 0;

                foreach (EdgeArray edgeArray in face.EdgeLoops)
                {
                    // The counter is raised before any skip, so an empty first loop still holds
                    // index 1 and leaves the face with no outer loop.
                    loopIndex += 1;
                    
                    var face3d = new CompositePath();

                    if (intersectingHosts != null)
                    {
                        var newVerts = new List<Curve2>();

                        foreach (Edge edge in edgeArray)
                        {
                            var curve = edge.AsCurveFollowingFace(face);

                            if (!OverlapsElement(curve, intersectingHosts, transform))
                                newVerts.Add(ElementBuilders.ToApiCurve(curve));
                        }

                        // Walks backward so that inserting a bridge at i never shifts the pairs
                        // still to be checked at lower indices. Example: edges A, B, C with B
                        // overlapping leave A, C; if A's end is farther than the tolerance from
                        // C's start, a segment A.end to C.start is inserted between them.
                        for (int i = newVerts.Count - 1; i > 0; i--)
                        {
                            var p1 = GeometryExtensions.GetEndPoint(newVerts[i - 1]);
                            var p2 = GeometryExtensions.GetStartPoint(newVerts[i]);

                            if (GeometryExtensions.DistanceTo(p1, p2) > transform.Tolerance)
                                newVerts.Insert(i, new LineSegment()
                                {
                                    Start = p1,
                                    End = p2
                                });
                        }

                        // Every edge of this loop overlapped a filter element, so the loop is
                        // dropped.
                        if (newVerts.Count == 0)
                            continue;

                        var end = GeometryExtensions.GetEndPoint(newVerts.Last());
                        var start = GeometryExtensions.GetStartPoint(newVerts[0]);

                        // Closes the loop when the last curve does not end at the first curve's
                        // start.
                        if (GeometryExtensions.DistanceTo(end, start) > transform.Tolerance)
                            newVerts.Add(new LineSegment()
                            {
                                Start = end,
                                End = start
                            });

                        face3d.Edges = newVerts;
                    }
                    else
                    {
                        foreach (Edge edge in edgeArray)
                        {
                            face3d.Edges.Add(ElementBuilders.ToApiCurve(edge.AsCurveFollowingFace(face)));
                        }
                    }

                    if (face3d.Edges.Count == 0)
                        continue;

                    // Face.EdgeLoops is taken to list the outer boundary first; every later loop
                    // is treated as a hole.
                    if (loopIndex == 1)//outter most
                        outterLoopFace = face3d;
                    else
                        innerLoopFaces.Add(face3d);
                }

                // Faces whose first loop produced no curves are left out of the result entirely.
                if (outterLoopFace != null)
                {
                    facesInfo.Add(new Constraint(outterLoopFace, new List<Curve2>()),
                        innerLoopFaces.Select(x => new Constraint(x, new List<Curve2>())).ToList());
                }
            }

            return facesInfo;
        }

        /// <summary>
        /// Maps the four host categories handled here to a CodeKindD value; any other category
        /// gives null.
        /// </summary>
        public static CodeKindD? ToPipingCategory(this BuiltInCategory cat) 
        {
            switch (cat) 
            {
                case BuiltInCategory.OST_Ceilings:
                    return CodeKindD.Value3;
                case BuiltInCategory.OST_Floors:
                    return CodeKindD.Value5;
                case BuiltInCategory.OST_Roofs:
                    return CodeKindD.Value9;
                case BuiltInCategory.OST_Walls:
                    return CodeKindD.Value17;
                default:
                    return null;
            }
        }

        public static CodeKindD? ToPipingCategory(this Category cat)
        {
            if (cat == null)
                return null;

            // Category ids of built-in categories are the enum values themselves, so the long id
            // is cast straight to BuiltInCategory; a non-built-in category falls to the default
            // branch and returns null.
            return ToPipingCategory((BuiltInCategory)ToLongId(cat.Id));
        }

        public static ILabeled FindByParameterName(this IEnumerable<ILabeled> families, Parameter param) 
        {
            // A parameter whose definition name is blank never matches, even if a labeled item has
            // a blank name.
            if (families == null || param == null || string.IsNullOrWhiteSpace(param.Definition.Name))
                return null;

            return families.FirstOrDefault(f => f.Name == param.Definition.Name);
        }

        public static string GetParameterName(this Document doc, long builtInParamId)
        {
            // Non-negative ids are looked up as ParameterElement elements in the document;
            // negative ids are BuiltInParameter enum values and get their display label instead.
            if (builtInParamId >= 0)
            {
                return (doc.GetElement(ElementBuilders.ToElementId(builtInParamId)) as ParameterElement)?.Name;
            }
            else
            {
                return LabelUtils.GetLabelFor((BuiltInParameter)builtInParamId);
            }
        }

        /// <summary>
        /// Returns the parameters of the elements' type elements, not of the instances themselves.
        /// Returns null for a null list or for elements from more than one document, and an empty
        /// list for no elements.
        /// </summary>
        public static List<Parameter> GetElementParameters(this List<Element> ents, bool includeAll = true)
        {
            if (ents == null)
                return null;

            if (ents.Count == 0)
                return new List<Parameter>();

            if(ents.GroupBy(e=>e.Document).Count() > 1) 
            {
                Logger.Error(StringTable.MixedDocumentsError());
                return null;
            }

            var typeIds = new HashSet<long>();

            foreach (var ent in ents)
            {
                var typeId = ent.GetTypeId();

                // Elements without a type report the invalid id -1 and are skipped; the set keeps
                // each shared type once.
                if (ToLongId(typeId) != -1)
                    typeIds.Add(ToLongId(typeId));
            }

            var doc = ents[0].Document;

            var typeElems = typeIds.Select(id => doc.GetElement(ElementBuilders.ToElementId(id))).ToList();

            return GetParameters(typeElems, includeAll);
        }

        /// <summary>
        /// Unions the parameters of all elements, keeping the first parameter seen for each
        /// parameter id and preserving encounter order.
        /// </summary>
        public static List<Parameter> GetParameters(this List<Element> ents, bool includeAll = true)
        {
            if (ents == null)
                return null;

            var ids = new HashSet<long>();
            var ret = new List<Parameter>();

            foreach (var ent in ents)
            {
                foreach (var prm in GetParameters(ent, includeAll))
                {
                    if (ids.Add(ToLongId(prm.Id)))
                        ret.Add(prm);
                }
            }
            return ret;
        }

        public static List<Parameter> GetParameters(this Element ent, bool includeAll = true)
        {
            if (ent == null)
                return null;

            var prms = new List<Parameter>();

            // Parameters returns every parameter, while ParametersMap is keyed by name, so the
            // second branch can yield fewer parameters when names repeat.
            if (includeAll)
            {
                foreach (Parameter prm in ent.Parameters)
                    prms.Add(prm);
            }
            else
            {
                foreach (Parameter prm in ent.ParametersMap)
                    prms.Add(prm);
            }

            return prms;
        }

        public static ForgeTypeId GetDataTypeOrNull(this Definition def)
        {
            var dataType = def?.GetDataType();

            // A data type with a blank TypeId carries no usable type, so it is reported as null
            // just like a missing definition.
            if (string.IsNullOrWhiteSpace(dataType?.TypeId))
            {
                dataType = null;
            }

            return dataType;
        }

        /// <summary>
        /// Converts a parameter to a plain value by storage type: doubles leave internal units,
        /// element ids become longs, integers become a bool, a color, a display string, null or the
        /// raw int, and strings come back unchanged.
        /// </summary>
        public static object GetParameterValue2(this Parameter param)
        {
            if (param == null)
                return null;

            switch (param.StorageType)
            {
                case StorageType.Double:
                    return ElementBuilders.ConvertInternalToApiUnit(param.AsDouble(), param.Definition.GetDataType());
                case StorageType.ElementId:
                    var elemId = param.AsElementId();
                    return elemId == null ? (long?)null : ToLongId(elemId);
                case StorageType.Integer:

                    // The order matters: a parameter that passes IsBoolean returns a bool even if
                    // IsYesNo would also accept it.
                    if (IsBoolean(param))
                        return param.AsInteger() == 1;
                    else if (IsBgr(param))
                    {
                        var clrInt = param.AsInteger();
                        // The integer packs red in bits 0–7, green in 8–15 and blue in 16–23; for
                        // example 0x00FF0000 becomes red 0, green 0, blue 255.
                        return ElementBuilders.ToApiColor(new Color((byte)(clrInt & 0xFF), (byte)(clrInt >> 8 & 0xFF), (byte)(clrInt >> 16 & 0xFF)));
                    }
                    else if (IsYesNo(param))
                        return param.AsValueString();
                    else if (string.IsNullOrEmpty(param.AsValueString()))
                        return null;
                    else
                        return param.AsInteger();
                case StorageType.String:
                    return param.AsString();
                case StorageType.None:
                    return param.AsValueString();
            }
            return null;
        }

        public static bool MatchesFilter(this Element poElem, ElementCriterion filter,
            ElementKind kind = ElementKind.Undefined, Calibration transform = null)
        {
            if (!IsValidInput(poElem, filter))
                return false;

            // The dynamic cast makes the MatchesRule overload be chosen from the filter's runtime
            // type, so each new criterion type needs its own overload here or the call fails at
            // run time.
            return MatchesRule(poElem, (dynamic)filter, kind, transform);
        }

        public static bool MatchesRule(this Element poElem, TitledToggle rule,
            ElementKind kind = ElementKind.Undefined, Calibration transform = null)
        {
            if (!IsValidInput(poElem, rule))
                return false;

            if (poElem.Category == null)
                return false;

            string actualCat = poElem.Category.Name;
            string valueToMatch = rule.TitleText;

            // Untitled rules compare case-insensitively by lowering both sides, so "Walls" matches
            // "walls"; titled rules need an exact match.
            if (!rule.IsTitled)
            {
                actualCat = actualCat.ToLower();
                valueToMatch = valueToMatch.ToLower();
            }

            return actualCat == valueToMatch;
        }

        public static bool MatchesRule(this Element poElem, ReferenceHolder rule,
            ElementKind kind = ElementKind.Undefined, Calibration transform = null)
        {
            // An undetermined (null) result from ElementFilters.Matches counts as no match.
            return ElementFilters.Matches(poElem, rule.Reference).GetValueOrDefault();
        }

        public static bool MatchesRule(this Element poElem, BareMarker rule,
            ElementKind kind = ElementKind.Undefined, Calibration transform = null)
        {
            return true;
        }

        public static bool MatchesRule(this Element poElem, StatusToggle rule,
            ElementKind kind = ElementKind.Undefined, Calibration transform = null)
        {
            if (!IsValidInput(poElem, rule))
                return false;

            // Undefined kind defaults to Instance, which selects the target type used for the
            // mapping lookup below.
            if (kind == ElementKind.Undefined)
                kind = ElementKind.Instance;

            transform = OptionsDefaults.Resolve(transform);

            var targetType = GetTargetType(poElem, kind, transform);

            EntityDescriptor descriptor = null;

            if (transform?.ModelSettings != null)
                descriptor = MappingResolver.FindDescriptor(transform.ModelSettings, targetType);

            if (descriptor != null)
                Logger.Error($"{StringTable.TypeMappingPrefix()}{targetType.Name}{StringTable.TypeMappingMiddle()}{kind}{StringTable.TypeMappingSuffix()}");

            // Matches when having a parameter named StatusText agrees with IsActive: an inactive
            // rule matches elements that lack the parameter.
            return (poElem.LookupParameter(rule.StatusText) != null) == rule.IsActive;
        }

        /// <summary>
        /// Shared guard for the rule checks: logs a warning and returns false when either argument
        /// is null.
        /// </summary>
        private static bool IsValidInput(Element poElem, ElementCriterion filter)
        {
            if (poElem == null)
            {
                Logger.Warning(StringTable.NullElementMessage());
                return false;
            }
            else if (filter == null)
            {
                Logger.Warning(StringTable.NullFilterMessage());
                return false;
            }

            return true;
        }

        public static List<CompositePath> GetBoundaryLoops(this SpatialElement spatial, Calibration transform = null)
        {
            if (spatial == null)
                return null;

            // Default boundary options are used; each returned list is one closed boundary of the
            // spatial element.
            var segments = spatial.GetBoundarySegments(new SpatialElementBoundaryOptions());

            if (segments == null)
                return null;

            var loops = new List<CompositePath>();

            foreach (var boundary in segments)
            {
                if (boundary == null)
                    continue;

                var curves = new List<Curve2>();

                foreach (var segment in boundary)
                {
                    curves.Add(ElementBuilders.ToApiCurve(segment.GetCurve()));
                }

                // Each non-null boundary becomes one path, with its segments kept in the order
                // Revit returned them.
                loops.Add(ArcFactory.CreatePath(curves));
            }

            return loops;
        }

        public static BoundingBoxXYZ GetCombinedBoundingBox(this IEnumerable<Element> focusElements, Transform refTransform = null)
        {
            if (focusElements == null)
            {
                Logger.Warning(StringTable.NullElementsMessage());
                return null;
            }
            else
            {
                Options opt = new Options();
                opt.DetailLevel = ViewDetailLevel.Fine;
                opt.ComputeReferences = false;
                opt.IncludeNonVisibleObjects = false;

                // Only Solid objects directly inside each element's geometry are gathered, so
                // solids nested in geometry instances are not included, and elements without
                // geometry add nothing.
                return focusElements == null ? null :
                    GetSolidsBoundingBox(focusElements.SelectMany(x => x.get_Geometry(opt)?.OfType<Solid>() ?? Enumerable.Empty<Solid>()), refTransform);
            }
        }

        public static BoundingBoxXYZ GetCombinedBoundingBox(this Element focusElement, Transform refTransform = null)
        {
            return new List<Element>() { focusElement }.GetCombinedBoundingBox(refTransform);
        }

        /// <summary>
        /// Builds pipe data from a pipe's section, diameter and wall thickness, and returns the
        /// cached object when one already exists under the pipe's id-based key. The result is
        /// stored in the same cache, so a later call for the same pipe returns that same object.
        /// </summary>
        public static QuadCurve ToPipeData(this Pipe host, Calibration transform = null, Dictionary<string, List<IProperties>> cacheStore = null)
        {
            transform = OptionsDefaults.Resolve(transform);

            var cacheKey = $"{host.Id}{StringTable.PipeCacheKeySuffix()}";
            var pipe = GetCachedEntry<QuadCurve>(cacheStore, cacheKey);

            if (pipe != null)
                return pipe;

            var face = GetPipeSource(host, transform);

            var diam = GetDoubleBuiltInParameter(host, (BuiltInParameter)(-1150433), true);

            // A missing or unreadable diameter comes back as NaN and is treated as zero so
            // CreateCorners still gets a number; wall thickness below is handled the same way.
            if (double.IsNaN(diam))
                diam = 0;
            
            var wallThick = GetDoubleBuiltInParameter(host, (BuiltInParameter)(-1150431), true);

            if (double.IsNaN(wallThick))
                wallThick = 0;

            var corners = PipeFactory.CreateCorners((SimpleSchedule)face, diam, wallThick);
            var weight = ElementBuilders.ToWeight(host.PipeSegment, transform, cacheStore);

            var position = new Position2()
            {
                Name = GetStringParameter(host, (BuiltInParameter)(-1140202))
            };

            // The weight from the pipe segment is attached only when one could be built; otherwise
            // the start position has no contributions.
            if (weight != null)
                position.Contributions.Add(weight);

            pipe = PipeFactory.CreateQuadCurve(corners, null, null, StringTable.GetEmptyText());
            pipe.Name = host.Name;
            pipe.StartPoint = position;
            ElementExtensions.SetDictionaryEntry(cacheStore, cacheKey, (IProperties)pipe);

            return pipe;
        }

        public static PipeSegment FindPipeSegment(this Document doc, string materialName, string scheduleName)
        {
            // Returns null when either the named material or the named schedule type is absent;
            // otherwise the first pipe segment using both, or null if none does.
            var materialId = FindMaterialByName(doc, materialName)?.Id ?? ElementId.InvalidElementId;

            if (materialId == ElementId.InvalidElementId)
                return null;

            var pipeScheduleType = PipeScheduleType.GetPipeScheduleId(doc, scheduleName);

            if (pipeScheduleType == ElementId.InvalidElementId)
                return null;

            return new FilteredElementCollector(doc)
                .OfClass(typeof(PipeSegment)).Cast<PipeSegment>().FirstOrDefault(
                    seg => seg.MaterialId == materialId && seg.ScheduleTypeId == pipeScheduleType);
        }

        /// <summary>
        /// Returns bottom and top elevations of the plan's view range as First and Second, each
        /// being the level's project elevation plus the plane's offset. For example, a level at
        /// 10.0 with offset 2.5 gives 12.5.
        /// </summary>
        public static Pair<double, double> GetViewRangeElevations(this ViewPlan view) 
        {
            var doc = view.Document;

            var topClippingPlane = view.GetViewRange();

            var topLevel = doc.GetElement(topClippingPlane.GetLevelId(PlanViewPlane.TopClipPlane)) as Level;
            var topOff = topClippingPlane.GetOffset(PlanViewPlane.TopClipPlane);

            // A top plane not tied to a level falls back to defaultElevation.
            var topZ = topLevel == null ? defaultElevation : topLevel.ProjectElevation + topOff;

            Level bottomLevel;
            double bottomOff;

            // Ceiling plans take the bottom from the cut plane, while other plans use the view
            // depth plane.
            if (view.ViewType == ViewType.CeilingPlan)
            {
                bottomLevel = doc.GetElement(topClippingPlane.GetLevelId(PlanViewPlane.CutPlane)) as Level;
                bottomOff = topClippingPlane.GetOffset(PlanViewPlane.CutPlane);
            }
            else
            {
                bottomLevel = doc.GetElement(topClippingPlane.GetLevelId(PlanViewPlane.ViewDepthPlane)) as Level;
                bottomOff = topClippingPlane.GetOffset(PlanViewPlane.ViewDepthPlane);
            }

            // A missing bottom level falls back to the negated default elevation.
            var bottomZ = bottomLevel == null ? -defaultElevation : bottomLevel.ProjectElevation + bottomOff;

            return new Pair<double, double>() 
            { 
                First = bottomZ,
                Second = topZ
            };
        }
    }
}
