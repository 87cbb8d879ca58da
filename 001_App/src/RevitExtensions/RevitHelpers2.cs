/*
 * Static helpers that build Revit geometry, parameters, views, sheets and viewports. Parameter
 * creation starts in CreateParameter, which resolves a spec type and categories. It then hands off
 * to CreateParameterInFile, which writes to the configured shared parameter file, or to
 * CreateSharedParameter, which uses a temporary one; both bind through ToBindableCategorySet. View
 * helpers chain as well: CreateOrientedView computes a camera and crop and delegates to
 * CreatePerspectiveView, and CreateSectionFromLine places a marker through CreateElevationMarker.
 * CreateModelCurve picks its plane through CreatePlaneFromLine and GetOrCreateSketchPlane, and as
 * the Revit API requires, methods that create or change elements need an open transaction.
 */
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

        /// <summary>
        /// Builds a section-style box centred on the line's midpoint. Its local X axis runs along
        /// the line, its Y axis is world up and its Z axis is the horizontal perpendicular. Offset
        /// and depth set the local Y range, height sets the Z range from 0, and margin pads X at
        /// both ends and Y on both sides. For a line of length 10 with margin 1, offset 2 and depth
        /// 3, X spans -6 to 6 and Y spans 1 to 6.
        /// </summary>
        public static BoundingBoxXYZ CreateLineBoundingBox(Line line, double offset, double depth, double margin = 0, double height = 15)
        {
            BoundingBoxXYZ box = new BoundingBoxXYZ();
            double length = line.Length + margin * 2;
            double maxY = offset + depth + margin;
            double minY = offset - margin;
            box.Enabled = true;
            box.Max = new XYZ(length / 2, maxY, height);
            box.Min = new XYZ(-length / 2, minY, 0);
            // The line must not be vertical, because its direction crossed with world Z would then
            // be the zero vector and the frame would have no third axis.
            XYZ direction = (line.GetEndPoint(1) - line.GetEndPoint(0)).Normalize();
            XYZ up = XYZ.BasisZ;
            // For a line running along +X, X × Z gives -Y, so the box's local Z axis points toward
            // -Y.
            XYZ viewDirection = direction.CrossProduct(up);
            Transform transform = Transform.Identity;
            XYZ midPoint = line.Evaluate(0.5, true);
            transform.Origin = midPoint;
            transform.BasisX = direction;
            transform.BasisY = up;
            transform.BasisZ = viewDirection;
            box.Transform = transform;
            return box;
        }

        /// <summary>
        /// Categories whose AllowsBoundParameters is false are dropped without a message, so the
        /// set can be smaller than the input or empty.
        /// </summary>
        public static CategorySet ToBindableCategorySet(Document document, IEnumerable<Category> categories)
        {
            CategorySet categorySet = document.Application.Create.NewCategorySet();
            foreach (Category category in categories)
            {
                if (category.AllowsBoundParameters) categorySet.Insert(category);
            }
            return categorySet;
        }

        /// <summary>
        /// Looks for a subcategory of Lines with exactly this name (case-sensitive string
        /// comparison) and creates one only when none exists. Both branches apply the colour and
        /// the projection line weight, so an existing subcategory's settings are overwritten on
        /// every call.
        /// </summary>
        public static Category GetOrCreateSubcategory(this Document document, string name, Color color, int lineWeight = 1)
        {
            Category subcategory = null;
            Category lines = document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            CategoryNameMap subcategories = lines.SubCategories;
            foreach (Category candidate in subcategories)
            {
                if (candidate.Name == name)
                {
                    subcategory = candidate;
                    break;
                }
            }
            if (subcategory == null)
            {
                subcategory = document.Settings.Categories.NewSubcategory(lines, name);
                subcategory.LineColor = color;
                subcategory.SetLineWeight(lineWeight, GraphicsStyleType.Projection);
            }
            else
            {
                subcategory.LineColor = color;
                subcategory.SetLineWeight(lineWeight, GraphicsStyleType.Projection);
            }
            return subcategory;
        }

        /// <summary>
        /// Appends in enumeration order, so the array keeps the input's sequence; an empty input
        /// gives an empty array.
        /// </summary>
        public static CurveArray ToCurveArray(this IEnumerable<Curve> curves)
        {
            CurveArray curveArray = new CurveArray();
            foreach (Curve curve in curves)
            {
                curveArray.Append(curve);
            }
            return curveArray;
        }

        /// <summary>
        /// Joins consecutive points with bound lines, so n points give n - 1 segments, plus one
        /// closing segment from the last point back to the first when close is true. Four points
        /// therefore give four lines when closed. A null list returns null.
        /// </summary>
        public static CurveLoop ToCurveLoop(List<XYZ> points, bool close = true)
        {
            if (points == null) return null;
            CurveLoop loop = new CurveLoop();
            for (int index = 1; index < points.Count; index++)
            {
                loop.Append(Line.CreateBound(points[index - 1], points[index]));
            }
            // With close true, the list should not repeat its first point at the end, since the
            // closing segment would then join two coincident points, which Line.CreateBound
            // rejects.
            if (close) loop.Append(Line.CreateBound(points[(points.Count - 1)], points[0]));
            return loop;
        }

        /// <summary>
        /// Traces the bottom face of the element's bounding box in the active view as a closed
        /// chain of points. It offsets that outline sideways by the given distance and converts the
        /// result to a CurveLoop.
        /// </summary>
        public static CurveLoop GetBoundingCurveLoop(Element element, double offset = 0)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(element.Document.ActiveView);
            // The corners run min/min, min/max, max/max, max/min at Min.Z, which is clockwise seen
            // from above, and the chain is closed by adding the first point again.
            Vector3D first = ElementConverters.XyzToPointData(new XYZ(box.Min.X, box.Min.Y, box.Min.Z));
            Vector3D second = ElementConverters.XyzToPointData(new XYZ(box.Min.X, box.Max.Y, box.Min.Z));
            Vector3D third = ElementConverters.XyzToPointData(new XYZ(box.Max.X, box.Max.Y, box.Min.Z));
            Vector3D fourth = ElementConverters.XyzToPointData(new XYZ(box.Max.X, box.Min.Y, box.Min.Z));
            List<Vector3D> points = new List<Vector3D>();
            points.Add(first);
            points.Add(second);
            points.Add(third);
            points.Add(fourth);
            points.Add(first);
            Polyline outline = GeometryExtensions2.OffsetSideways(GeometryFactory.CreatePointChain(points), offset, (Vector3)null, false, 1e-06, 1e-06);
            return ElementConverters.ToCurveLoop(outline);
        }

        /// <summary>
        /// Resolves specLabel to a ParameterType and checks that every named category exists, then
        /// creates and binds the parameter through one of the two creators. Every failure along the
        /// way is logged and returns null.
        /// </summary>
        public static Definition CreateParameter(Document document, string name, string specLabel, string groupName, bool isInstance, IEnumerable<string> categoryNames, bool useSharedParameterFile, string specPrefix = "")
        {
            List<ParameterType> candidates = new List<ParameterType>();
            ParameterType parameterType;
            // Every ParameterType value is tried, and a value for which GetLabelFor throws is
            // skipped. Several values can share one label, so all matches are kept as candidates.
            foreach (ParameterType candidate in Enum.GetValues(typeof(ParameterType)))
            {
                try
                {
                    if (LabelUtils.GetLabelFor(candidate) == specLabel) candidates.Add(candidate);
                }
                catch
                {
                }
            }
            parameterType = ParameterType.Invalid;
            if (candidates.Count == 0)
            {
                Logger.Error(StringTable.SpecTypeNotFoundPrefix() + specLabel + StringTable.NameSuffix());
                return null;
            }
            else
            {
                if (candidates.Count == 1)
                {
                    parameterType = candidates[0];
                }
                else
                {
                    // When several types share the label, specPrefix picks one. The default
                    // keyword selects the first candidate whose enum name starts with none of four
                    // excluded prefixes. Any other non-blank text selects the first whose enum
                    // name starts with that text. A blank prefix leaves the type Invalid, which is
                    // reported as ambiguous.
                    if (specPrefix == StringTable.DefaultSpecKeyword())
                    {
                        string[] excludedPrefixes = new string[] { StringTable.ExcludedSpecPrefix1(), StringTable.ExcludedSpecPrefix2(), StringTable.ExcludedSpecPrefix3(), StringTable.ExcludedSpecPrefix4() };
                        parameterType = candidates.FirstOrDefault(type => excludedPrefixes.All(prefix => !type.ToString().StartsWith(prefix)));
                    }
                    else if (!string.IsNullOrWhiteSpace(specPrefix))
                        parameterType = candidates.FirstOrDefault(type => type.ToString().StartsWith(specPrefix));
                    if (parameterType == ParameterType.Invalid)
                    {
                        Logger.Error(StringTable.AmbiguousSpecTypeMessage());
                        return null;
                    }
                }
                // Duplicate names are removed first so repeats do not upset the count comparison
                // below; each document category whose name matches exactly is collected.
                List<string> names = categoryNames.Distinct().ToList();
                List<Category> categories = new List<Category>();
                foreach (Category category in document.Settings.Categories)
                {
                    if (names.Any(categoryName => categoryName == category.Name)) categories.Add(category);
                }
                // A count mismatch means some names matched nothing, and those are joined into the
                // error. For names Walls and Dors with only Walls found, the counts are 2 and 1,
                // and Dors is reported.
                if (names.Count != categories.Count)
                {
                    Logger.Error(StringTable.UnknownCategoriesPrefix() + string.Join(StringTable.Text238(), names.Except(categories.Select(category => category.Name))) + StringTable.Text166());
                    return null;
                }
                // With the shared parameter file option, groupName names a definition group in
                // that file. Otherwise it must parse to a built-in parameter group, which is then
                // used for the binding.
                if (useSharedParameterFile)
                    return CreateParameterInFile(document, name, parameterType, groupName, isInstance, categories);
                else
                {
                    BuiltInParameterGroup group = ElementExtensions.ParseParameterGroup(groupName);
                    if (group == BuiltInParameterGroup.INVALID)
                    {
                        Logger.Error(StringTable.UnknownGroupPrefix() + groupName + StringTable.NameSuffix());
                        return null;
                    }
                    return CreateSharedParameter(document, name, parameterType, group, isInstance, categories);
                }
            }
        }

        /// <summary>
        /// Creates or reuses a definition named name in group and binds it to the categories as a
        /// type or instance parameter. A null category list binds to the set from
        /// CreateBoundParameterCategorySet, while an empty non-null list is an error. An existing
        /// SharedParameterElement with the same name and group is reused: if already bound it is
        /// returned with a warning and left as is, otherwise it is bound.
        /// </summary>
        public static Definition CreateSharedParameter(Document document, string name, ParameterType parameterType, BuiltInParameterGroup group, bool isInstance, IEnumerable<Category> categories)
        {
            if (categories != null && !categories.Any())
            {
                Logger.Error(StringTable.ParameterPrefix() + name + StringTable.ParameterSpecSeparator() + ElementExtensions.GetDisplayLabel(parameterType) + StringTable.NoCategoriesMessage());
                return null;
            }
            bool alreadyBound = false;
            IEnumerable<Definition> definitions = from SharedParameterElement element in new FilteredElementCollector(document).OfClass(typeof(SharedParameterElement)) select element.GetDefinition();
            Definition definition = definitions.FirstOrDefault(candidate => candidate.Name == name && ElementExtensions.GetParameterGroup(candidate) == group);
            if (definition != null)
            {
                if (document.ParameterBindings.Contains(definition))
                {
                    Logger.Warn(StringTable.ParameterPrefix() + name + StringTable.ParameterGroupSeparator() + ElementExtensions.GetParameterGroupLabel(group) + StringTable.AlreadyBoundMessage());
                    alreadyBound = true;
                }
                else
                    Logger.Warn(StringTable.ParameterPrefix() + name + StringTable.ParameterGroupSeparator() + ElementExtensions.GetParameterGroupLabel(group) + StringTable.ExistingUnboundMessage());
            }
            else
            {
                // With no existing definition, a fresh one is made in a throwaway file. The
                // configured shared parameter path is saved and pointed at a new empty file, which
                // is used to create a temporary group and the definition. The path is restored
                // before the file is deleted, so the user's setting ends unchanged.
                string originalFile = document.Application.SharedParametersFilename;
                string temporaryFile = Path.GetTempFileName() + StringTable.Text005();
                // The using block creates the file and closes its handle at once, so the file
                // exists, empty, when Revit opens it.
                using (File.Create(temporaryFile)) { }
                document.Application.SharedParametersFilename = temporaryFile;
                definition = document.Application.OpenSharedParameterFile().Groups.Create(StringTable.TemporaryGroupName()).Definitions.Create(new ExternalDefinitionCreationOptions(name, parameterType)) as ExternalDefinition;
                document.Application.SharedParametersFilename = originalFile;
                File.Delete(temporaryFile);
            }
            if (!alreadyBound)
            {
                CategorySet categorySet = categories == null ? ElementExtensions.CreateBoundParameterCategorySet(document) : ToBindableCategorySet(document, categories);
                // isInstance false gives a type binding, true an instance binding.
                Binding binding = !isInstance ? (Binding)document.Application.Create.NewTypeBinding(categorySet) : document.Application.Create.NewInstanceBinding(categorySet);
                // Passing group places the parameter under that built-in group in the bindings.
                document.ParameterBindings.Insert(definition, binding, group);
            }
            return definition;
        }

        /// <summary>
        /// Works like CreateSharedParameter but against the shared parameter file currently
        /// configured in the application, which must be set and must exist. The definition group
        /// named groupName is looked up and created if missing. A definition with this name in that
        /// group is reused, or else added to the file.
        /// </summary>
        public static Definition CreateParameterInFile(Document document, string name, ParameterType parameterType, string groupName, bool isInstance, IEnumerable<Category> categories)
        {
            if (categories != null && !categories.Any())
            {
                Logger.Error(StringTable.ParameterPrefix() + name + StringTable.ParameterSpecSeparator() + ElementExtensions.GetDisplayLabel(parameterType) + StringTable.NoCategoriesMessage());
                return null;
            }
            string sharedParameterFile = document.Application.SharedParametersFilename;
            if (string.IsNullOrWhiteSpace(sharedParameterFile) || !File.Exists(sharedParameterFile))
            {
                Logger.Error(StringTable.SharedParameterFileMissingMessage());
                return null;
            }
            DefinitionGroup definitionGroup = document.Application.OpenSharedParameterFile().Groups[groupName];
            if (definitionGroup == null)
            {
                try
                {
                    // Any exception while creating the group is logged, and null is returned.
                    definitionGroup = document.Application.OpenSharedParameterFile().Groups.Create(groupName);
                }
                catch
                {
                    Logger.Error(StringTable.GroupCreationFailedMessage());
                    return null;
                }
            }
            bool alreadyBound = false;
            // The lookup is by name within this group only, so a definition with the same name in
            // another group is not found here.
            Definition definition = definitionGroup.Definitions[name];
            if (definition != null)
            {
                if (document.ParameterBindings.Contains(definition))
                {
                    Logger.Warn(StringTable.ParameterPrefix() + name + StringTable.ParameterGroupSeparator() + groupName + StringTable.AlreadyBoundMessage());
                    alreadyBound = true;
                }
                else
                    Logger.Warn(StringTable.ParameterPrefix() + name + StringTable.ParameterGroupSeparator() + groupName + StringTable.ExistingUnboundMessage());
            }
            else
                definition = definitionGroup.Definitions.Create(new ExternalDefinitionCreationOptions(name, parameterType)) as ExternalDefinition;
            if (!alreadyBound)
            {
                CategorySet categorySet = categories == null ? ElementExtensions.CreateBoundParameterCategorySet(document) : ToBindableCategorySet(document, categories);
                Binding binding = !isInstance ? (Binding)document.Application.Create.NewTypeBinding(categorySet) : document.Application.Create.NewInstanceBinding(categorySet);
                // Unlike CreateSharedParameter, no parameter group is passed to Insert here.
                document.ParameterBindings.Insert(definition, binding);
            }
            return definition;
        }

        public static ElementId ToElementId(int id)
        {
            return new ElementId(id);
        }

        public static ElementId ToElementId(long id)
        {
            return new ElementId((int)id);
        }

        /// <summary>
        /// Places an adaptive component instance and moves its adaptive points to the given
        /// positions in list order. Null arguments return null. An inactive symbol is activated
        /// first, because instances cannot be placed from an inactive type.
        /// </summary>
        public static FamilyInstance CreateAdaptiveComponent(Document document, FamilySymbol symbol, List<XYZ> points, ConfigRoot config = null)
        {
            if (document == null || symbol == null || points == null) return null;
            config = ModelExtensions.EnsureRoot(config);
            if (!symbol.IsActive) symbol.Activate();
            FamilyInstance instance = AdaptiveComponentInstanceUtils.CreateAdaptiveComponentInstance(document, symbol);
            IList<ElementId> pointIds = AdaptiveComponentInstanceUtils.GetInstancePointElementRefIds(instance);
            // The instance point references are tried first, and the placement points only if
            // their count does not match the input. If neither matches, the new instance is
            // deleted so no half-placed element remains, and null is returned.
            if (pointIds.Count != points.Count)
                pointIds = AdaptiveComponentInstanceUtils.GetInstancePlacementPointElementRefIds(instance);
            if (pointIds.Count != points.Count)
            {
                Logger.Error(StringTable.AdaptivePointCountMismatchMessage());
                document.Delete(instance.Id);
                return null;
            }
            for (int index = 0; index < pointIds.Count; index++)
            {
                ReferencePoint referencePoint = (ReferencePoint)document.GetElement(pointIds[index]);
                // Setting a translation as the coordinate system puts the point's origin at the
                // target position, with world-aligned axes.
                Transform translation = Transform.CreateTranslation(points[index]);
                referencePoint.SetCoordinateSystem(translation);
            }
            return instance;
        }

        /// <summary>
        /// Finds a plane containing the curve, reuses or creates a sketch plane on it and creates
        /// the model curve there.
        /// </summary>
        public static ModelCurve CreateModelCurve(Document document, Curve curve)
        {
            Curve2 curveData = ElementConverters.ToCurveData(curve);
            Plane plane;
            Pose fittedPlane = GeometryExtensions.FitPlaneDynamic(curveData, 0.000001);
            // When no plane is fitted, the plane is built through the curve's start so that it
            // contains the start-to-end direction.
            if (fittedPlane == null)
            {
                XYZ start = curve.GetEndPoint(0);
                XYZ direction = (curve.GetEndPoint(1) - start).Normalize();
                plane = CreatePlaneFromLine(start, direction);
            }
            else
                plane = ElementConverters.ToPlane(fittedPlane);
            SketchPlane sketchPlane = GetOrCreateSketchPlane(document, plane);
            return document.Create.NewModelCurve(curve, sketchPlane);
        }


        /// <summary>
        /// Builds geometry options at a fixed detail level without tying them to a view.
        /// </summary>
        public static Autodesk.Revit.DB.Options CreateViewOptions(ViewDetailLevel detailLevel, bool includeNonVisibleObjects = false, bool computeReferences = false)
        {
            return new Autodesk.Revit.DB.Options()
            {
                DetailLevel = detailLevel,
                IncludeNonVisibleObjects = includeNonVisibleObjects,
                ComputeReferences = computeReferences
            };
        }

        /// <summary>
        /// Ties the options to the view and takes its detail level; a null view returns null
        /// instead of options.
        /// </summary>
        public static Autodesk.Revit.DB.Options CreateViewOptions(View view, bool includeNonVisibleObjects = false, bool computeReferences = false)
        {
            if (view == null) return null;
            return new Autodesk.Revit.DB.Options()
            {
                View = view,
                DetailLevel = view.DetailLevel,
                IncludeNonVisibleObjects = includeNonVisibleObjects,
                ComputeReferences = computeReferences
            };
        }

        /// <summary>
        /// Returns a plane through origin that contains direction, with direction × reference as
        /// its second axis. World Z is the reference unless direction is within a small tolerance
        /// of vertical; then world X is used so the cross product does not vanish. For direction X,
        /// X × Z = -Y, giving a horizontal plane. For direction Z, Z × X = Y, giving a vertical
        /// plane.
        /// </summary>
        public static Plane CreatePlaneFromLine(XYZ origin, XYZ direction)
        {
            XYZ reference = 1 - Math.Abs(direction.DotProduct(XYZ.BasisZ)) > 0.00174532925199433 ? XYZ.BasisZ : XYZ.BasisX;
            XYZ secondBasis = direction.CrossProduct(reference).Normalize();
            // Plane.CreateByOriginAndBasis needs orthonormal axes, so direction must already be a
            // unit vector, as the callers here pass it.
            return Plane.CreateByOriginAndBasis(origin, direction, secondBasis);
        }

        /// <summary>
        /// Creates a reference plane through origin whose normal faces transform.BasisZ. The plane
        /// contains the horizontal vector BasisZ × Z and the cut vector BasisZ × that vector. For
        /// BasisZ = X, the bubble direction is -Y and the cut vector -Z, so the plane is parallel
        /// to world YZ; a normal that comes out as -X is flipped to +X. BasisZ must not be
        /// vertical, or the bubble direction is zero.
        /// </summary>
        public static ReferencePlane CreateReferencePlane(Document document, XYZ origin, Transform transform, string name = "")
        {
            if (origin == null || transform == null) return null;
            XYZ bubbleDirection = transform.BasisZ.CrossProduct(XYZ.BasisZ);
            XYZ cutVector = transform.BasisZ.CrossProduct(bubbleDirection);
            ReferencePlane referencePlane = document.Create.NewReferencePlane(origin, origin + bubbleDirection, cutVector, document.ActiveView);
            if (referencePlane.Normal.DotProduct(transform.BasisZ) < 0) referencePlane.Flip();
            // A blank name keeps the name Revit assigns.
            if (!string.IsNullOrWhiteSpace(name)) referencePlane.Name = name;
            return referencePlane;
        }

        /// <summary>
        /// Reuses the first sketch plane in the document that matches within tolerance, and creates
        /// one otherwise. Planes count as parallel when 1 - |n1·n2| is within tolerance, so
        /// opposite normals also match. The same tolerance value also limits the distance from the
        /// requested origin to the existing plane, in internal units.
        /// </summary>
        public static SketchPlane GetOrCreateSketchPlane(Document document, Plane plane, double tolerance = 0.00174532925199433)
        {
            // Check if sketch plane(s) are existing

            SketchPlane existing = new FilteredElementCollector(document).OfClass(typeof(SketchPlane)).OfType<SketchPlane>().FirstOrDefault(
                sketchPlane => 1 - Math.Abs(sketchPlane.GetPlane().Normal.DotProduct(plane.Normal)) <= tolerance && ElementExtensions.DistanceToPlane(sketchPlane.GetPlane(), plane.Origin) <= tolerance);
            if (existing != null)
            {
                Logger.Info(StringTable.ExistingSketchPlaneMessage());
                return existing;
            }
            else
                return SketchPlane.Create(document, plane);
        }

        /// <summary>
        /// Extrudes a filled region's boundary loops between bottom and top. A null region or a
        /// thickness under 0.000001 is logged and returns null.
        /// </summary>
        public static Solid CreateSolidFromRegion(FilledRegion region, double bottom, double top)
        {
            if (region == null)
            {
                Logger.Error(StringTable.FilledRegionNullMessage());
                return null;
            }

            if (top - bottom < 0.000001)
            {
                Logger.Error(StringTable.InvalidThicknessMessage());
                return null;
            }
            IList<CurveLoop> boundaries = region.GetBoundaries();
            return CreateExtrusionSolid(boundaries, bottom, top);
        }

        /// <summary>
        /// Extrudes the loops straight up by top - bottom from the first loop's plane, then shifts
        /// the solid so its base lies at bottom. Loops at Z = 10 with bottom 3 and top 8 give a
        /// thickness of 5 and an extrusion from 10 to 15. A shift of -7 then moves it to 3 to 8.
        /// </summary>
        public static Solid CreateExtrusionSolid(IList<CurveLoop> loops, double bottom, double top)
        {
            if (loops == null || loops.Count == 0)
            {
                Logger.Error(StringTable.CurveLoopsEmptyMessage());
                return null;
            }

            if (top - bottom < 0.000001)
            {
                Logger.Error(StringTable.InvalidThicknessMessage());
                return null;
            }
            // Only the first loop's elevation is read, so all loops are expected to lie in one
            // horizontal plane.
            double loopElevation = loops[0].GetPlane().Origin.Z;
            XYZ direction = XYZ.BasisZ;
            double thickness = top - bottom;
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(loops, direction, thickness);
            // The translation is skipped when the loops already sit at bottom within 0.000001.
            if (Math.Abs(loopElevation - bottom) > 0.000001)
            {
                XYZ offset = new XYZ(0, 0, bottom - loopElevation);
                Transform translation = Transform.CreateTranslation(offset);
                solid = SolidUtils.CreateTransformed(solid, translation);
            }
            return solid;
        }

        /// <summary>
        /// Returns a box-shaped solid covering the plan view's crop region in X and Y, and its view
        /// range from the bottom to the top clip plane in Z. Without an active crop box the X and Y
        /// extents become ±1000000, and a clip plane without a level gives ±1000000 in Z.
        /// </summary>
        public static Solid CreateViewRangeSolid(this ViewPlan view, Transform transform)
        {
            if (view == null) return null;
            Document document = view.Document;
            PlanViewRange viewRange = view.GetViewRange();
            BoundingBoxXYZ box = view.CropBox;
            if (!view.CropBoxActive)
            {
                box.Min = new XYZ(-1000000, -1000000, -1000000);
                box.Max = new XYZ(1000000, 1000000, 1000000);
            }
            Level topLevel = document.GetElement(viewRange.GetLevelId(PlanViewPlane.TopClipPlane)) as Level;
            double top;
            if (topLevel == null)
                top = 1000000;
            else
            {
                double topOffset = viewRange.GetOffset(PlanViewPlane.TopClipPlane);
                // A clip plane's height is its level's project elevation plus its offset: a level
                // at 12 with offset 4 gives 16.
                top = topLevel.ProjectElevation + topOffset;
            }
            Level bottomLevel = document.GetElement(viewRange.GetLevelId(PlanViewPlane.BottomClipPlane)) as Level;
            double bottom;
            if (bottomLevel == null)
                bottom = -1000000;
            else
            {
                double bottomOffset = viewRange.GetOffset(PlanViewPlane.BottomClipPlane);
                bottom = bottomLevel.ProjectElevation + bottomOffset;
            }
            box.Min = new XYZ(box.Min.X, box.Min.Y, bottom);
            box.Max = new XYZ(box.Max.X, box.Max.Y, top);
            // With the identity transform, the box's coordinates are read as model coordinates
            // when it is turned into a solid.
            box.Transform = Transform.Identity;
            Solid solid = ElementConverters.ToSolid(box, null);
            if (transform == null) return solid;
            // The inverse is applied, so the solid is expressed in the frame given by transform; a
            // translation by (10, 0, 0) moves it by (-10, 0, 0).
            return SolidUtils.CreateTransformed(solid, transform.Inverse);
        }

        /// <summary>
        /// Creates a callout of the given view family in parentView, spanning the box's Min and Max
        /// corners, then applies the template and the name. A null view or box is logged and
        /// returns null.
        /// </summary>
        public static View CreateCallout(this View parentView, BoundingBoxXYZ box, string name = null, ViewFamily viewFamily = ViewFamily.Detail, ElementId templateId = null)
        {
            if (parentView == null)
            {
                Logger.Error(StringTable.ViewNullMessage());
                return null;
            }
            if (box == null)
            {
                Logger.Error(StringTable.CalloutBoxNullMessage());
                return null;
            }
            Document document = parentView.Document;
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, viewFamily);
            View callout = ViewSection.CreateCallout(document, parentView.Id, viewFamilyType.Id, box.Min, box.Max);
            PointTransforms.ApplyViewTemplate(callout, templateId);
            if (!string.IsNullOrEmpty(name))
            {
                PointTransforms.SetViewName(callout, name);
            }
            return callout;
        }

        /// <summary>
        /// Places an elevation marker at location in the view's document, using the view's scale.
        /// </summary>
        public static ElevationMarker CreateElevationMarker(this XYZ location, View view)
        {
            Document document = view.Document;
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, ViewFamily.Elevation);
            ElevationMarker marker = ElevationMarker.CreateElevationMarker(document, viewFamilyType.Id, location, view.Scale);
            return marker;
        }

        /// <summary>
        /// Creates a sheet with the title block and a sheet number not yet in use. If sheetNumber
        /// is taken, a counter from 1 upward is formatted with it until an unused number is found,
        /// and a warning names both numbers. The name is set only when one is given.
        /// </summary>
        public static ViewSheet CreateSheet(this Document document, string name, string sheetNumber, ElementId titleBlockTypeId)
        {
            ViewSheet sheet = null;
            if (!string.IsNullOrEmpty(sheetNumber))
            {
                int suffix = 0;
                string uniqueNumber = sheetNumber;
                while (ElementExtensions.HasSheetNamed(uniqueNumber, document))
                {
                    suffix++;
                    // Each attempt formats from the original sheetNumber rather than the previous
                    // attempt, so suffixes do not pile up.
                    uniqueNumber = string.Format(StringTable.SheetNumberFormat(), sheetNumber, suffix);
                }
                sheet = ViewSheet.Create(document, titleBlockTypeId);
                sheet.SheetNumber = uniqueNumber;
                if (uniqueNumber != sheetNumber)
                {
                    Logger.Warn(StringTable.SheetNumberInUsePrefix() + sheetNumber + StringTable.SheetNumberChangedInfix() + uniqueNumber + StringTable.SentenceEnd());
                }
            }
            if (!string.IsNullOrEmpty(name))
            {
                sheet.Name = name;
            }
            return sheet;
        }

        /// <summary>
        /// Creates an isometric 3D view at the given detail level. A given section box is inflated
        /// by margin, set as the view's section box, and the crop box is fitted around it. A
        /// failure in that step only warns, and the view is still returned. The template and name
        /// are applied last.
        /// </summary>
        public static View CreateIsometricView(this Document document, string name = null, BoundingBoxXYZ sectionBox = null, ElementId templateId = null,
            ViewDetailLevel detailLevel = ViewDetailLevel.Coarse, double margin = 0)
        {
            // Create a 3D view
            View view = null;
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, ViewFamily.ThreeDimensional);
            view = View3D.CreateIsometric(document, viewFamilyType.Id);
            PointTransforms.SetDetailLevel(view, detailLevel);
            if (sectionBox != null)
            {
                PointTransforms.Inflate(sectionBox, margin);
                try
                {
                    (view as View3D).SetSectionBox(sectionBox);
                    FitCropBoxToBox(view, sectionBox);
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.SectionBoxFailedMessage());
                }
            }
            PointTransforms.ApplyViewTemplate(view, templateId);
            if (!string.IsNullOrEmpty(name))
            {
                PointTransforms.SetViewName(view, name);
            }
            return view;
        }

        /// <summary>
        /// Creates a perspective 3D view and applies the optional name, template, orientation and
        /// crop extent in that order. Each step is guarded, so a failure only warns and the view is
        /// still returned.
        /// </summary>
        public static View CreatePerspectiveView(this Document document, string name = null, BoundingBoxXYZ cropExtent = null, ViewOrientation3D orientation = null,
            ElementId templateId = null, ViewDetailLevel detailLevel = ViewDetailLevel.Coarse)
        {
            View3D view = null;
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, ViewFamily.ThreeDimensional);
            view = View3D.CreatePerspective(document, viewFamilyType.Id);
            PointTransforms.SetDetailLevel(view, detailLevel);
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    view.Name = name;
                }
                catch
                {
                    // A rejected name leaves the default name, which the warning reports.
                    Logger.Warn(StringTable.ViewNameInUsePrefix() + name + StringTable.DefaultNameInfix() + view.Name + StringTable.SentenceEnd());
                }
            }
            if (templateId != null)
            {
                try
                {
                    view.ViewTemplateId = templateId;
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.ViewTemplatePrefix() + templateId?.ToString() + StringTable.ViewTemplateSuffix());
                }
            }
            // Orientation is set before the crop, so the crop box read below already carries the
            // new camera's transform.
            if (orientation != null)
            {
                try
                {
                    view.SetOrientation(orientation);
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.OrientationFailedMessage());
                }
            }
            if (cropExtent != null)
            {
                try
                {
                    // The crop extent's model-space corners are mapped into the crop box's local
                    // frame through the inverse transform.
                    BoundingBoxXYZ cropBox = view.get_BoundingBox(view);
                    Transform cropTransform = cropBox.Transform;
                    cropBox.Max = cropTransform.Inverse.OfPoint(cropExtent.Max);
                    cropBox.Min = cropTransform.Inverse.OfPoint(cropExtent.Min);
                    view.CropBox = cropBox;
                    // The far clip offset is 1.5 times the extent's diagonal, so a diagonal of 20
                    // gives 30.
                    PointTransforms.SetParameter(view, BuiltInParameter.VIEWER_BOUND_OFFSET_FAR, cropExtent.Min.DistanceTo(cropExtent.Max) * 1.5, true);
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.CropBoxFailedMessage());
                }
            }
            return view;
        }

        /// <summary>
        /// Builds a perspective view looking from eye toward target, with a crop extent width wide
        /// at the target and aspectRatio times as tall, then hands off to CreatePerspectiveView.
        /// eye and target must differ in plan, or the horizontal direction and the distance below
        /// are zero.
        /// </summary>
        public static View CreateOrientedView(this Document document, XYZ eye, XYZ target, double width,
            double aspectRatio = 9.0 / 16.0, string name = null, ElementId templateId = null, ViewDetailLevel detailLevel = ViewDetailLevel.Coarse)
        {
            XYZ viewDirection = (target - eye).Normalize();
            XYZ eyeOnPlane = new XYZ(eye.X, eye.Y, 0);
            XYZ targetOnPlane = new XYZ(target.X, target.Y, 0);
            XYZ horizontalDirection = (targetOnPlane - eyeOnPlane).Normalize();
            // pitch is the view's angle above horizontal: looking level gives 0, and looking 30°
            // down gives an angle of 120° to Z and a pitch of -30°. yaw is measured from X about
            // Z, so eye (0,0,0) and target (10,10,0) give π/4.
            double pitch = (XYZ.BasisZ.AngleTo(viewDirection) - Math.PI / 2) * -1;
            double yaw = XYZ.BasisX.AngleOnPlaneTo(horizontalDirection, XYZ.BasisZ);
            // CreateDirection gives (cos yaw, sin yaw, tan angle), which is not normalised. Up and
            // forward are still perpendicular because tan(p) · tan(p + π/2) = -1. For p = -30°,
            // forward has z = -0.577 and up has z = 1.732, so the dot product is 1 - 1 = 0.
            ViewOrientation3D orientation = new ViewOrientation3D(eye,
                    CreateDirection(yaw, pitch + Math.PI / 2),
                    CreateDirection(yaw, pitch)
                    );
            double rightAngle = Math.PI / 2;
            Transform rotateRight = Transform.CreateRotationAtPoint(XYZ.BasisZ, rightAngle * -1, target);
            // halfWidthPoint lies width/2 from target toward the eye in plan. Rotating it by -90°
            // and +90° about a vertical axis through target gives two points width/2 to either
            // side of target, across the view direction. These are then moved along the up
            // direction by aspectRatio · width/2, down for the lower corner and up for the upper
            // one.
            XYZ halfWidthPoint = target.Add(width / 2 * (horizontalDirection * -1));
            XYZ rightPoint = rotateRight.OfPoint(halfWidthPoint);
            XYZ lowerCorner = rightPoint.Add(aspectRatio * width / 2 * (orientation.UpDirection * -1));
            Transform rotateLeft = Transform.CreateRotationAtPoint(XYZ.BasisZ, rightAngle, target);
            XYZ leftPoint = rotateLeft.OfPoint(halfWidthPoint);
            XYZ upperCorner = leftPoint.Add(aspectRatio * width / 2 * (orientation.UpDirection));
            // Both lines run from a corner to the eye, so normalised parameter 0 is the corner and
            // 1 is the eye.
            Line upperLine = Line.CreateBound(upperCorner, eye);
            Line lowerLine = Line.CreateBound(lowerCorner, eye);
            double slope = 0.9995538525;
            double intercept = -0.08573511;
            // distance on XY plane
            double distance = eyeOnPlane.DistanceTo(targetOnPlane);
            // The parameter depends on the plan distance: at a distance of 10 it is 0.9995538525 -
            // 0.008573511 ≈ 0.9910.
            double parameter = slope + intercept / distance;
            // The lower line's point is projected onto the plane through target facing the forward
            // direction to give Min. Max is taken directly from the upper line.
            Pose targetPlane = GeometryFactory.CreatePlaneRay(ElementConverters.XyzToPointData(target), ElementConverters.ToVectorData(orientation.ForwardDirection));
            Vector3D lowerPoint = ElementConverters.XyzToPointData(lowerLine.Evaluate(parameter, true));
            Vector3D projectedPoint = GeometryExtensions3.ClosestPoint(targetPlane, lowerPoint);
            XYZ min = ElementConverters.ToXyz(projectedPoint);
            XYZ max = upperLine.Evaluate(parameter, true);
            BoundingBoxXYZ cropExtent = new BoundingBoxXYZ();
            cropExtent.Max = max;
            cropExtent.Min = min;
            return CreatePerspectiveView(document, name, cropExtent, orientation, templateId, detailLevel);
        }

        /// <summary>
        /// Returns (cos h, sin h, tan v). v = 0 gives a horizontal unit vector, and v near ±π/2
        /// makes the z part very large.
        /// </summary>
        private static XYZ CreateDirection(double horizontalAngle, double verticalAngle)
        {
            double x = Math.Cos(horizontalAngle);
            double y = Math.Sin(horizontalAngle);
            double z = Math.Tan(verticalAngle);
            return new XYZ(x, y, z);
        }

        /// <summary>
        /// Sets the view's crop box to the smallest box, in the crop box's own frame, that holds
        /// every corner of box. Corners are mapped through the inverse crop transform, and the
        /// per-axis minimum and maximum are taken; local X values -3, 2 and 5 give X from -3 to 5.
        /// The crop is then switched on and hidden.
        /// </summary>
        private static void FitCropBoxToBox(View view, BoundingBoxXYZ box)
        {
            BoundingBoxXYZ cropBox = view.CropBox;
            Transform cropTransform = cropBox.Transform;
            List<XYZ> corners = ElementExtensions.GetCorners(box);
            List<XYZ> localCorners = corners.Select(corner => cropTransform.Inverse.OfPoint(corner)).ToList();
            XYZ min = new XYZ(
                localCorners.Select(corner => corner.X).OrderBy(value => value).FirstOrDefault(),
                localCorners.Select(corner => corner.Y).OrderBy(value => value).FirstOrDefault(),
                localCorners.Select(corner => corner.Z).OrderBy(value => value).FirstOrDefault()
                );
            XYZ max = new XYZ(
                localCorners.Select(corner => corner.X).OrderByDescending(value => value).FirstOrDefault(),
                localCorners.Select(corner => corner.Y).OrderByDescending(value => value).FirstOrDefault(),
                localCorners.Select(corner => corner.Z).OrderByDescending(value => value).FirstOrDefault()
                );
            BoundingBoxXYZ fittedBox = new BoundingBoxXYZ()
            {
                Min = min,
                Max = max
            };
            view.CropBoxActive = true;
            view.CropBox = fittedBox;
            view.CropBoxVisible = false;
        }

        /// <summary>
        /// Creates a plan view on level for one of the four plan families; any other family is
        /// logged and returns null. An optional crop shape is applied under a guard, followed by
        /// the template and the name. Last come the crop region visibility and annotation crop
        /// parameters, where a Set that returns false only warns.
        /// </summary>
        public static View CreateViewPlan(this Document document, Level level, string name, ViewFamily viewFamily = ViewFamily.FloorPlan,
            CurveLoop cropShape = null, ElementId templateId = null, ViewDetailLevel detailLevel = ViewDetailLevel.Coarse,
            bool showCropRegion = false, bool cropAnnotations = false)
        {
            View view = null;
            if (viewFamily != ViewFamily.FloorPlan && viewFamily != ViewFamily.CeilingPlan && viewFamily != ViewFamily.StructuralPlan && viewFamily != ViewFamily.AreaPlan)
            {
                Logger.Error(string.Format(StringTable.InvalidPlanFamilyFormat(), viewFamily));
                return view;
            }
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, viewFamily);
            view = ViewPlan.Create(document, viewFamilyType.Id, level.Id);
            PointTransforms.SetDetailLevel(view, detailLevel);
            if (cropShape != null)
            {
                try
                {
                    ViewCropRegionShapeManager shapeManager = view.GetCropRegionShapeManager();
                    view.CropBoxVisible = true;
                    shapeManager.SetCropShape(cropShape);
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.CropShapeFailedMessage());
                }
            }
            PointTransforms.ApplyViewTemplate(view, templateId);
            if (!string.IsNullOrEmpty(name))
            {
                PointTransforms.SetViewName(view, name);
            }
            if (!view.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION_VISIBLE).Set(showCropRegion ? 1 : 0))
                Logger.Warn(StringTable.CropVisibilityFailedMessage());
            if (!view.get_Parameter(BuiltInParameter.VIEWER_ANNOTATION_CROP_ACTIVE).Set(cropAnnotations ? 1 : 0))
                Logger.Warn(StringTable.AnnotationCropFailedMessage());
            return view;
        }

        /// <summary>
        /// Assigns a scope box instead of a crop shape, after creating the plan through the other
        /// overload without one. scopeBoxId must belong to the scope box category, checked by
        /// integer category id against OST_VolumeOfInterest. Any other element only warns, and the
        /// view is returned unscoped. A failed assignment also only warns.
        /// </summary>
        public static View CreateViewPlan(this Document document, Level level, string name, ViewFamily viewFamily = ViewFamily.FloorPlan,
            ElementId scopeBoxId = null, ElementId templateId = null, ViewDetailLevel detailLevel = ViewDetailLevel.Coarse,
            bool showCropRegion = false, bool cropAnnotations = false)
        {
            View view = CreateViewPlan(document, level, name, viewFamily, (CurveLoop)null, templateId, detailLevel, showCropRegion, cropAnnotations);
            if (scopeBoxId != null)
            {
                Element scopeBox = document.GetElement(scopeBoxId);
                if ((int)ElementExtensions.GetIntegerId(scopeBox.Category.Id) != (int)BuiltInCategory.OST_VolumeOfInterest)
                {
                    Logger.Warn(string.Format(StringTable.NotAScopeBoxFormat(), scopeBoxId));
                    return view;
                }
                try
                {
                    view.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP).Set(scopeBoxId);
                }
                catch (Exception)
                {
                    Logger.Warn(string.Format(StringTable.ScopeBoxAssignFailedFormat(), scopeBoxId));
                }
            }
            return view;
        }

        /// <summary>
        /// Places view on the sheet at the origin, switches the viewport to viewportTypeId and
        /// applies rotation before positioning. When boxCenter is given, the document is
        /// regenerated first so the viewport's box is current when its centre is set; without it
        /// the viewport stays at the origin. A null viewport is logged and returned.
        /// </summary>
        public static Viewport PlaceViewport(this ViewSheet sheet, View view, ElementId viewportTypeId, XYZ boxCenter = null, ViewportRotation rotation = ViewportRotation.None)
        {
            Document document = sheet.Document;
            Viewport viewport = Viewport.Create(document, sheet.Id, view.Id, new XYZ());
            if (viewport == null)
            {
                Logger.Error(StringTable.ViewportFailedPrefix() + view.Name + StringTable.ViewportFailedSuffix());
                return viewport;
            }
            ((Element)viewport).ChangeTypeId(viewportTypeId);
            viewport.Rotation = rotation;
            if (boxCenter != null)
            {
                document.Regenerate();
                viewport.SetBoxCenter(boxCenter);
            }
            else
            {
                Logger.Info(StringTable.NoBoxCenterMessage());
            }
            return viewport;
        }

        /// <summary>
        /// Works like the CreateViewPlan overload with a crop shape, but is fixed to the floor plan
        /// family and leaves the crop visibility and annotation crop parameters alone. A failed
        /// crop shape only warns.
        /// </summary>
        public static View CreateFloorPlan(this Document document, Level level, string name = null, CurveLoop cropShape = null, ElementId templateId = null, ViewDetailLevel detailLevel = ViewDetailLevel.Coarse)
        {
            View view = null;
            // The view family type used here is the floor plan one.
            ViewFamilyType viewFamilyType = ElementExtensions.FindViewFamilyType(document, ViewFamily.FloorPlan);
            view = ViewPlan.Create(document, viewFamilyType.Id, level.Id);
            PointTransforms.SetDetailLevel(view, detailLevel);
            if (cropShape != null)
            {
                try
                {
                    ViewCropRegionShapeManager shapeManager = view.GetCropRegionShapeManager();
                    view.CropBoxVisible = true;
                    shapeManager.SetCropShape(cropShape);
                }
                catch (Exception)
                {
                    Logger.Warn(StringTable.CeilingCropShapeFailedMessage());
                }
            }
            PointTransforms.ApplyViewTemplate(view, templateId);
            if (!string.IsNullOrEmpty(name))
            {
                PointTransforms.SetViewName(view, name);
            }
            return view;
        }

        /// <summary>
        /// Creates a section from the line by placing an elevation marker at the line's midpoint in
        /// planView and taking its first elevation. The marker is then turned so the elevation
        /// faces perpendicular to the line. Offset, depth, height, template and crop settings are
        /// passed on to ConfigureSection.
        /// </summary>
        public static ViewSection CreateSectionFromLine(this Line line, string name, ViewPlan planView,
            double offset, double depth, double height, ElementId templateId = null, bool showCropRegion = false, bool cropAnnotations = false)
        {
            Document document = planView.Document;
            XYZ direction = line.Direction.Normalize();
            // A line rising more than a small tolerance is flattened onto the plan's sketch plane
            // elevation, keeping its X and Y, with a warning.
            if (direction.DotProduct(XYZ.BasisZ) > 0.00174532925199433)
            {
                Logger.Warn(StringTable.LineNotHorizontalMessage());
                Plane plane = planView.SketchPlane.GetPlane();
                double elevation = plane.Origin.Z;
                XYZ start = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y, elevation);
                XYZ end = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, elevation);
                line = Line.CreateBound(start, end);
                direction = line.Direction.Normalize();
            }
            XYZ midPoint = line.Evaluate(0.5, true);
            ElevationMarker marker = midPoint.CreateElevationMarker(planView);
            ViewSection section = marker.CreateElevation(document, planView.Id, 0);
            XYZ facing = -section.ViewDirection;
            // normal is the line direction turned +90° about Z, so for a line along X it is +Y.
            XYZ normal = ElementConverters.ToXyz(GeometryExtensions2.RotateAroundAxis(ElementConverters.ToVectorData(direction), Math.PI * 0.5, Vector3.UnitZ));
            // Rotating by 2π minus the counter-clockwise angle from normal to facing brings facing
            // onto normal. With facing at -Y and normal at +Y the angle is π, so the marker turns
            // by π and facing ends at +Y.
            double angle = Math.PI * 2 - normal.AngleOnPlaneTo(facing, XYZ.BasisZ);
            Line axis = Line.CreateUnbound(midPoint, XYZ.BasisZ);
            ElementTransformUtils.RotateElement(document, marker.Id, axis, angle);

            PointTransforms.ConfigureSection(section, name, line, offset, depth, height, templateId, showCropRegion, cropAnnotations);
            return section;
        }

        /// <summary>
        /// Creates the elevation in slot index of an existing marker and configures it the same way
        /// CreateSectionFromLine does.
        /// </summary>
        public static ViewSection CreateElevationSection(this ElevationMarker marker, string name, View planView, int index,
            Line line, double offset, double depth, double height, ElementId templateId = null, bool showCropRegion = false, bool cropAnnotations = false)
        {
            Document document = marker.Document;
            ViewSection section = marker.CreateElevation(document, planView.Id, index);
            PointTransforms.ConfigureSection(section, name, line, offset, depth, height, templateId, showCropRegion, cropAnnotations);
            return section;
        }

        /// <summary>
        /// Creates a section from box with the given section type, or the one found. It then
        /// applies the scale (0 keeps the type's scale), the detail level, the template and the
        /// name. A null document, null box or missing section type is logged and returns null.
        /// </summary>
        public static ViewSection CreateSectionView(this Document document, BoundingBoxXYZ box, string name = null,
            ViewFamilyType viewFamilyType = null, ElementId templateId = null, int scale = 0, ViewDetailLevel detailLevel = ViewDetailLevel.Undefined)
        {
            if (document == null)
            {
                Logger.Error(StringTable.DocumentNullMessage());
                return null;
            }
            if (box == null)
            {
                Logger.Error(StringTable.SectionBoxNullMessage());
                return null;
            }
            if (viewFamilyType == null) viewFamilyType = ElementExtensions.FindViewFamilyType(document, ViewFamily.Section);
            if (viewFamilyType == null)
            {
                Logger.Error(StringTable.SectionTypeMissingMessage());
                return null;
            }
            ViewSection section = ViewSection.CreateSection(document, viewFamilyType.Id, box);
            if (scale != 0) PointTransforms.SetScale(section, scale);
            PointTransforms.SetDetailLevel(section, detailLevel);
            PointTransforms.ApplyViewTemplate(section, templateId);
            if (!string.IsNullOrEmpty(name))
            {
                PointTransforms.SetViewName(section, name);
            }
            // Only sections whose box Y axis is not vertical go further, and the regeneration
            // makes the crop box current before the comparison. If the crop X axis came out
            // perpendicular to the box's X axis, the viewer element with the section's name is
            // found in the Viewers category. It is rotated 90° about an axis along box BasisZ
            // through its box centre.
            if (1 - Math.Abs(box.Transform.BasisY.DotProduct(XYZ.BasisZ)) > 0.000001)
            {
                document.Regenerate();
                BoundingBoxXYZ cropBox = section.CropBox;
                if (Math.Abs(cropBox.Transform.BasisX.DotProduct(box.Transform.BasisX)) < 0.000001)
                {
                    Element viewer = (from Element candidate in new FilteredElementCollector(document).OfCategory(BuiltInCategory.OST_Viewers) where candidate != section && candidate.Name == section.Name select candidate).FirstOrDefault();
                    BoundingBoxXYZ viewerBox = viewer.get_BoundingBox(section);
                    ElementTransformUtils.RotateElement(document, viewer.Id,
                        Line.CreateUnbound((viewerBox.Min + viewerBox.Max) / 2 + viewerBox.Transform.Origin, box.Transform.BasisZ), Math.PI / 2.0);
                    cropBox = section.CropBox;
                    BoundingBoxXYZ rotatedCropBox = new BoundingBoxXYZ();
                    rotatedCropBox.Enabled = true;
                    // The crop box is rebuilt around the same centre with width and height swapped
                    // and the Z range kept: a crop 10 wide and 4 tall centred at the origin
                    // becomes X from -2 to 2 and Y from -5 to 5.
                    double height = cropBox.Max.Y - cropBox.Min.Y;
                    double width = cropBox.Max.X - cropBox.Min.X;
                    XYZ center = (cropBox.Min + cropBox.Max) / 2;
                    rotatedCropBox.Transform = cropBox.Transform;
                    rotatedCropBox.Min = new XYZ(center.X - height / 2, center.Y - width / 2, section.CropBox.Min.Z);
                    rotatedCropBox.Max = new XYZ(center.X + height / 2, center.Y + width / 2, section.CropBox.Max.Z);
                    section.CropBox = rotatedCropBox;
                }
            }
            return section;
        }
    }


}
