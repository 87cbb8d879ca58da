/*
 * Answers Revit document queries for helpers elsewhere in the program: picking a Level for an
 * elevation, bounding volume, point or curve; matching a structural material type and name to a
 * library material; listing linked-model elements inside a view's volume; locating and naming link
 * instances; and gathering planar faces of host elements. The other level finders reduce their
 * input to one elevation and call one of two core searches. Each core search sorts every Level in
 * the document and takes the first one its query object accepts, with an optional fallback.
 * Sorting and filtering delegates are created once and kept in DelegateCache fields, so repeated
 * calls reuse them. The three link finders log problems through AssemblyHooks.Logger and return
 * null rather than throwing.
 */
namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        /// <summary>
        /// Returns the label Revit gives the spec, or null when no spec id is passed, so callers
        /// can pass optional specs straight through.
        /// </summary>
        public static string GetSpecLabel(this global::Autodesk.Revit.DB.ForgeTypeId specTypeId)
        {
            if (specTypeId != null)
                return global::Autodesk.Revit.DB.LabelUtils.GetLabelForSpec(specTypeId);

            return null;
        }
        /// <summary>
        /// Sorts all levels ascending by the cached key and returns the first one that
        /// query.Matches accepts. When none matches and fallbackToLast is true, it returns the last
        /// level in that order; otherwise it returns null. A document with no levels yields null
        /// whatever the fallback flag.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByElevation(this global::Autodesk.Revit.DB.Document document, double elevation, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            LevelElevationQuery query = new();
            query.Calibration = calibration;
            query.Elevation = elevation;
            // The caller's calibration, possibly null, is stored first and then replaced by
            // whatever OptionsDefaults.GetOrDefault returns for it.
            query.Calibration = global::AppDefaults.OptionsDefaults.GetOrDefault(query.Calibration);
            // The key selector is built on first use and stored in
            // DelegateCache.LevelElevationKey, so later calls find it non-null and skip the
            // assignment. ToList turns the sorted sequence into a list because the fallback needs
            // Count and indexed access to the last element.
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Level> levels = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.OrderBy(global::System.Linq.Enumerable.Cast<global::Autodesk.Revit.DB.Level>(new global::Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(global::Autodesk.Revit.DB.Level))), DelegateCache.LevelElevationKey ?? (DelegateCache.LevelElevationKey = DelegateCache.DelegateSource.GetLevelElevation)));

            if (levels.Count == 0)
                return null;

            // FirstOrDefault walks the sorted list in order, so when several levels are accepted
            // the earliest in ascending order wins.
            global::Autodesk.Revit.DB.Level level = global::System.Linq.Enumerable.FirstOrDefault(levels, query.Matches);

            // With fallbackToLast false a miss returns null. With it true, a miss over levels
            // sorted as A, B, C returns C.
            if (level == null && fallbackToLast)
                level = levels[levels.Count - 1];

            return level;
        }
        /// <summary>
        /// Reduces the source to its bounding volume, and a null volume returns null before any
        /// search. Otherwise the lower bound's value is converted with the Length spec into Revit
        /// internal units and passed to FindLevelByElevation.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByParameter(this global::Autodesk.Revit.DB.Document document, global::Geometry.LevelSource source, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            global::Geometry.BoundingVolume volume = global::CurveGeometry.GeometryExtensions.GetBoundingVolume(source);

            if (volume == null)
                return null;

            return FindLevelByElevation(document, ElementBuilders.ConvertToInternalUnits(volume.LowerBound.Value, global::Autodesk.Revit.DB.SpecTypeId.Length), calibration, fallbackToLast);
        }
        /// <summary>
        /// Mirrors FindLevelByElevation, but the list is sorted descending by a separate cached
        /// key. The first accepted level is therefore the earliest in descending order, and the
        /// fallback is the last level in that order. It keeps its own LevelElevationKeyDescending
        /// cache entry and uses a DescendingLevelQuery.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByElevationDescending(this global::Autodesk.Revit.DB.Document document, double elevation, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            DescendingLevelQuery query = new();
            query.Calibration = calibration;
            query.Elevation = elevation;
            query.Calibration = global::AppDefaults.OptionsDefaults.GetOrDefault(query.Calibration);
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Level> levels = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.OrderByDescending(global::System.Linq.Enumerable.Cast<global::Autodesk.Revit.DB.Level>(new global::Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(global::Autodesk.Revit.DB.Level))), DelegateCache.LevelElevationKeyDescending ?? (DelegateCache.LevelElevationKeyDescending = DelegateCache.DelegateSource.GetLevelElevationDescending)));

            if (levels.Count == 0)
                return null;

            global::Autodesk.Revit.DB.Level level = global::System.Linq.Enumerable.FirstOrDefault(levels, query.Matches);

            if (level == null && fallbackToLast)
                level = levels[levels.Count - 1];

            return level;
        }
        /// <summary>
        /// Works like FindLevelByParameter, but feeds the volume's upper bound, converted to
        /// internal units, into the descending search.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByParameterDescending(this global::Autodesk.Revit.DB.Document document, global::Geometry.LevelSource source, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            global::Geometry.BoundingVolume volume = global::CurveGeometry.GeometryExtensions.GetBoundingVolume(source);

            if (volume == null)
                return null;

            return FindLevelByElevationDescending(document, ElementBuilders.ConvertToInternalUnits(volume.UpperBound.Value, global::Autodesk.Revit.DB.SpecTypeId.Length), calibration, fallbackToLast);
        }
        /// <summary>
        /// A null point returns null before any search. Otherwise the point's Z is passed
        /// unchanged, with no unit conversion, because XYZ coordinates from the Revit API are
        /// already in internal units.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByPointDescending(this global::Autodesk.Revit.DB.Document document, global::Autodesk.Revit.DB.XYZ point, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            if (point == null)
                return null;

            return FindLevelByElevationDescending(document, point.Z, calibration, fallbackToLast);
        }
        /// <summary>
        /// Unbound curves have no finite extent to sample, so they return null before any search.
        /// </summary>
        public static global::Autodesk.Revit.DB.Level FindLevelByCurveDescending(this global::Autodesk.Revit.DB.Document document, global::Autodesk.Revit.DB.Curve curve, global::Configuration4.Calibration calibration = null, bool fallbackToLast = true)
        {
            if (curve == null || !curve.IsBound)
                return null;

            // The curve is tessellated into points, and the minimum of the cached PointZSelector
            // over those points becomes the elevation passed to the descending search.
            return FindLevelByElevationDescending(document, global::System.Linq.Enumerable.Min(curve.Tessellate(), DelegateCache.PointZSelector ?? (DelegateCache.PointZSelector = DelegateCache.DelegateSource.GetPointZ)), calibration, fallbackToLast);
        }
        /// <summary>
        /// Maps a Revit structural material type and a material name to a library entry. Blank
        /// names return null at once. Only Concrete, PrecastConcrete, Steel, Aluminum and Wood are
        /// searched; every other type falls through to null.
        /// </summary>
        public static global::App.Models.IBeam FindStructuralMaterial(this global::Autodesk.Revit.DB.Structure.StructuralMaterialType materialType, string materialName)
        {
            if (string.IsNullOrWhiteSpace(materialName))
                return null;

            switch (materialType)
            {
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete:
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.PrecastConcrete:
                    // The library list for the category is filtered with a cached predicate. The
                    // first entry whose Name occurs as a case-sensitive substring of materialName
                    // wins: a name of "Concrete C30" is matched by an entry named "C30" if that
                    // entry comes first.
                    foreach (global::Core.IProperties concrete in global::System.Linq.Enumerable.Where(global::App.Utilities.MaterialLibrary.GetMaterials(global::App.Strings.StringTable.MaterialCategoryName()), DelegateCache.ConcreteFilter ?? (DelegateCache.ConcreteFilter = DelegateCache.DelegateSource.IsConcrete)))
                    {
                        // The test runs in library order, so a short entry name contained in a
                        // longer one can win over it. The result is cast with as, so if the first
                        // matching entry is not an IBeam the method returns null instead of trying
                        // later entries.
                        if (materialName.Contains(concrete.Name))
                            return concrete as global::App.Models.IBeam;
                    }

                    break;
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel:
                    // Same search as the concrete branch, using the steel predicate and its own
                    // cache field.
                    foreach (global::Core.IProperties steel in global::System.Linq.Enumerable.Where(global::App.Utilities.MaterialLibrary.GetMaterials(global::App.Strings.StringTable.MaterialCategoryName()), DelegateCache.SteelFilter ?? (DelegateCache.SteelFilter = DelegateCache.DelegateSource.IsSteel)))
                    {
                        if (materialName.Contains(steel.Name))
                            return steel as global::App.Models.IBeam;
                    }

                    break;
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Aluminum:
                    // Same search as the concrete branch, using the aluminum predicate and its own
                    // cache field.
                    foreach (global::Core.IProperties aluminum in global::System.Linq.Enumerable.Where(global::App.Utilities.MaterialLibrary.GetMaterials(global::App.Strings.StringTable.MaterialCategoryName()), DelegateCache.AluminumFilter ?? (DelegateCache.AluminumFilter = DelegateCache.DelegateSource.IsAluminum)))
                    {
                        if (materialName.Contains(aluminum.Name))
                            return aluminum as global::App.Models.IBeam;
                    }

                    break;
                case global::Autodesk.Revit.DB.Structure.StructuralMaterialType.Wood:
                    // Same search as the concrete branch, using the wood predicate and its own
                    // cache field.
                    foreach (global::Core.IProperties wood in global::System.Linq.Enumerable.Where(global::App.Utilities.MaterialLibrary.GetMaterials(global::App.Strings.StringTable.MaterialCategoryName()), DelegateCache.WoodFilter ?? (DelegateCache.WoodFilter = DelegateCache.DelegateSource.IsWood)))
                    {
                        if (materialName.Contains(wood.Name))
                            return wood as global::App.Models.IBeam;
                    }

                    break;
            }

            return null;
        }
        /// <summary>
        /// Returns ids of elements in the linked document that fall in the view's volume, with
        /// spatial elements added through a separate point test. A null view or link returns null,
        /// while an unsupported view type returns an empty list after a warning, so callers must
        /// handle both.
        /// </summary>
        public static global::System.Collections.Generic.IEnumerable<global::Autodesk.Revit.DB.ElementId> GetElementIdsInLinkedVolume(this global::Autodesk.Revit.DB.View view, global::Autodesk.Revit.DB.RevitLinkInstance linkInstance, global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementFilter> filters = null)
        {
            if (view == null || linkInstance == null)
                return null;

            // Only plan, 3D and section views are handled; any other view type takes the warning
            // path.
            if (!(view is global::Autodesk.Revit.DB.ViewPlan) && !(view is global::Autodesk.Revit.DB.View3D) && !(view is global::Autodesk.Revit.DB.ViewSection))
            {
                global::AssemblyHooks.Logger.LogWarning(global::App.Strings.StringTable.UnsupportedViewMessage());

                return new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId>();
            }

            global::Autodesk.Revit.DB.Document linkDocument = linkInstance.GetLinkDocument();
            // The view volume is moved into the link's coordinates first, so the solid filter and
            // the point tests compare geometry in the same frame as the linked elements.
            global::Autodesk.Revit.DB.Solid volume = GetViewVolumeInLinkCoordinates(view, linkInstance);
            global::Autodesk.Revit.DB.ElementIntersectsSolidFilter solidFilter = new(volume);
            // Spatial elements are tested by one calculation point each, not through the solid
            // filter, and their ids are appended after the collector results.
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId> spatialIds = GetSpatialElementIdsIntersecting(linkDocument, volume);
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId> ids;

            if (filters == null)
            {
                // Without caller filters, every non-type element intersecting the volume is kept,
                // and all spatial ids found above are appended.
                ids = global::System.Linq.Enumerable.ToList(new global::Autodesk.Revit.DB.FilteredElementCollector(linkDocument).WherePasses(solidFilter).WhereElementIsNotElementType().ToElementIds());
                ids.AddRange(spatialIds);
            }
            else
            {
                // The caller's filters are OR-ed together and then AND-ed with the solid filter,
                // so an element must match at least one caller filter and also intersect the
                // volume.
                global::Autodesk.Revit.DB.LogicalOrFilter anyFilter = new(filters);
                global::Autodesk.Revit.DB.LogicalAndFilter combinedFilter = new(anyFilter, solidFilter);
                ids = global::System.Linq.Enumerable.ToList(new global::Autodesk.Revit.DB.FilteredElementCollector(linkDocument).WherePasses(combinedFilter).WhereElementIsNotElementType().ToElementIds());

                foreach (global::Autodesk.Revit.DB.ElementId spatialId in spatialIds)
                {
                    // Spatial ids must also pass the caller's filters, so they are limited by the
                    // caller's filters just like the other results.
                    if (anyFilter.PassesFilter(linkDocument, spatialId))
                        ids.Add(spatialId);
                }
            }

            return ids;
        }
        /// <summary>
        /// Collects every SpatialElement in the document and keeps those whose point from
        /// GetCalculationPoint, called with false, lies inside the solid according to
        /// IsPointInsideSolid.
        /// </summary>
        private static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId> GetSpatialElementIdsIntersecting(global::Autodesk.Revit.DB.Document document, global::Autodesk.Revit.DB.Solid solid)
        {
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.SpatialElement> spatialElements = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Cast<global::Autodesk.Revit.DB.SpatialElement>(new global::Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(global::Autodesk.Revit.DB.SpatialElement)).ToElements()));
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId> ids = new();

            foreach (global::Autodesk.Revit.DB.SpatialElement spatialElement in spatialElements)
            {
                if (IsPointInsideSolid(GetCalculationPoint(spatialElement, false), solid))
                    ids.Add(spatialElement.Id);
            }

            return ids;
        }
        /// <summary>
        /// The link's total transform maps link coordinates into the host, so its inverse carries
        /// the host view volume into the link. An identity transform skips this step and returns
        /// the view volume as is, without building a transformed copy.
        /// </summary>
        private static global::Autodesk.Revit.DB.Solid GetViewVolumeInLinkCoordinates(this global::Autodesk.Revit.DB.View view, global::Autodesk.Revit.DB.RevitLinkInstance linkInstance)
        {
            global::Autodesk.Revit.DB.Solid volume = GetViewVolume(view, true);
            global::Autodesk.Revit.DB.Transform transform = linkInstance.GetTotalTransform();

            if (transform.IsIdentity)
                return volume;
            else
                return global::Autodesk.Revit.DB.SolidUtils.CreateTransformed(volume, transform.Inverse);
        }
        /// <summary>
        /// Looks in the host document for the first RevitLinkInstance that search.Matches accepts
        /// for the linked document. Null documents log an error and matching path names log a
        /// warning; each of these returns null. A miss logs an error and still returns the null
        /// result.
        /// </summary>
        public static global::Autodesk.Revit.DB.RevitLinkInstance FindLinkInstanceFor(this global::Autodesk.Revit.DB.Document linkedDocument, global::Autodesk.Revit.DB.Document hostDocument)
        {
            LinkInstanceSearch search = new();
            search.LinkedDocument = linkedDocument;

            if (search.LinkedDocument == null)
            {
                global::AssemblyHooks.Logger.LogError(global::App.Strings.StringTable.NullLinkedDocumentMessage());

                return null;
            }

            if (hostDocument == null)
            {
                global::AssemblyHooks.Logger.LogError(global::App.Strings.StringTable.NullHostDocumentMessage());

                return null;
            }

            // When both documents report the same PathName, they are treated as the same document
            // and no collector runs.
            if (search.LinkedDocument.PathName == hostDocument.PathName)
            {
                global::AssemblyHooks.Logger.LogWarning(global::App.Strings.StringTable.SameDocumentPrefix() + search.LinkedDocument.PathName + global::App.Strings.StringTable.SameDocumentSuffix());

                return null;
            }

            global::Autodesk.Revit.DB.RevitLinkInstance linkInstance = global::System.Linq.Enumerable.FirstOrDefault(global::System.Linq.Enumerable.Cast<global::Autodesk.Revit.DB.RevitLinkInstance>(new global::Autodesk.Revit.DB.FilteredElementCollector(hostDocument).OfClass(typeof(global::Autodesk.Revit.DB.RevitLinkInstance))), search.Matches);

            if (linkInstance == null)
                global::AssemblyHooks.Logger.LogError(global::App.Strings.StringTable.LinkNotFoundPrefix() + search.LinkedDocument.PathName + global::App.Strings.StringTable.LinkNotFoundSuffix());

            return linkInstance;
        }
        /// <summary>
        /// Resolves the host through GetHostDocument and passes it to FindLinkInstanceFor. A null
        /// linked document returns null without the error log that FindLinkInstanceFor would write.
        /// </summary>
        public static global::Autodesk.Revit.DB.RevitLinkInstance FindLinkInstance(this global::Autodesk.Revit.DB.Document linkedDocument)
        {
            return linkedDocument != null ? FindLinkInstanceFor(linkedDocument, GetHostDocument(linkedDocument)) : null;
        }
        /// <summary>
        /// Looks a link instance up by name through FindElementIdsByName, passing true as its flag.
        /// A null document logs an error and a blank name returns null quietly. When several ids
        /// match, a warning is logged but the first id is still used.
        /// </summary>
        public static global::Autodesk.Revit.DB.RevitLinkInstance FindLinkInstanceByName(this global::Autodesk.Revit.DB.Document document, string name)
        {
            if (document == null)
            {
                global::AssemblyHooks.Logger.LogError(global::App.Strings.StringTable.NullDocumentMessage());

                return null;
            }

            if (string.IsNullOrWhiteSpace(name))
                return null;

            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ElementId> ids = FindElementIdsByName(document, name, true);

            if (ids.Count > 1)
            {
                // The handler is created with a hint of 55 literal characters and 2 formatted
                // values. These only size its buffer, so the message stays correct even if the
                // literals differ in length.
                global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler message = new(55, 2);
                message.AppendLiteral(global::App.Strings.StringTable.MultipleLinksPrefix());
                message.AppendFormatted(name);
                message.AppendLiteral(global::App.Strings.StringTable.MultipleLinksMiddle());
                message.AppendFormatted(document.Title);
                message.AppendLiteral(global::App.Strings.StringTable.Text168());
                global::AssemblyHooks.Logger.LogWarning(message.ToStringAndClear());
            }

            // GetElement is cast with as, so an id that does not resolve to a RevitLinkInstance
            // also yields null.
            if (ids.Count != 0)
                return document.GetElement(ids[0]) as global::Autodesk.Revit.DB.RevitLinkInstance;

            return null;
        }
        /// <summary>
        /// Chooses a display name by link state. A loaded link gives its linked document's Title.
        /// An unloaded link from a local path gives the file name without extension, so a path
        /// ending in Site.rvt gives Site. Any other unloaded link falls back to the instance's own
        /// Name.
        /// </summary>
        public static string GetLinkDisplayName(this global::Autodesk.Revit.DB.RevitLinkInstance linkInstance)
        {
            global::Autodesk.Revit.DB.RevitLinkType linkType = linkInstance.Document.GetElement(linkInstance.GetTypeId()) as global::Autodesk.Revit.DB.RevitLinkType;
            string name;

            if (linkType.GetLinkedFileStatus() == global::Autodesk.Revit.DB.LinkedFileStatus.Loaded)
                name = linkInstance.GetLinkDocument().Title;
            else
            {
                if (linkType.IsFromLocalPath())
                {
                    global::Autodesk.Revit.DB.ModelPath modelPath = linkType.GetExternalFileReference().GetPath();
                    string userPath = global::Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(modelPath);
                    name = global::System.IO.Path.GetFileNameWithoutExtension(userPath);
                }
                else
                    name = linkInstance.Name;
            }

            return name;
        }
        /// <summary>
        /// Dispatches on the host's runtime type to the matching face gatherer. Walls, floors,
        /// ceilings and roofs each have their own routine, and any other HostObject goes to
        /// GetUnsupportedFaces.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> GetHostFaces(this global::Autodesk.Revit.DB.HostObject host, global::Configuration4.Calibration calibration)
        {
            switch (host)
            {
                case global::Autodesk.Revit.DB.Wall wall:
                    return GetWallFaces(wall, calibration);
                case global::Autodesk.Revit.DB.Floor floor:
                    return GetFloorTopFaces(floor, calibration);
                case global::Autodesk.Revit.DB.Ceiling ceiling:
                    return GetCeilingFaces(ceiling, calibration);
                case global::Autodesk.Revit.DB.RoofBase roof:
                    return GetRoofFaces(roof, calibration);
                default:
                    return GetUnsupportedFaces(host, calibration);
            }
        }
        /// <summary>
        /// Returns the planar faces of a straight wall that lie in the vertical plane through its
        /// location line. A wall whose location curve is not a Line, such as an arc, logs an error
        /// and returns null rather than an empty list.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> GetWallFaces(this global::Autodesk.Revit.DB.Wall wall, global::Configuration4.Calibration calibration)
        {
            WallFaceSearch search = new();
            global::Autodesk.Revit.DB.Line line = ((wall?.Location as global::Autodesk.Revit.DB.LocationCurve)?.Curve) as global::Autodesk.Revit.DB.Line;

            if (line == null)
            {
                global::AssemblyHooks.Logger.LogError(global::App.Strings.StringTable.WallWithoutLineMessage());

                return null;
            }

            // Crossing the unit line direction with the Z axis gives a horizontal vector
            // perpendicular to the wall in plan. For a horizontal location line it has unit
            // length, so dot products with it are true cosines and distances.
            global::Autodesk.Revit.DB.XYZ normal = line.Direction.CrossProduct(global::Autodesk.Revit.DB.XYZ.BasisZ);
            search.Plane = global::Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(normal, line.Origin);
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Solid> solids = GetSolids(wall, new global::Autodesk.Revit.DB.Options(), null);
            // Each solid from GetSolids is cut through search.CutWithPlane after search.Plane is
            // set. Pieces rejected by the cached NonEmptySolidFilter predicate are dropped.
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Solid> cutSolids = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(global::System.Linq.Enumerable.Select(solids, search.CutWithPlane), DelegateCache.NonEmptySolidFilter ?? (DelegateCache.NonEmptySolidFilter = DelegateCache.DelegateSource.IsNonEmptySolid)));
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> faces = new();

            foreach (global::Autodesk.Revit.DB.Solid solid in cutSolids)
            {
                foreach (global::Autodesk.Revit.DB.Face face in solid.Faces)
                {
                    if (!(face is global::Autodesk.Revit.DB.PlanarFace planarFace))
                        continue;

                    // Keeps faces whose normal is parallel or opposite to the plane normal. 1 −
                    // |cos| is 0 for an exact match, and a threshold of 0.001 admits tilts up to
                    // about 2.6 degrees, since cos 2.56° ≈ 0.999.
                    if (1d - global::System.Math.Abs(planarFace.FaceNormal.DotProduct(normal)) > calibration.Threshold)
                        continue;

                    // Then requires the face origin to lie within Tolerance of the plane, measured
                    // along the normal. This keeps faces on the cut plane and drops parallel faces
                    // elsewhere on the wall.
                    if (global::System.Math.Abs(normal.DotProduct(planarFace.Origin - search.Plane.Origin)) > calibration.Tolerance)
                        continue;

                    faces.Add(planarFace);
                }
            }

            return faces;
        }
        /// <summary>
        /// Resolves each top-face reference that HostObjectUtils reports for the floor and keeps
        /// only the planar ones, so curved top faces are left out.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> GetFloorTopFaces(this global::Autodesk.Revit.DB.Floor floor, global::Configuration4.Calibration calibration)
        {
            global::System.Collections.Generic.List<global::Autodesk.Revit.DB.Face> faces = new();

            foreach (global::Autodesk.Revit.DB.Reference reference in global::Autodesk.Revit.DB.HostObjectUtils.GetTopFaces(floor))
            {
                if (floor.GetGeometryObjectFromReference(reference) is global::Autodesk.Revit.DB.PlanarFace planarFace)
                    faces.Add(planarFace);
            }

            return faces;
        }
    }
}
