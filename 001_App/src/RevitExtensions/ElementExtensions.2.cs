using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Diagnostics;
using Options;
using Mapping;
using Extensions;
using Resources;
using Categorization;
using Shared.Codes;
using App.Contracts3;
using App.Curves;
using App.Graph2;
using App.Model.Records;
using Annotations3;
using Model.Ports;
using Model.Groups;
using Geometry.Spline;
using Text;

namespace RevitExtensions 
{
    public static partial class ElementExtensions
    {
        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.Material material, CodeB code, ConfigRoot config = null)
        {
            switch(code)
            {
                case CodeB.Code1:
                    return typeof(ExtendedRecord);
                case CodeB.Code2:
                    return typeof(IAnalysisBase);
                case CodeB.Code4:
                case CodeB.Code5:
                    return typeof(Node);
                default:
                    return null;
            }
        }

        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.Family family, CodeB code, ConfigRoot config = null)
        {
            return typeof(TextValueList);
        }

        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.CurveElement curveElement, CodeB code, ConfigRoot config = null)
        {
            return typeof(ISpan);
        }

        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.AssemblyInstance assembly, CodeB code, ConfigRoot config = null)
        {
            return typeof(GroupList);
        }

        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.FilledRegion region, CodeB code, ConfigRoot config = null)
        {
            return typeof(StyleInfo);
        }

        public static Type GetAssociatedType(this global::Autodesk.Revit.DB.ParameterElement parameterElement, CodeB code, ConfigRoot config = null)
        {
            return typeof(DocumentInfo);
        }

        private static Type GetAssociatedType(this global::Autodesk.Revit.DB.Element element, CodeB code, ConfigRoot config = null)
        {
            return null;
        }

        public static ForgeTypeId GetDefaultUnit(this global::Autodesk.Revit.DB.ForgeTypeId spec)
        {
            // A spec that cannot be measured has no unit, so the result is null.
            if (!UnitUtils.IsMeasurableSpec(spec)) return null;

            var rd = UnitUtils.GetValidUnits(spec);

            // Units are chosen in priority order: first a directly supported unit, then a mapped
            // substitute, then a rounded feet or inch unit, and finally General with a warning.
            // Within each stage, the first match in the order returned by GetValidUnits wins.
            foreach (ForgeTypeId unit in rd)
            {
                if (SupportedUnits.Contains(unit))
                    return unit;
            }

            foreach (var key in rd)
            {
                if (forgeTypeMap.ContainsKey(key))
                    return forgeTypeMap[key];
            }

            // Matching is done on lower-cased TypeId substrings, so the test does not depend on
            // the casing of the identifier.
            List<ForgeTypeId> roundUnits = rd.Where(x =>
                x.TypeId.ToLower().Contains("round") &&
                (x.TypeId.ToLower().Contains("feetdfractionalinches") ||
                 x.TypeId.ToLower().Contains("inches"))).ToList();
            if (roundUnits.Count > 0)
            {
                var rdUnit = roundUnits.First();
                Logger.Info(String.Concat(StringTable.UnitMessagePrefix(), LabelUtils.GetLabelForSpec(spec), StringTable.UnitMessageMiddle(), LabelUtils.GetLabelForUnit(rdUnit), StringTable.UnitMessageSuffix()));
                return rdUnit;
            }
            Logger.Warn(String.Concat(StringTable.UnitMessagePrefix(), LabelUtils.GetLabelForSpec(spec), StringTable.UnitFallbackSuffix()));
            return UnitTypeId.General;
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<Solid> solids, Transform transform = null)
        {
            // Solids with no faces or with near-zero volume are dropped, because they add no
            // extent and would only distort the box. If nothing is left, or the input is null, the
            // result is null rather than an empty box.
            solids = solids?.Where(solid => solid != null && solid.Faces.Size > 0 && solid.Volume > 1E-09).ToList();
            if (solids == null || !solids.Any()) return null;

            // The extremes start at MaxValue and MinValue so that the first value seen always
            // replaces them.
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;

            foreach (var solid in solids)
            {
                Solid curSolid = solid;
                if (transform != null)
                {
                    // Each solid is transformed before its box is taken, which gives a tighter fit
                    // than transforming an already aligned box.
                    curSolid = SolidUtils.CreateTransformed(solid, transform);
                }
                BoundingBoxXYZ bbxyz = curSolid.GetBoundingBox();
                XYZ min = bbxyz.Min;
                XYZ max = bbxyz.Max;
                // The box from GetBoundingBox is expressed relative to its own Transform, so only
                // the origin is added here, which assumes the transform carries no rotation. For
                // example, Min (0,0,0) with origin (5,2,1) becomes (5,2,1) in model space.
                XYZ tOrigin = bbxyz.Transform.Origin;

                minX = Math.Min(minX, (min.X + tOrigin.X));
                minY = Math.Min(minY, (min.Y + tOrigin.Y));
                minZ = Math.Min(minZ, (min.Z + tOrigin.Z));
                maxX = Math.Max(maxX, (max.X + tOrigin.X));
                maxY = Math.Max(maxY, (max.Y + tOrigin.Y));
                maxZ = Math.Max(maxZ, (max.Z + tOrigin.Z));
            }

            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            ret.Min = new XYZ(minX, minY, minZ);
            ret.Max = new XYZ(maxX, maxY, maxZ);

            return ret;
        }

        public static Outline ComputeBoundingBox(this List<Outline> outlines)
        {
            if (outlines == null || !outlines.Any())
            {
                Logger.Warn(StringTable.EmptyOutlineListMessage());
                return null;
            }

            // The copy keeps the first outline intact, and AddPoint then grows the copy to include
            // each later outline's two corners.
            Outline union = new Outline(outlines[0]);
            foreach (Outline outline in outlines.Skip(1))
            {
                union.AddPoint(outline.MinimumPoint);
                union.AddPoint(outline.MaximumPoint);
            }
            return union;
        }

        /// <summary>
        /// An empty sequence is not null, so it still yields a box with Min at MaxValue and Max at
        /// MinValue. Callers have to treat such an inverted box as empty.
        /// </summary>
        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<XYZ> points)
        {
            if (points == null) return null;

            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue, maxZ = double.MinValue;

            foreach (XYZ point in points)
            {
                if (point.X < minX)
                    minX = point.X;
                if (point.X > maxX)
                    maxX = point.X;
                if (point.Y < minY)
                    minY = point.Y;
                if (point.Y > maxY)
                    maxY = point.Y;
                if (point.Z < minZ)
                    minZ = point.Z;
                if (point.Z > maxZ)
                    maxZ = point.Z;
            }

            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            ret.Min = new XYZ(minX, minY, minZ);
            ret.Max = new XYZ(maxX, maxY, maxZ);
            return ret;
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this IEnumerable<BoundingBoxXYZ> boxes)
        {
            // Boxes are reduced to their corner points so that the point overload can do the
            // union. Any Transform on the incoming boxes is handled inside GetCorners, not here.
            return boxes.SelectMany(bbxyz => GetCorners(bbxyz)).ComputeBoundingBox();
        }

        public static BoundingBoxXYZ ComputeBoundingBox(this View view)
        {
            if (view == null) return null;

            // 3D and section views take their extent from the view's solid. Other views use the
            // crop box, or the large fallback box when cropping is off.
            if (view is View3D || view is ViewSection)
            {
                Solid solid = GetViewSolid(view, false);
                return solid?.GetBoundingBox() ?? CreateFallbackBox();
            }

            BoundingBoxXYZ cropBB = view.GetCropBoundingBox() ?? CreateFallbackBox();
            if (view is ViewPlan plan)
            {
                // Plan views replace the crop box's Z range with the view's elevation range,
                // because the crop box does not bound height in a meaningful way.
                PairHolder<double, double> range = GetPlanViewElevations(plan);
                cropBB.Min = new XYZ(cropBB.Min.X, cropBB.Min.Y, range.First);
                cropBB.Max = new XYZ(cropBB.Max.X, cropBB.Max.Y, range.Second);
            }

            return cropBB;
        }

        private static BoundingBoxXYZ GetCropBoundingBox(this View source)
        {
            View view = source;

            // Crop box corners are local to the view, so they are mapped through the crop box's
            // Transform into model space before the box is rebuilt.
            if (view.CropBoxActive)
                return new List<XYZ>(GetCorners(view.CropBox).Select(x =>
                    view.CropBox.Transform.OfPoint(x))).ComputeBoundingBox();
            return null;
        }

        private static BoundingBoxXYZ CreateFallbackBox()
        {
            BoundingBoxXYZ ret = new BoundingBoxXYZ();
            // This fallback stands in for an unbounded extent: it is very large in X and Y and
            // limited in Z by the bottom offset.
            ret.Min = new XYZ(-LargeValueThreshold, -LargeValueThreshold, -DefaultBottomOffset);
            ret.Max = new XYZ(LargeValueThreshold, LargeValueThreshold, DefaultBottomOffset);
            return ret;
        }

        public static BoundingBoxXYZ TransformBoundingBox(this BoundingBoxXYZ box, Transform transform)
        {
            if (box == null) return null;

            // A new box is built so that the caller's box is never modified. Its own Transform is
            // applied first, which brings Min and Max into model coordinates.
            BoundingBoxXYZ ret = new BoundingBoxXYZ { Min = box.Min, Max = box.Max };

            Transform t = box.Transform ?? Transform.Identity;
            if (!t.IsIdentity)
            {
                ret.Min = t.OfPoint(ret.Min);
                ret.Max = t.OfPoint(ret.Max);
            }

            // When there is no extra transform, the result is just the box in model coordinates.
            if (transform == null || transform.IsIdentity)
                return ret;

            double minX = ret.Min.X;
            double minY = ret.Min.Y;
            double minZ = ret.Min.Z;

            double maxX = ret.Max.X;
            double maxY = ret.Max.Y;
            double maxZ = ret.Max.Z;

            // All eight corners are mapped, because a rotation can move any corner to become the
            // new extreme. For example, a 45 degree turn of a unit square widens X to about 1.414.
            XYZ pt0 = new XYZ(minX, minY, minZ);
            XYZ pt1 = new XYZ(minX, maxY, minZ);
            XYZ pt2 = new XYZ(minX, minY, maxZ);
            XYZ pt3 = new XYZ(minX, maxY, maxZ);
            XYZ pt4 = new XYZ(maxX, minY, minZ);
            XYZ pt5 = new XYZ(maxX, maxY, minZ);
            XYZ pt6 = new XYZ(maxX, minY, maxZ);
            XYZ pt7 = new XYZ(maxX, maxY, maxZ);

            List<XYZ> points = new List<XYZ>
            {
                pt0, pt1, pt2, pt3, pt4, pt5, pt6, pt7
            };
            List<XYZ> transformedPoints = points.Select(x => transform.OfPoint(x)).ToList();

            double minProjX = transformedPoints.OrderBy(x => x.X).First().X;
            double minProjY = transformedPoints.OrderBy(x => x.Y).First().Y;
            double minProjZ = transformedPoints.OrderBy(x => x.Z).First().Z;
            double maxProjX = transformedPoints.OrderByDescending(x => x.X).First().X;
            double maxProjY = transformedPoints.OrderByDescending(x => x.Y).First().Y;
            double maxProjZ = transformedPoints.OrderByDescending(x => x.Z).First().Z;
            ret.Min = new XYZ(minProjX, minProjY, minProjZ);
            ret.Max = new XYZ(maxProjX, maxProjY, maxProjZ);
            return ret;
        }

        public static HashSet<BuiltInCategory> GetCategories(this TextValueList list, bool caseSensitive = true)
        {
            // Names that don't match any category map to INVALID, and the HashSet keeps at most
            // one of them. A null list or null Values gives null, not an empty set.
            return list?.Values?.Select(x => x.Text.ParseCategory(caseSensitive)).ToHashSet();
        }

        public static HashSet<BuiltInCategory> GetCategories(this IEntity entity, bool caseSensitive = true)
        {
            // An entity whose name is itself a category label maps to just that category.
            // Otherwise its categories come from its runtime type.
            var builtInCategory = entity.GetName().ParseCategory(caseSensitive);
            if (builtInCategory != BuiltInCategory.INVALID)
                return new HashSet<BuiltInCategory>() { builtInCategory };
            else
                return entity.GetType().GetCategories();
        }

        public static HashSet<BuiltInCategory> GetCategories(this Type type)
        {
            HashSet<BuiltInCategory> var = new HashSet<BuiltInCategory>();
            foreach (Type supportedType in CategoriesByType.Keys)
            {
                // The test runs in the assignable-from direction, so a base type or interface
                // collects the categories of every registered type that derives from it.
                if (type.IsAssignableFrom(supportedType))
                {
                    foreach (BuiltInCategory bic in CategoriesByType[supportedType])
                        var.Add(bic);
                }
            }
            return var;
        }

        /// <summary>
        /// Lookup is a linear scan of the label dictionary. If several categories share a label,
        /// the first one found wins. No match returns INVALID.
        /// </summary>
        public static BuiltInCategory ParseCategory(this string name, bool caseSensitive = true)
        {
            var bic = GetCategoryLabels();
            if (caseSensitive)
            {
                if (bic.ContainsValue(name))
                {
                    var kvp = bic.FirstOrDefault(x => x.Value == name);
                    return kvp.Key;
                }
            }
            else
            {
                // A null name becomes a null lower-case string, which never equals any label, so
                // the result is INVALID.
                string lwName = name?.ToLower();
                foreach (var kvp in bic)
                {
                    if (kvp.Value.ToLower() == lwName)
                        return kvp.Key;
                }
            }

            return BuiltInCategory.INVALID;

        }

        public static BuiltInCategory ParseCategory(this ISpan span, bool caseSensitive = true)
        {
            return span?.Begin.ParseCategory(caseSensitive) ?? BuiltInCategory.INVALID;
        }

        public static BuiltInCategory ParseCategory(this TextValue textValue, bool caseSensitive = true)
        {
            return textValue?.Text.ParseCategory(caseSensitive) ?? BuiltInCategory.INVALID;
        }

        public static ControlFrame ConvertCableTray(this CableTray cableTray, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            INodeInfo dimension = cableTray.GetConnectorSize(config);
            if (dimension != null)
            {
                // The size is passed as dynamic, so the overload is picked at run time from the
                // actual type of the size.
                return FeatureFactory.xcafb1e8240b18c47((dynamic)dimension, 0, 0);
            }
            else
            {
                return null;
            }
        }

        public static CurveSample BuildCableTrayDescription(this CableTray cableTray, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            ControlFrame cableTrayWidth = cableTray.ConvertCableTray(config);
            // If the tray has no connector size, the width is null and is passed on as it is.
            return FeatureFactory.CreateSegment(new Node(), cableTrayWidth, StringTable.Text010());
        }

        public static CategorySet CreateBoundParameterCategorySet(this Document document)
        {
            CategorySet categories = document.Application.Create.NewCategorySet();
            foreach (Category cat in document.Settings.Categories)
            {
                // Only categories that accept bound parameters are included, because binding a
                // parameter to any other category is not allowed.
                if (cat.AllowsBoundParameters)
                    categories.Insert(cat);
            }

            return categories;
        }

        public static Dictionary<BuiltInCategory, string> GetCategoryLabels()
        {
            // The labels are built lazily on first use. There is no locking, so concurrent first
            // calls may each rebuild the dictionary.
            if (CategoryNames == null) 
                InitializeCategoryLabels();
            return CategoryNames;
        }

        private static void InitializeCategoryLabels()
        {
            CategoryNames = new Dictionary<BuiltInCategory, string>();
            foreach (ElementCategory category in Enum.GetValues(typeof(ElementCategory)))
            {
                // Names that do not parse to a valid BuiltInCategory give the default value and
                // are skipped. Two names that map to the same category would make Add throw.
                BuiltInCategory enumVal = Logger.ParseEnum<BuiltInCategory>(category.ToString());
                if (enumVal != default(BuiltInCategory))
                    CategoryNames.Add(enumVal, MemberExtensions.ToEnumDisplayName(category, false));
            }
        }

        public static string GetCategoryLabel(this BuiltInCategory category)
        {
            var bic = GetCategoryLabels();
            foreach (var kvp in bic)
            {
                if (kvp.Key == category)
                    return kvp.Value;
            }

            return null;
        }
    }
}
