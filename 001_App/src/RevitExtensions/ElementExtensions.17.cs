using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;

using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using System.Reflection;

using App.Contracts3;
using App.Geometry;
using Diagnostics;
using Geometry;
using Mapping;
using Mechanics;
using Metadata;
using Model;
using Model.Groups;
using Model.Ports;
using Options;
using Resources;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        #region tags
        /// <summary>
        /// Gets the ids of the hosts that are tagged by the passed in SpaceTag.
        /// </summary>
        /// <param name="st">SpaceTag </param>
        /// <returns></returns>
        private static IEnumerable<ElementId> GetSpaceElementIds(SpaceTag st)
        {
            return new List<ElementId>() { st.Space?.Id };
        }
        /// <summary>
        /// Extension method that wraps the core TaggedLocalElements method in a friendly and seamless way. 
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        private static IEnumerable<ElementId> GetTaggedElementIds(this IndependentTag st)
        {
            return st.GetTaggedLocalElementIds();
        }
        /// <summary>
        /// Placeholder to show it's a new type of tag.
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        private static IEnumerable<ElementId> GetElementIdsFallback(Element st)
        {
            Logger.DebugAdd(StringTable.GetCachedText466() + st.GetType().FullName + StringTable.TagTypeNotSupported());
            return null;
        }
        #endregion
        #region geometry
        public static List<XYZ> TessellateCurveLoop(this CurveLoop cl)
        {
            // Returns null, not an empty list, for a missing or empty loop. Callers must check for
            // null before using the result.
            if (cl is null || cl.Count() == 0)
            {
                Logger.DebugAdd(StringTable.EmptyCurveLoop());
                return null;
            }
            // Each curve's last tessellated point equals the next curve's first, so it is dropped
            // to avoid duplicate points at the joins. For example, two curves that each tessellate
            // to 3 points give 4 points here.
            List<XYZ> AllPointsDupeBorders = new List<XYZ>();
            foreach (Curve c in cl)
            {
                IList<XYZ> list = c.Tessellate();
                // A curve that tessellates to no points adds nothing, and Take(-1) is never
                // reached.
                if (list.Count != 0)
                    AllPointsDupeBorders.AddRange(list.Take(list.Count - 1));
            }
            // On a closed loop the start point already stands for the final end point. An open
            // loop would otherwise lose its last vertex, so it is added back. In the example above
            // that makes 5 points.
            if (cl.IsOpen())
                AllPointsDupeBorders.Add(cl.Last().GetEndPoint(1));
            return AllPointsDupeBorders;
        }
        /// <summary>
        /// Returns the pose of the closed outline of a truss.
        /// </summary>
        /// <param name="tr"></param>
        /// <returns></returns>
        public static Pose GetTrussOutline(this Truss tr, ConfigRoot Settings = null)
        {
            if (tr is null)
            {
                Logger.DebugAdd(StringTable.EmptyTruss());
                return null;
            }
            Settings = ModelExtensions.EnsureRoot(Settings);
            List<Vector3D> consolidated = new List<Vector3D>();
            // Joint points are not deduplicated here. The closed-loop test and the pose creation
            // work on the raw concatenation, with Settings.Ratio as the tolerance.
            foreach (Curve c in tr.Curves)
            {
                consolidated.AddRange(c.Tessellate().Select(pt => (Vector3D)pt));
            }

            // An open truss outline yields null and is logged, never a partial pose.
            if (!GeometryExtensions3.IsClosedLoop(consolidated, Settings.Ratio))
            {
                Logger.DebugAdd(StringTable.NotClosedProfile());
                return null;
            }
            else
                return GeometryExtensions.CreatePose(consolidated, Settings.Ratio);
        }
        #endregion
        #region distinct
        public static List<Element> DistinctByDocumentAndId(this List<Element> list)
        {
            HashSet<string> set = new HashSet<string>();
            List<Element> distinctList = new List<Element>();
            foreach (Element e in list)
            {
                // The 'is Element' test also skips null entries. Only the first element for each
                // key is kept, in the original order.
                if (e is Element && set.Add(e.GetUniqueKey()))
                {
                    distinctList.Add(e);
                }
            }
            return distinctList;
        }
        private static string GetUniqueKey(this Element e)
        {
            // The key combines the document path with the id. The same id from two different
            // documents, such as a host and a link, counts as two distinct elements.
            return string.Format(StringTable.ElementKeyFormat(), e.Document.PathName, e.Id.GetIntegerId());
        }
        #endregion
        #region HashSetLong

        /// <summary>
        /// Gets the param data of the elements in the document of the selected category. 
        /// </summary>
        /// <param name="doc">the document)</param>
        /// <param name="bic">the category</param>
        /// <returns></returns>
        public static HashSet<long> GetParameterIdsForCategory(this Document doc, BuiltInCategory bic)
        {
            IEnumerable<Element> elements = new FilteredElementCollector(doc)
                .OfCategory(bic)
                .WhereElementIsNotElementType();
            return GetParameterIdsByType(elements);
        }
        public static HashSet<long> GetCategoryIds(this Document doc, BuiltInCategory bic, bool ElementType = false)
        {
            // With ElementType set, the parameter ids of the types themselves are collected.
            // Otherwise the types of the placed instances are resolved and their parameters are
            // collected.
            if (ElementType)
            {
                IEnumerable<Element> etype = new FilteredElementCollector(doc)
                .OfCategory(bic)
                .WhereElementIsElementType();
                return GetParameterIdsByType(etype);
            }
            IEnumerable<Element> elements = new FilteredElementCollector(doc)
                .OfCategory(bic)
                .WhereElementIsNotElementType();
            return GetTypeAndInstanceIds(elements);
        }
        /// <summary>
        /// Gets the parameter data from the elements specified in the enumerable. 
        /// </summary>
        /// <param name="elements">IEnumerable of elements</param>
        /// <returns></returns>
        public static HashSet<long> GetParameterIdsByType(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            if (elements == null || elements.Any() == false) return output;
            Document doc = elements.FirstOrDefault().Document;
            // Grouping by type id only splits the work into batches. The union of all groups gives
            // the same set as a single pass.
            Dictionary<ElementId, List<Element>> elementsGroupedByTypeId = elements
                .GroupBy(e => e.GetTypeId())
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (KeyValuePair<ElementId, List<Element>> kvp in elementsGroupedByTypeId)
            {
                List<Element> eList = kvp.Value;

                output.UnionWith(eList.CollectParameterIds());
            }
            return output;
        }
        /// <summary>
        /// Gets the parameter data from the element types of the elements specified in the enumerable. 
        /// </summary>
        /// <param name="elements">IEnumerable of elements</param>
        /// <returns></returns>
        public static HashSet<long> GetTypeAndInstanceIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            if (elements == null || elements.Any() == false) return output;
            Document doc = elements.FirstOrDefault().Document;
            Dictionary<ElementId, List<Element>> elementsGroupedByTypeId = elements
                .GroupBy(e => e.GetTypeId())
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (KeyValuePair<ElementId, List<Element>> kvp in elementsGroupedByTypeId)
            {
                List<Element> eList = kvp.Value;
                // The id is narrowed to int to rebuild the ElementId. Values beyond int range
                // would not round-trip.
                IEnumerable<Element> types = eList.GetTypeIds().Select(id => doc.GetElement(new ElementId((int)id)));

                output.UnionWith(types.CollectParameterIds());
            }
            return output;
        }
        /// <summary>
        /// Gets the elementId values of the parameters of the provided element enumerable.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        private static HashSet<long> CollectParameterIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            HashSet<string> checkFamilyTypes = new HashSet<string>();
            foreach (Element el in elements)
            {
                // Element types are handled once per family name. Later types of an already seen
                // family are skipped, on the assumption that their parameter ids match. Instances
                // are never skipped.
                if (el is ElementType elType)
                {
                    string checkString = elType.FamilyName;
                    if (checkFamilyTypes.Contains(checkString))
                    {
                        continue;
                    }
                    checkFamilyTypes.Add(checkString);
                }
                foreach (Parameter p in el.ParametersMap)
                {
                    output.Add(p.Id.GetIntegerId());
                }
            }
            return output;
        }
        /// <summary>
        /// Gets the elementId values of the Element Types of the provided element enumerable.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static HashSet<long> GetTypeIds(this IEnumerable<Element> elements)
        {
            HashSet<long> output = new HashSet<long>();
            foreach (var e in elements)
            {
                long ElementIdValue = e.GetTypeId().GetIntegerId();
                // -1 is the invalid element id, which elements without a type return. It is left
                // out so that no lookup is made for it.
                if (ElementIdValue != -1L)
                    output.Add(ElementIdValue);
            }
            return output;
        }
        #endregion
        #region units
        /// <summary>
        /// Gets the corresponding UnitTypeId
        /// </summary>
        /// <param name="p_unitTypeId"></param>
        /// <returns></returns>
        public static ForgeTypeId ToForgeTypeId2(this string p_unitTypeId)
        {
            // The name-to-unit cache is filled lazily on first use and shared by both lookups.
            if (UnitIdsByNameCache == null) LoadUnitTypes();
            // Blank input returns null without logging. A non-blank name that is not in the cache
            // is logged and also returns null.
            if (!string.IsNullOrWhiteSpace(p_unitTypeId))
            {
                if (UnitIdsByNameCache.ContainsKey(p_unitTypeId))
                    return UnitIdsByNameCache[p_unitTypeId];
                Logger.ErrorDataAdd(StringTable.UnitLabelNotFound() + p_unitTypeId + StringTable.DefaultLabelAssigned());
            }
            return null;
        }
        private static void LoadUnitTypes()
        {
            // Dossier exporting is paused while the cache is built by reflection and resumed
            // afterwards. An exception inside the loop would skip the resume.
            Logger.SuspendDossierExporting(false, true, true);
            UnitIdsByNameCache = new Dictionary<string, ForgeTypeId>();
            // Every static UnitTypeId property that yields a ForgeTypeId is keyed by its property
            // name. That name is the label that ToForgeTypeId2 accepts and GetUnitTypeName
            // returns.
            foreach (PropertyInfo pi in typeof(UnitTypeId).GetProperties())
            {
                ForgeTypeId ft = pi.GetValue(null) as ForgeTypeId;
                if (ft != null)
                    UnitIdsByNameCache.Add(pi.Name, ft);
            }
            Logger.ResumeDossierExporting();
        }

        /// <summary>
        /// Gets the display unit type from the spectype id requested.
        /// </summary>
        /// <param name="p_specTypeId"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static ForgeTypeId GetDocumentUnitTypeId(this ForgeTypeId p_specTypeId, Document doc)
        {
            // Only measurable specs have document format options. Other specs, and null, give
            // null.
            if (p_specTypeId != null && UnitUtils.IsMeasurableSpec(p_specTypeId))
                return doc.GetUnits().GetFormatOptions(p_specTypeId).GetUnitTypeId();
            return null;
        }

        /// <summary>
        /// Gets a label describing the kind of value a parameter holds.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns>The label as a string.</returns>
        public static string GetDisplayString(this Parameter param, bool AsSpecType, bool OnlyValue)
        {
            if (param == null) return null;
            ForgeTypeId ft = param.Definition.GetDataType();
            switch (param.StorageType)
            {
                case StorageType.Double:
                    // AsSpecType picks the spec's default unit. Otherwise the unit comes from the
                    // owning document's formatting for that spec.
                    return GetDisplayLabel(AsSpecType ? GetDefaultUnit(ft) : ft.GetDocumentUnitTypeId(param.Element.Document), OnlyValue);
                case StorageType.ElementId:
                    return StringTable.TagIdentifier();
                case StorageType.Integer:
                    if (IsYesNoParameter(param)) return StringTable.TagYesNo();
                    if (IsTextParameter(param)) return StringTable.TagTrueFalse();
                    // An integer parameter with no value string gets an empty label instead of the
                    // integer tag.
                    if (string.IsNullOrEmpty(param.AsValueString())) return string.Empty;
                    return StringTable.TagInteger();
                case StorageType.String:
                    if (ft.NameEquals(SpecTypeId.String.MultilineText))
                        return StringTable.TagMultiline();
                    if (ft.NameEquals(SpecTypeId.String.Url))
                        return StringTable.TagUrl();
                    return StringTable.TagString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Gets the label of the unitType.
        /// </summary>
        /// <param name="p_unitTypeId"></param>
        /// <returns></returns>
        public static string GetUnitTypeName(this ForgeTypeId p_unitTypeId)
        {
            if (UnitIdsByNameCache == null) LoadUnitTypes();
            if (UnitIdsByNameCache.ContainsValue(p_unitTypeId))
                return UnitIdsByNameCache.Where(d => d.Value == p_unitTypeId).FirstOrDefault().Key;
            return null;
        }
        /// <summary>
        /// Gets the unit of a parameter.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static string GetParameterUnitTypeName(this Parameter p)
        {
            // Only double parameters carry a unit. All other storage types give null.
            if (p.StorageType == StorageType.Double)
                return GetUnitTypeName(p.GetUnitTypeId());
            return null;
        }

        #endregion
        #region ElementId
        /// <summary>
        /// Converts a Revit ElementId to a long value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static long GetIntegerId(this ElementId value)
        {
            return value.IntegerValue;
        }
        #endregion
        #region tagReference

        public static string GetLabelOrDefault(this OptionalFlag ppr, ILabelled Settings = null)
        {
            if (ppr == null)
            {
                Logger.DebugAdd(StringTable.EmptyRecord());
                return null;
            }
            if (!string.IsNullOrWhiteSpace(Settings?.Name)) return Settings.Name;
            else return StringTable.DraftingViewPrefix() + ppr.Key;
        }
        public static LineSegment NormalizeCurveDirection(this IPivotBinding planeOrSection, ConfigRoot Settings)
        {
            if (planeOrSection is null)
            {
                Logger.DebugAdd(string.Format(StringTable.PlaneSkipped(), planeOrSection?.Id));
                return null;
            }
            LineSegment line = planeOrSection.Pivot as LineSegment;
            if (line == null)
            {
                Logger.DebugAdd(string.Format(StringTable.LineIssue(), planeOrSection.Id));
                return null;
            }
            // A line whose end heights differ by no more than Settings.Ratio counts as flat and is
            // rejected.
            if (Math.Abs(line.First.Z - line.Second.Z) <= Settings.Ratio)
            {
                Logger.DebugAdd(string.Format(StringTable.NotSectionBasic(), planeOrSection.Id));
                return null;
            }
            // The line is reversed so that First is always the lower end. For example, Z values 10
            // to 2 become 2 to 10, and a warning is logged.
            if (line.First.Z > line.Second.Z)
            {
                Logger.WarningAdd(string.Format(StringTable.UpsideDown(), planeOrSection.Id));
                line = GeometryExtensions2.Reverse(line);
            }
            return line;
        }
        /// <summary>
        /// Returns the matching View instance provided the referencing tag input.
        /// </summary>
        /// <param name="ppr"></param>
        /// <param name="doc"></param>
        /// <returns>The matching View instance. A Calling View, Drafting View or Sheet</returns>
        public static View FindMatchingView(this StyleInfo ppr, Document doc)
        {
            if (string.IsNullOrWhiteSpace(ppr.Name10))
                return null;
            List<View> viewCollection = new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .Cast<View>()
                .ToList();
            // Internal and browser views are excluded so that only real views can match by name.
            viewCollection.RemoveAll(v => v.ViewType == ViewType.Internal || v.ViewType == ViewType.ProjectBrowser || v.ViewType == ViewType.SystemBrowser);

            View v1 = null;
            if (viewCollection is object && viewCollection.Count > 0)
                // Check callouts, elevations, sections, 3D and drafting views
                v1 = viewCollection.Find(v => v.Name.Equals(ppr.Name10));
            if (v1 is object) return v1;

            // Sheets are searched only when no view name matched. Sheets match by sheet number,
            // not by name.
            viewCollection = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewSheet))
                .Cast<View>()
                .ToList();
            string findString = ppr.Name10;
            // Finally checking the drawings
            if (!findString.StartsWith(StringTable.SheetPrefix()))
                findString = string.Format(StringTable.SheetSearchFormat(), findString);
            v1 = viewCollection.Find(e => e is ViewSheet && ((ViewSheet)e).SheetNumber.Equals(findString));
            return v1;
        }

        public static BoundingBoxXYZ GetBoundingBox2(this IEnumerable<Element> allElements, XYZ CenterPoint,
            double Width, double Height, double Depth)
        {
            return GetOrientedBoundingBox(allElements, CenterPoint, XYZ.BasisZ, Width, Height, Depth);
        }

        public static BoundingBoxXYZ GetElementBoundingBox(this Element element, XYZ CenterPoint,
            double Width, double Height, double Depth)
        {
            return GetBoundingBox2(new List<Element>() { element }, CenterPoint, Width, Height, Depth);
        }

        /// <summary>
        /// Gets a boundingBoxXYZ from a list of Revit elements or returns null in case of any error. 
        /// </summary>
        /// <returns></returns>
        public static BoundingBoxXYZ GetOrientedBoundingBox(this IEnumerable<Element> allElements, XYZ CenterPoint,
            XYZ InNormal, double Width, double Height, double Depth)
        {
            if (allElements == null || !allElements.Any())
            {
                Logger.DebugAdd(StringTable.NoElements());
                return null;
            }

            if (InNormal is null || CenterPoint is null)
            {
                Logger.DebugAdd(StringTable.CenterNormalNull());
                return null;
            }

            // Near-zero vectors cannot be normalized into a valid basis, so they are rejected
            // first.
            if (InNormal.GetLength() < 1e-06
                || CenterPoint.GetLength() < 1e-06)
            {
                Logger.DebugAdd(StringTable.CenterNormalZero());
                return null;
            }
            InNormal = InNormal.Normalize();
            // CenterPoint is treated as a direction here, not a location. After normalizing, it
            // becomes the X axis of the plane through the origin.
            CenterPoint = CenterPoint.Normalize();

            // The two axes must be perpendicular within 1e-6, or the plane basis would be invalid.
            if (Math.Abs(InNormal.DotProduct(CenterPoint)) > 1e-06)
            {
                Logger.DebugAdd(StringTable.CenterNormalInvalid());
                return null;
            }
            Plane sectionPla = Plane.CreateByOriginAndBasis(XYZ.Zero, CenterPoint, InNormal);
            Frame2 frame = ElementConverters.ToFrameData(sectionPla);

            Matrix4x4 matrix = GeometryFactory.FrameToMatrix(frame);

            Transform TransformToRevit = ElementConverters.ToTransform(matrix);

            // The elements are measured in the plane's local frame. The transform is then
            // reattached so the box is oriented in the model.
            BoundingBoxXYZ bbModelSection = GetCombinedBoundingBox(allElements, TransformToRevit.Inverse);
            bbModelSection.Transform = TransformToRevit;
            // The margins are given in display units and converted to internal length before they
            // are applied.
            Depth = ElementConverters.ToInternalUnits(Depth, SpecTypeId.Length);
            Width = ElementConverters.ToInternalUnits(Width, SpecTypeId.Length);
            Height = ElementConverters.ToInternalUnits(Height, SpecTypeId.Length);
            // Width pads both X and Y on each side. Height extends below the box and Depth extends
            // above it. For example, with Width 1, Height 2 and Depth 3, Min Z drops by 2 and Max
            // Z rises by 3.
            bbModelSection.Min = new XYZ(bbModelSection.Min.X - Width, bbModelSection.Min.Y - Width, bbModelSection.Min.Z - Height);
            bbModelSection.Max = new XYZ(bbModelSection.Max.X + Width, bbModelSection.Max.Y + Width, bbModelSection.Max.Z + Depth);
            return bbModelSection;
        }

        public static ViewDetailLevel ToViewDetailLevel(this Priority vdl)
        {
            // This is a direct cast, so the Priority values must line up numerically with
            // ViewDetailLevel.
            return (ViewDetailLevel)vdl; 
        }

        public static ViewFamilyType FindViewFamilyType(this Document doc, ViewFamily viewFamily)
        {
            // Returns the first family type of the requested family, or null if the document has
            // none.
            return new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .FirstOrDefault(vft => vft.ViewFamily == viewFamily);
        }

        public static Solid GetViewSolid(this View v, bool createBoundaryForView3D = false)
        {
            if (v is null) return null;
            //Get crop boundary
            Solid cropBoundary = v.GetCropRegionSolid(createBoundaryForView3D);

            // Check for 3D view and adjust boundary
            if (v is View3D)
            {
                View3D view3D = (View3D)v;
                // A section box is used only while it is active in the view.
                Solid sectionBox = view3D.IsSectionBoxActive ? ElementConverters.ToSolid(view3D.GetSectionBox(), null) : null;
                //See if boundries overlap
                if (cropBoundary == null)  //There was no crop, return section box
                    cropBoundary = sectionBox;
                else if (sectionBox != null) //There was some crop, intersect section box with crop
                    BooleanOperationsUtils.ExecuteBooleanOperationModifyingOriginalSolid(cropBoundary,
                        sectionBox, BooleanOperationsType.Intersect); //No else statement, just return crop
            }
            return cropBoundary;
        }
        private static Solid GetCropRegionSolid(this View v, bool createBoundaryForView3D)
        {
            if (v.CropBoxActive) //There is some crop
            {
                ViewCropRegionShapeManager vsm = v.GetCropRegionShapeManager();
                IList<CurveLoop> clo = vsm.GetCropShape();
                if (clo is null || clo.Count == 0) return null;
                // The crop curves are moved onto the plane at the start of the view's depth line.
                // They are then extruded along that line for its full length.
                Line viewNormal = GetViewSectionLine(v);
                Plane pl = Plane.CreateByNormalAndOrigin(viewNormal.Direction, viewNormal.GetEndPoint(0));
                // Tessellation turns arcs into straight chords, so the crop solid follows a
                // polygonal approximation of the crop shape.
                List<List<XYZ>> crv1 = clo.Select(c => c.TessellateCurveLoop()).ToList();
                //Adjust height
                foreach (List<XYZ> ptc in crv1)
                {
                    for (int i = 0; i < ptc.Count; i++)
                    {
                        ptc[i] = PointTransforms.ProjectPointOntoPlane(ptc[i], pl);
                    }
                }
                // Each point list is rebuilt as straight segments. The index (i + 1) % Count joins
                // the last point back to the first, so every loop is closed.
                clo = crv1.Select(x => CurveLoop.Create(Enumerable.Range(0, x.Count).Select(i => (Curve)Line.CreateBound(x[i], x[(i + 1) % x.Count])).ToList())).ToList();
                return GeometryCreationUtilities.CreateExtrusionGeometry(clo, viewNormal.Direction, viewNormal.Length);
            }
            else //return default 
            {
                // With no active crop, a default solid is built only when requested, and only for
                // plan, section and 3D views.
                return createBoundaryForView3D ? v.GetPlanOrSectionSolid() : null;
            }
        }
        private static Solid GetPlanOrSectionSolid(this View v)
        {
            //Decide what default solid to return
            ViewPlan vp = v as ViewPlan;
            if (vp != null) //return a wide box between the plan elevations
            {
                // A plan gets a box that spans LargeValueThreshold horizontally, bounded by the
                // plan's lower and upper elevations.
                PairHolder<double, double> minmaxZ = GetPlanViewElevations(vp);
                BoundingBoxXYZ bb = new BoundingBoxXYZ()
                {
                    Min = new XYZ(-LargeValueThreshold, -LargeValueThreshold, minmaxZ.First),
                    Max = new XYZ(LargeValueThreshold, LargeValueThreshold, minmaxZ.Second)
                };
                return ElementConverters.ToSolid(bb, null);
            }
            ViewSection vs = v as ViewSection;
            if (vs is object)
            {
                Line viewNormal = GetViewSectionLine(v);
                Plane pl = Plane.CreateByNormalAndOrigin(viewNormal.Direction, viewNormal.GetEndPoint(0));

                // A section starts from a very large box that is cut by two half-spaces. The
                // half-spaces face each other at the near and far ends of the depth line, leaving
                // the slab between them.
                Solid half = CreateUnboundedSolid();
                BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(half, pl);
                Plane plFar = Plane.CreateByNormalAndOrigin(-viewNormal.Direction, viewNormal.GetEndPoint(1));
                BooleanOperationsUtils.CutWithHalfSpaceModifyingOriginalSolid(half, plFar);
                return half;
            }
            if (v is View3D)
            {
                // A 3D view without crop or section box gets the large fallback box as its region.
                return CreateUnboundedSolid();
            }
            return null;
        }
        private static Solid CreateUnboundedSolid()
        {
            BoundingBoxXYZ bb = CreateFallbackBox();
            return ElementConverters.ToSolid(bb, null);
        }
        #endregion
    }
}
