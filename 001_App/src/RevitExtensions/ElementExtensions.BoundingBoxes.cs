/*
 * Extension helpers for Revit elements and related records. They resolve tagged hosts, remove
 * duplicate elements, collect id sets by category, label parameter value kinds and find views or
 * sheets by name. They also orient section lines upward, build padded section boxes around element
 * groups and fit a plane to a truss outline. Most helpers log through Logger and return null when
 * their input is unusable, so callers must check for null. The box builders chain together:
 * GetElementBoundingBox wraps GetBoundingBox2, which calls GetOrientedBoundingBox with the Z axis
 * as the normal.
 */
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
            // When the tag has no space, the list holds a single null id rather than being empty.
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
            // Logs the unsupported runtime type and returns null instead of an empty sequence, so
            // callers must test for null.
            Logger.DebugAdd(StringTable.GetCachedText466() + st.GetType().FullName + StringTable.TagTypeNotSupported());
            return null;
        }
        #endregion
        #region geometry
        #endregion
        #region distinct
        public static List<Element> DistinctByDocumentAndId(this List<Element> list)
        {
            // Holds the keys seen so far. Add returns false for a repeat, so the first occurrence
            // of each document and id pair wins and input order is kept.
            HashSet<string> set = new HashSet<string>();
            List<Element> distinctList = new List<Element>();
            foreach (Element e in list)
            {
                // The type test also drops null entries before GetUniqueKey reads their Document.
                if (e is Element && set.Add(e.GetUniqueKey()))
                {
                    distinctList.Add(e);
                }
            }
            return distinctList;
        }
        private static string GetUniqueKey(this Element e)
        {
            // The key combines the document path with the integer id, so equal ids from different
            // documents stay distinct.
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
            // Only placed instances are collected here; element types in the category are
            // excluded.
            IEnumerable<Element> elements = new FilteredElementCollector(doc)
                .OfCategory(bic)
                .WhereElementIsNotElementType();
            return GetParameterIdsByType(elements);
        }
        public static HashSet<long> GetCategoryIds(this Document doc, BuiltInCategory bic, bool ElementType = false)
        {
            // Type elements and instances go through different helpers. Types use the per-type
            // parameter id helper, while instances use the helper that gathers both type and
            // instance ids.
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
        #endregion
        #region units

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
                    // For length-like values, AsSpecType picks the spec's default unit; otherwise
                    // the unit set in the parameter's own document is used.
                    return GetDisplayLabel(AsSpecType ? GetDefaultUnit(ft) : ft.GetDocumentUnitTypeId(param.Element.Document), OnlyValue);
                case StorageType.ElementId:
                    return StringTable.TagIdentifier();
                case StorageType.Integer:
                    // Yes/no is tested before the text check, so a yes/no parameter never reaches
                    // the later labels. An integer with no value string gets an empty label.
                    if (IsYesNoParameter(param)) return StringTable.TagYesNo();
                    if (IsTextParameter(param)) return StringTable.TagTrueFalse();
                    if (string.IsNullOrEmpty(param.AsValueString())) return string.Empty;
                    return StringTable.TagInteger();
                case StorageType.String:
                    if (ft.NameEquals(SpecTypeId.String.MultilineText))
                        return StringTable.TagMultiline();
                    if (ft.NameEquals(SpecTypeId.String.Url))
                        return StringTable.TagUrl();
                    return StringTable.TagString();
            }
            // Reached for storage types not listed above, such as None.
            return string.Empty;
        }

        #endregion
        #region ElementId
        #endregion
        #region tagReference

        public static string GetLabelOrDefault(this OptionalFlag ppr, ILabelled Settings = null)
        {
            if (ppr == null)
            {
                Logger.DebugAdd(StringTable.EmptyRecord());
                return null;
            }
            // A non-blank name from Settings overrides the generated prefix plus key.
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
            // Lines whose end heights differ by no more than Settings.Ratio count as horizontal
            // and are rejected.
            if (Math.Abs(line.First.Z - line.Second.Z) <= Settings.Ratio)
            {
                Logger.DebugAdd(string.Format(StringTable.NotSectionBasic(), planeOrSection.Id));
                return null;
            }
            // When the line starts above its end, it is reversed so the returned line always runs
            // upward. For example, Z 5 to 2 becomes Z 2 to 5.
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
            // A blank name returns null before any collector runs.
            if (string.IsNullOrWhiteSpace(ppr.Name10))
                return null;
            List<View> viewCollection = new FilteredElementCollector(doc)
                .OfClass(typeof(View))
                .Cast<View>()
                .ToList();
            // Internal and browser views are removed so that only real views can match by name.
            viewCollection.RemoveAll(v => v.ViewType == ViewType.Internal || v.ViewType == ViewType.ProjectBrowser || v.ViewType == ViewType.SystemBrowser);

            View v1 = null;
            if (viewCollection is object && viewCollection.Count > 0)
                // Check callouts, elevations, sections, 3D and drafting views
                v1 = viewCollection.Find(v => v.Name.Equals(ppr.Name10));
            if (v1 is object) return v1;

            // Sheets are searched only when no view name matched.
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
            // Uses the global Z axis as the normal, so CenterPoint must be horizontal to pass the
            // perpendicular check.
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

            // Both vectors must be non-zero before they are normalized, so a CenterPoint at the
            // origin is rejected.
            if (InNormal.GetLength() < 1e-06
                || CenterPoint.GetLength() < 1e-06)
            {
                Logger.DebugAdd(StringTable.CenterNormalZero());
                return null;
            }
            InNormal = InNormal.Normalize();
            // Only the direction of CenterPoint is used after this step; its position is
            // discarded.
            CenterPoint = CenterPoint.Normalize();

            // Plane.CreateByOriginAndBasis needs orthogonal unit bases, so vectors that are not
            // perpendicular within 1e-06 are rejected here.
            if (Math.Abs(InNormal.DotProduct(CenterPoint)) > 1e-06)
            {
                Logger.DebugAdd(StringTable.CenterNormalInvalid());
                return null;
            }
            // CenterPoint becomes the plane's X basis and InNormal its Y basis. For example,
            // (3,0,0) with BasisZ gives X (1,0,0), Y (0,0,1) and normal (0,-1,0).
            Plane sectionPla = Plane.CreateByOriginAndBasis(XYZ.Zero, CenterPoint, InNormal);
            Frame2 frame = ElementConverters.ToFrameData(sectionPla);

            Matrix4x4 matrix = GeometryFactory.FrameToMatrix(frame);

            Transform TransformToRevit = ElementConverters.ToTransform(matrix);

            // The elements are measured in the plane's local coordinates through the inverse
            // transform. Assigning the transform afterwards places the box back in the model.
            BoundingBoxXYZ bbModelSection = GetCombinedBoundingBox(allElements, TransformToRevit.Inverse);
            bbModelSection.Transform = TransformToRevit;
            // The padding values pass through ConvertFromInternal before they are applied to the
            // box.
            Depth = ElementConverters.ConvertFromInternal(Depth, SpecTypeId.Length);
            Width = ElementConverters.ConvertFromInternal(Width, SpecTypeId.Length);
            Height = ElementConverters.ConvertFromInternal(Height, SpecTypeId.Length);
            // Width pads both X and Y on each side, Height extends below and Depth extends above.
            // For example, min (0,0,0) and max (2,1,4) with padding 0.5, 1 and 3 become
            // (-0.5,-0.5,-1) and (2.5,1.5,7).
            bbModelSection.Min = new XYZ(bbModelSection.Min.X - Width, bbModelSection.Min.Y - Width, bbModelSection.Min.Z - Height);
            bbModelSection.Max = new XYZ(bbModelSection.Max.X + Width, bbModelSection.Max.Y + Width, bbModelSection.Max.Z + Depth);
            return bbModelSection;
        }

        public static ViewDetailLevel ToViewDetailLevel(this Priority vdl)
        {
            // The cast maps by underlying integer value, so the Priority members must share
            // ViewDetailLevel's numbering.
            return (ViewDetailLevel)vdl; 
        }

        #endregion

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
            // Passing a null Settings is allowed; EnsureRoot supplies the settings whose Ratio is
            // used as the tolerance below.
            Settings = ModelExtensions.EnsureRoot(Settings);
            List<Vector3D> consolidated = new List<Vector3D>();
            foreach (Curve c in tr.Curves)
            {
                // The points of all curves are appended in the truss's curve order with no
                // deduplication, so shared endpoints appear twice.
                consolidated.AddRange(c.Tessellate().Select(pt => (Vector3D)pt));
            }

            // The closed-loop test and the plane fit use the same Ratio tolerance, so an open
            // outline yields null instead of a pose.
            if (!GeometryExtensions3.IsClosedLoop(consolidated, Settings.Ratio))
            {
                Logger.DebugAdd(StringTable.NotClosedProfile());
                return null;
            }
            else
                return GeometryExtensions.FitPlane(consolidated, Settings.Ratio);
        }
    
    }
}
