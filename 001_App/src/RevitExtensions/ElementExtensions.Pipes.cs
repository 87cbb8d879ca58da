/*
 * Extension helpers that read data from Revit elements and turn it into the app's own models. They
 * gather parameters from elements or their types, with duplicates removed by parameter id. They
 * test elements against filter settings, where EvaluateFilter uses the filter's runtime type to
 * pick an Evaluate overload. They measure the closest approach between solids by comparing pairs
 * of faces, convert parameter values and room boundaries, and build connector cross-sections for
 * ducts, cable trays, pipes and wires. GetOrCreatePipeModel combines a pipe's section, level
 * offsets and segment data into one record, and keeps it in a cache keyed by the formatted pipe id
 * so repeat calls return the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;

using Geometry;
using Preferences;
using Resources;
using Diagnostics;
using App.Curves;
using App.Contracts3;
using Models5;
using Geometry.Sections;
using Mapping;
using Shared.Codes;
using App.Graph2;
using App.Geometry;
using App.Records;
using App.Conditions;
using Options;
using Model.Offsets;
using BaseOptions = Preferences.BaseOptions;
using Geometry.Spline;
using Curve2 = Geometry.Curve2; // App.Curves holds a rate curve of that name
using ObjectExtensions = App.Conditions.ObjectExtensions; // EvaluateCondition
using Extensions;
using ModelExtensions = Mapping.ModelExtensions; // Extensions holds another ModelExtensions (EnsureRoot is Mapping's)
using Element2 = App.Graph2.Element2; // the node links of GetOrCreatePipeModel (Geometry holds another)

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns all parameters associated to the types of a list of elements.
        /// Observations:
        ///     - Elements from different documents are not supported.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> GetParametersOfSingleDocument(this List<Element> elements, bool distinctVaules = true)
        {
            // A null list gives null, but an empty list gives an empty list, so callers can tell
            // missing input apart from nothing to collect.
            if (elements == null) return null;
            if (elements.Count == 0) return new List<Parameter>();

            // The type ids are later looked up only in the first element's document, so elements
            // spread over more than one document are refused with a warning and a null result.
            if (elements.GroupBy(e => e.Document).Count() > 1)
            {
                Logger.Warn(StringTable.Text1740());
                return null;
            }
            else
            {
                // The set keeps each type id once, so many instances of one type add its
                // parameters a single time. Elements whose type id is -1 have no type and are
                // skipped.
                HashSet<long> typeIds = new HashSet<long>();
                foreach (Element element in elements)
                {
                    ElementId typeId = element.GetTypeId();
                    if (typeId.GetIntegerId() != -1)
                    {
                        typeIds.Add(typeId.GetIntegerId());
                    }
                }

                var document = elements[0].Document;
                // Looking each id up in the first element's document is only valid because of the
                // single-document check above.
                List<Element> typeElements = typeIds.Select(tid => document.GetElement(tid.ToElementId())).ToList();
                return CollectParameters(typeElements, distinctVaules);
            }
        }

        /// <summary>
        /// Returns all parameters associated to a list of elements.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> CollectParameters(this List<Element> elements, bool distinctVaules = true)
        {
            if (elements == null) return null;

            // Parameters are keyed by integer id and only the first one seen is kept, in element
            // order. For example, if two type elements both carry parameter id 5, only the first
            // element's Parameter object goes into the result.
            HashSet<long> hash = new HashSet<long>();
            var parameters = new List<Parameter>();
            foreach (Element element in elements)
            {
                foreach (Parameter p in CollectParameters(element, distinctVaules))
                {
                    if (hash.Add(p.Id.GetIntegerId())) parameters.Add(p);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Returns all parameters associated to an element.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> CollectParameters(this Element element, bool distinctVaules = true)
        {
            if (element == null) return null;

            var paramsList = new List<Parameter>();

            // The flag only chooses which collection of the element is read (Parameters or
            // ParametersMap). No filtering happens here; duplicates are removed by the list
            // overload.
            if (distinctVaules)
            {
                foreach (Parameter p in element.Parameters)
                    paramsList.Add(p);
            }
            else
            {
                foreach (Parameter p in element.ParametersMap)
                    paramsList.Add(p);
            }
            return paramsList;
        }


        public static bool EvaluateFilter(this Element element, ConfigBase filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            if (!ValidateElementAndFilter(element, filter)) return false;

            // Casting to dynamic makes the overload choice at run time from the filter's actual
            // type, such as UserProfile, NoteProfile, BaseOptions or ResourceHolder, rather than
            // from the declared ConfigBase.
            return Evaluate(element, (dynamic)filter, mode, root);
        }

        public static bool Evaluate(this Element element, UserProfile filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            if (!ValidateElementAndFilter(element, filter)) return false;

            // Elements without a category can never match a category-name filter.
            if (element.Category == null) return false;
            string categoryName = element.Category.Name;
            string name = filter.UserName;
            // When IsActive is false both names are lowercased, so "Pipes" matches "pipes". When
            // it is true the comparison is exact and case-sensitive.
            if (!filter.IsActive)
            {
                categoryName = categoryName.ToLower();
                name = name.ToLower();
            }
            return categoryName == name;
        }

        public static bool Evaluate(this Element element, BaseOptions filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            // This overload always passes and does no null check, so even a null element evaluates
            // to true here.
            return true;
        }

        private static bool ValidateElementAndFilter(Element element, ConfigBase filter)
        {
            // Element and filter each log their own error message before returning false, so the
            // log shows which argument was missing.
            if (element == null)
            {
                Logger.Error(StringTable.Text1742());
                return false;
            }
            else if (filter == null)
            {
                Logger.Error(StringTable.Text1743());
                return false;
            }
            return true;
        }

        public static PipeSegment FindPipeSegment(this Document doc, string materialName, string schedule)
        {
            // Both lookups must succeed. If the material name or the schedule name does not
            // resolve, the result is null before any collector runs.
            var id = doc.FindMaterialByName(materialName)?.Id ?? ElementId.InvalidElementId;
            if (id == ElementId.InvalidElementId) return null;

            var scheduleId = PipeScheduleType.GetPipeScheduleId(doc, schedule);
            if (scheduleId == ElementId.InvalidElementId) return null;

            // Returns the first PipeSegment whose material and schedule ids both match, comparing
            // integer ids, or null when none does.
            return new FilteredElementCollector(doc).OfClass(typeof(PipeSegment)).Cast<PipeSegment>().FirstOrDefault(x => x.MaterialId.GetIntegerId() == id.GetIntegerId() && x.ScheduleTypeId.GetIntegerId() == scheduleId.GetIntegerId());
        }
        /// <summary>
        /// Retorna as faces planas de um solido que estao sobre um plano especifico.
        /// </summary>
        /// <param name="solid"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static IEnumerable<PlanarFace> EnumerateFacesOnPlane(this Solid solid, Plane plane)
        {
            // The method is a lazy iterator, so null arguments give an empty sequence instead of
            // an exception.
            if (solid == null) yield break;
            if (plane == null) yield break;

            foreach (Face face in solid.Faces)
            {
                if (!(face is PlanarFace planarFace)) continue;

                // The plane origin is projected onto the bounded face. The face counts as lying on
                // the plane only if the projection lands back on the origin, so a coplanar face
                // that does not contain the origin point is not returned.
                var ptOut = planarFace.Project(plane.Origin);

                if (ptOut != null)
                {
                    if (ptOut.XYZPoint.IsAlmostEqualTo(plane.Origin))
                    {
                        yield return planarFace;
                    }
                }
            }
        }

        public static bool Evaluate(this Element element, NoteProfile filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            if (!ValidateElementAndFilter(element, filter)) return false;

            // Code0 acts as "not given" and is replaced by Code4 before the type is resolved.
            if (mode == CodeB.Code0) mode = CodeB.Code4;
            root = ModelExtensions.EnsureRoot(root);
            Type conversionType = ResolveElementType(element, mode, root);

            TemplateSettings templates = root?.Templates;
            // The template entry lookup only adds a warning to the log. It has no effect on the
            // returned value.
            TypeEntries entry = templates != null ? MetadataExtensions.FindEntryByType(templates, conversionType) : null;

            if (entry != null)
            {
                Logger.Warn(string.Format(StringTable.Text1741(), conversionType.Name, mode));
            }

            // != and == share precedence and group left to right, so this reads (parameter found)
            // == IsPinned. It returns true when the named parameter exists and IsPinned is true,
            // or when it is absent and IsPinned is false.
            return element.LookupParameter(filter.Note) != null == filter.IsPinned;
        }

        public static TripleHolder<XYZ, XYZ, double> GetMinimumDistance(this Solid solid1, Solid solid2, double tolerance = 0.001)
        {
            // Intersecting solids return distance 0 at once, with both points left unset.
            if (IntersectsSolid(solid1, solid2)) return new TripleHolder<XYZ, XYZ, double>() { Third = 0 };

            // Faces whose area is at or below the tolerance are dropped before the pairwise
            // search.
            var faces1 = solid1.Faces.Cast<Face>().Where(f => f.Area > tolerance).ToList();
            var faces2 = solid2.Faces.Cast<Face>().Where(f => f.Area > tolerance).ToList();

            /// This method uses a heuristic approach to determine the proximity between two solids. 
            /// Instead of performing a computationally expensive exhaustive search, it focuses on analyzing 
            /// the closest regions between the solids.

            TripleHolder<XYZ, XYZ, double> l = new TripleHolder<XYZ, XYZ, double>() { Third = double.MaxValue };

            // Step 1: Update the closest distance
            foreach (var f1 in faces1)
            {
                BoundingBoxUV f1Box = f1.GetBoundingBox();
                // The sample point is the average of the XYZ points at the two corners of the
                // face's UV box. It is passed as a starting hint to the closest-point search for
                // each face pair.
                XYZ fp1 = (f1.Evaluate(f1Box.Min) + f1.Evaluate(f1Box.Max)) / 2;
                foreach (var f2 in faces2)
                {
                    TripleHolder<XYZ, XYZ, double> o = GetClosestPointsBetweenFaces(f1, f2, fp1, tolerance);
                    // Pairs that give NaN are ignored. Any pair closer than the tolerance ends the
                    // whole search early, because it is already as close as the tolerance can
                    // tell.
                    if (double.IsNaN(o.Third)) continue;
                    if (o.Third < tolerance) return o;
                    if (o.Third < l.Third) l = o;
                }
            }

            // The second pass swaps the roles and starts from each face of the second solid, so
            // closer spots near either solid's faces are tried.
            foreach (var f2 in faces2)
            {
                BoundingBoxUV f2Box = f2.GetBoundingBox();
                XYZ fp2 = (f2.Evaluate(f2Box.Min) + f2.Evaluate(f2Box.Max)) / 2;
                foreach (var f1 in faces1)
                {
                    TripleHolder<XYZ, XYZ, double> o = GetClosestPointsBetweenFaces(f2, f1, fp2, tolerance);
                    if (double.IsNaN(o.Third)) continue;
                    if (o.Third < tolerance) return o;
                    if (o.Third < l.Third) l = o;
                }
            }

            // If no face pair gave a usable distance, for example because every pair returned NaN
            // or a face list was empty, MaxValue is turned into NaN to mark "no result".
            if (l.Third == double.MaxValue)
                l.Third = double.NaN;

            return l;
        }

        public static TripleHolder<XYZ, XYZ, double> GetMinimumDistance(this IEnumerable<Solid> solids1, IEnumerable<Solid> solids2, double tolerance = 0.001)
        {
            // Every pair of solids is compared with the single-solid overload. It uses the same
            // early exit below the tolerance and the same NaN marker when no pair gives a value.
            TripleHolder<XYZ, XYZ, double> l = new TripleHolder<XYZ, XYZ, double>() { Third = double.MaxValue };

            foreach (var s1 in solids1)
                foreach (var s2 in solids2)
                {
                    TripleHolder<XYZ, XYZ, double> o = GetMinimumDistance(s1, s2, tolerance);
                    if (double.IsNaN(o.Third)) continue;
                    if (o.Third < tolerance)
                        return o;
                    if (o.Third < l.Third)
                        l = o;
                }

            if (l.Third == double.MaxValue)
                l.Third = double.NaN;

            return l;
        }

        public static TripleHolder<XYZ, XYZ, double> GetMinimumDistance(this Element element1, Element element2, Autodesk.Revit.DB.Options options = null, double tolerance = 0.001)
        {

            // Default geometry options use medium detail and leave out non-visible objects.
            if (options == null)
            {
                options = new Autodesk.Revit.DB.Options();
                options.DetailLevel = ViewDetailLevel.Medium;
                options.IncludeNonVisibleObjects = false;
            }
            // ComputeReferences is always switched off, even on options passed in by the caller,
            // so the caller's object is changed.
            options.ComputeReferences = false;

            var element1Solids = element1.GetSolids(options, null);
            var element2Solids = element2.GetSolids(options, null);

            TripleHolder<XYZ, XYZ, double> a = GetMinimumDistance(element1Solids, element2Solids, tolerance);

            // A NaN distance is logged with both element ids and still returned, so callers must
            // check for NaN themselves.
            if (double.IsNaN(a.Third)) Logger.Warn(string.Format(StringTable.Text1747(), element1.Id.GetIntegerId(), element2.Id.GetIntegerId()));

            return a;
        }

        public static object GetParameterValue2(this Parameter parameter)
        {
            if (parameter == null) return null;

            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    // Doubles are converted using the parameter's data type before being returned.
                    return ElementConverters.ConvertToInternal(parameter.AsDouble(), parameter.Definition.GetDataType());

                case StorageType.ElementId:

                    ElementId id = parameter.AsElementId();
                    // ElementId values come back as their integer id, not as ElementId objects.
                    return id?.GetIntegerId();

                case StorageType.Integer:
                    if (parameter.IsYesNoParameter())
                    {
                        // Yes/no parameters become a bool, where only a stored 1 counts as true.
                        return parameter.AsInteger() == 1;
                    }

                    if (parameter.IsUnformattedGraphicsParameter())
                    {
                        int iColor = parameter.AsInteger();

                        // The integer is split into bytes: the lowest byte is red, the next is
                        // green and the third is blue. For example, 255 gives Color(255, 0, 0).
                        return ElementConverters.ToDrawingColor(new Autodesk.Revit.DB.Color((byte)(iColor & 0xFF), (byte)((iColor >> 8) & 0xFF), (byte)((iColor >> 16) & 0xFF)));
                    }

                    if (parameter.IsTextParameter())
                    {
                        return parameter.AsValueString();
                    }

                    // An integer parameter with an empty display string gives null instead of its
                    // raw stored number.
                    if (string.IsNullOrEmpty(parameter.AsValueString()))
                    {
                        return null;
                    }

                    return parameter.AsInteger(); 


                case StorageType.String:
                    return parameter.AsString();

                case StorageType.None:
                    return parameter.AsValueString();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns closed boundaries.
        /// </summary>
        /// <param name="spatialElement"></param>
        /// <param name="root"></param>
        /// <returns></returns>
        public static List<CompositeCurve> GetRoomBoundaryLoops(this SpatialElement spatialElement, ConfigRoot root = null)
        {
            if (spatialElement == null) return null;

            // Each inner list from GetBoundarySegments is one closed boundary. Null inner lists
            // are skipped, and each segment's curve is converted and then joined by CreateLoop.
            IList<IList<BoundarySegment>> boundaryList = spatialElement.GetBoundarySegments(new Autodesk.Revit.DB.SpatialElementBoundaryOptions());
            if (boundaryList == null) return null;

            var listOfBoundaries = new List<CompositeCurve>();

            foreach (IList<BoundarySegment> boundaries in boundaryList)
            {
                if (boundaries == null) continue;
                List<Curve2> curveList = new List<Curve2>();

                foreach (BoundarySegment boundary in boundaries)
                {
                    curveList.Add(ElementConverters.ToCurveData(boundary.GetCurve()));
                }

                listOfBoundaries.Add(GeometryFactory.CreateLoop(curveList));
            }
            return listOfBoundaries;
        }
        public static bool Evaluate(this Element element, ResourceHolder filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            // A null condition result counts as false. Unlike the other overloads, there is no
            // element or filter validation here.
            bool? result = ObjectExtensions.EvaluateCondition(element, filter.Resource);
            return result.GetValueOrDefault();
        }
        public static INodeInfo GetConnectorSize(this Duct duct, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            // The shape built depends on the duct's connector profile. Round ducts give a
            // half-circle section from the converted diameter, rectangular ducts give a channel
            // section with both diameters set to 0, and oval ducts are logged as an error and give
            // null.
            var profileType = duct.GetConnectorProfileType(root);

            switch (profileType)
            {
                case ConnectorProfileType.Round:

                    double diameterOD = ElementConverters.ConvertToInternal(duct.Diameter, SpecTypeId.DuctSize);
                    double thickness = 0.001519;
                    return SectionFactory.CreateHalfCircle(diameterOD, thickness);

                case ConnectorProfileType.Rectangular:

                    double height = ElementConverters.ConvertToInternal(duct.Height, SpecTypeId.DuctSize);
                    double width = ElementConverters.ConvertToInternal(duct.Width, SpecTypeId.DuctSize);
                    double thicknessR = 0.001519;
                    double insideDiameterR = 0;
                    double outsideDiameterR = 0;

                    return SectionFactory.CreateChannelSection(height, width, thicknessR, insideDiameterR, outsideDiameterR);

                case ConnectorProfileType.Oval:
                    Logger.Error(StringTable.Text1746() + duct.Id);
                    return null;
            }
            // Profile types not handled in the switch also give null, but without logging
            // anything.
            return null;
        }
        public static INodeInfo GetConnectorSize(this CableTray cableTray, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            // Cable trays are always treated as rectangular and build a channel section from
            // height and width.
            double height = ElementConverters.ConvertToInternal(cableTray.Height, SpecTypeId.CableTraySize);
            double width = ElementConverters.ConvertToInternal(cableTray.Width, SpecTypeId.CableTraySize);
            double thickness = 0.001519;
            double insideDiameter = 0;
            double outsideDiameter = 0;

            return SectionFactory.CreateChannelSection(height, width, thickness, insideDiameter, outsideDiameter);
        }
        public static INodeInfo GetConnectorSize(this Pipe pipe, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            double diameterOD = ElementConverters.ConvertToInternal(pipe.Diameter, SpecTypeId.PipeSize);
            double outsideDiameter = pipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_PIPE_OUTER_DIAMETER, true);
            double insideDiameter = pipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_PIPE_INNER_DIAM_PARAM, true);
            // Wall thickness is half the difference between the outer and inner diameters. For
            // example, outer 0.1 and inner 0.09 give 0.005.
            double thickness = (outsideDiameter - insideDiameter) / 2;

            return SectionFactory.CreateHalfCircle(diameterOD, thickness);
        }
        public static INodeInfo GetConnectorSize(this Wire wireLink, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            double diameterOD = ElementConverters.ConvertToInternal(wireLink.Diameter, SpecTypeId.WireDiameter);
            // Wires are modelled as a half circle with zero wall thickness.
            double thickness = 0;

            return SectionFactory.CreateHalfCircle(diameterOD, thickness);
        }

        public static CurveBand GetOrCreatePipeModel(this Pipe revitPipe, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            string itemId = string.Format(StringTable.Text1745(), revitPipe.Id);
            // A pipe already built under this key is returned unchanged, so later calls share one
            // instance and skip the rebuild.
            CurveBand p = cache.GetSingleElementByKey<CurveBand>(itemId);
            if (p != null) return p;

            INodeInfo size = revitPipe.GetConnectorSize(root);
            // The begin offset is read from the START level offset and the end offset from the END
            // one. Both fall back to 0 when the parameter yields NaN.
            double beginOffset = revitPipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_START_LEVEL_OFFSET_PARAM, true);
            if (double.IsNaN(beginOffset)) beginOffset = 0;
            double endOffset = revitPipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_END_LEVEL_OFFSET_PARAM, true);
            if (double.IsNaN(endOffset)) endOffset = 0;

            // The frame combines the connector section with the two level offsets read above.
            ControlFrame frame = FeatureFactory.CreateFrame((TwoValueSet)size, beginOffset, endOffset);

            // Segment data can be null. The node gets a link only when it is present, and its
            // description is always the calculated size text.
            OffsetOptions a = ElementConverters.ToPipeSegmentData(revitPipe.PipeSegment, root, cache);
            Node curve = new Node() { Description = revitPipe.GetStringBuiltInParameter(BuiltInParameter.RBS_CALCULATED_SIZE) };
            if (a != null) curve.Links.Add((Element2)a);

            // The record is created from the frame, then named after the pipe and given the node
            // as its Start.
            p = FeatureFactory.CreateArcRecord(frame, null, null, StringTable.Text010());
            p.Description = revitPipe.Name;
            p.Start = curve;

            // Storing the record under the formatted pipe id lets the cache check at the top
            // return it on the next call.
            PointTransforms.AddCachedItem(cache, itemId, p);

            return p;
        }

    
    }
}
