/*
 * Collects 2D view geometry from a Revit custom export into per-element records, then groups those
 * records for a diagram model. The exporter's callbacks drive the work. OnElementBegin2D and
 * OnLinkBegin set the current element, key, category and link transform. The face, edge, curve,
 * polyline and text callbacks then filter geometry against the crop boxes, the view outline and
 * the element bounds before projecting it onto the view plane. Each Add method stores its result
 * under the current key in recordsByKey and creates the record on first use, while raw points
 * collect in pointsByKey. After the export, CollectGeometry resolves each record's element again,
 * sets its flags and terminal point, and sorts the records into groups.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using LineSegment = Geometry.LineSegment;
using Curve2 = Geometry.Curve2;
using ElementNode = Autodesk.Revit.DB.ElementNode;

namespace App.RebarGeometry
{
    /// <summary>
    /// All export state lives in fields shared between callbacks, so a geometry callback only makes
    /// sense after OnElementBegin2D has set currentElement and currentKey for the element being
    /// visited.
    /// </summary>
    public class GeometryExportContext : IExportContext2D
    {
        #region main_header
        /// <summary>
        /// Profile from the export settings. Its Left plane is the target for all projection and
        /// rebasing of view geometry, Border is the direction used for depth ordering, and Outline
        /// bounds what counts as inside the view.
        /// </summary>
        private ViewExportContext viewContext;
        /// <summary>
        /// Categories whose faces OnFaceBegin exports; elements in other categories are kept only
        /// when their key is in includedKeys.
        /// </summary>
        private readonly List<long> faceCategoryIds;
        /// <summary>
        /// Categories exempt from the hidden-in-document checks in OnCurve and CreateFaceFrame, and
        /// the allowed categories for OnPolylineSegments.
        /// </summary>
        private readonly List<long> curveCategoryIds;
        /// <summary>
        /// Application short-curve tolerance in internal units; linked MEP curves at or below this
        /// length are left untransformed in ApplyMepCurveGeometry.
        /// </summary>
        private double shortTol;
        /// <summary>
        /// Minimum length for edges, element extents and face UV diagonals, and the tolerance for
        /// simplifying polyline vertices.
        /// </summary>
        private double linSegTol;
        /// <summary>
        /// Decides which record type CreateElementRecord builds for an element id.
        /// </summary>
        private Dictionary<ElementId, SharedKindG> elementKinds;
        /// <summary>
        /// Maps each link instance's integer id to its linked document; CollectGeometry uses it to
        /// resolve records that carry a link id.
        /// </summary>
        private Dictionary<long, Document> linkDocuments;
        private Document doc = null;
        private View view = null;
        /// <summary>
        /// Integer id of the link instance being visited, or -1 while visiting host elements;
        /// OnLinkEnd restores -1.
        /// </summary>
        private long currentLink = -1;
        private Element currentElement = null;
        private IExportSettings settings = null;
        /// <summary>
        /// Key under which every Add method and RecordPendingPoints store data. It must be set
        /// before they run, because a null dictionary key throws.
        /// </summary>
        private ElementKey2 currentKey = null;
        /// <summary>
        /// Keys that pass the face and curve category filters even when their category is not
        /// listed.
        /// </summary>
        private List<ElementKey2> includedKeys = new List<ElementKey2>();
        /// <summary>
        /// Corner of the view outline that lies farthest along Border; OnFaceBegin drops loops
        /// whose anchor is on its negative side.
        /// </summary>
        private Vector3D farCorner = null;
        private BoundingBoxXYZ boundingBox = null;
        /// <summary>
        /// Bounding box of the current element, moved into host space while a link matrix is
        /// active. Loops, edges and text are tested against it to decide whether they need a
        /// transform.
        /// </summary>
        private BoundingBox elementBounds = null;
        /// <summary>
        /// Crop regions in view space; geometry whose projected bounds meet none of them is
        /// skipped.
        /// </summary>
        private List<BoundingBox> cropBoxes = null;
        /// <summary>
        /// Selected element ids per link instance id, with -1 for the host; null turns selection
        /// filtering off.
        /// </summary>
        private Dictionary<long, List<ElementId>> selectedElementIds = null;
        /// <summary>
        /// Element ids per document path. A listed element of kind Kind0 becomes a RoutedSegment,
        /// and CreateFaceFrame uses its location line as the frame origin.
        /// </summary>
        private Dictionary<string, List<ElementId>> elementIdsByDocument = null;
        /// <summary>
        /// Link matrix that OnFaceBegin stores per key for round pipes and ducts, so
        /// ApplyMepCurveGeometry can later move their curves into host space.
        /// </summary>
        private Dictionary<ElementKey2, Matrix4x4> keyTransforms = null;
        /// <summary>
        /// Link transform and its matrix form, set by OnLinkBegin and cleared by OnLinkEnd. A
        /// non-null matrix also tells OnElementBegin2D to move element bounds into host space.
        /// </summary>
        private Transform currentLinkTransform = null;
        private Transform currentElementTransform = null;
        private Matrix4x4 currentLinkMatrix = null;
        /// <summary>
        /// Integer category id of the current element. It is 0 before any element is visited, and
        /// the face and polyline filters treat 0 as no filter.
        /// </summary>
        private long currentCategoryId = 0;
        private bool includeAnnotations = false;
        /// <summary>
        /// Untransformed points gathered per key; CollectGeometry picks a terminal point from them.
        /// </summary>
        private Dictionary<ElementKey2, List<Vector3D>> pointsByKey = new Dictionary<ElementKey2, List<Vector3D>>();
        /// <summary>
        /// One record per element key, created lazily by the Add methods and consumed by
        /// CollectGeometry.
        /// </summary>
        private Dictionary<ElementKey2, Network2> recordsByKey = new Dictionary<ElementKey2, Network2>();
        /// <summary>
        /// Records flagged by MarkRecordComplete after polyline segments or coplanar edges were
        /// added for them.
        /// </summary>
        private HashSet<Network2> completedRecords = new HashSet<Network2>();

        /// <summary>
        /// Caches settings, tolerances and lookups from the export cache; the current link state
        /// starts out as the host.
        /// </summary>
        public GeometryExportContext(
            Document doc,
            Dictionary<long, List<ElementId>> selectedElementIds,
            bool includeAnnotations,
            ExportCache cache,
            List<ElementKey2> includedKeys,
            Dictionary<ElementId, SharedKindG> elementKinds
            )
        {
            this.doc = doc;
            this.includedKeys = includedKeys;
            settings = cache.Settings;
            // ShortCurveTolerance is converted with the length spec so it can be compared with the
            // PathLength of converted curves.
            shortTol = ElementConverters.ConvertToInternal(doc.Application.ShortCurveTolerance, SpecTypeId.Length);
            currentLink = -1;
            currentLinkTransform = null;
            currentLinkMatrix = null;
            viewContext = cache.Settings.Profile;
            BoundingBox outline = viewContext.Outline;
            var corners = new List<Vector3D>() { outline.Min, outline.Max };
            // Sorting the two outline corners by GetSortKey and taking the last one picks the
            // corner with the larger dot product along Border. GetSortKey reads viewContext, so
            // this line must stay after viewContext is assigned. Example: with Border (0,0,1), Min
            // at z 0 and Max at z 5, Max is chosen.
            this.farCorner = corners.OrderBy(GetSortKey).Last();
            this.view = cache.Settings.Profile.ActiveView;
            this.cropBoxes = cache.Settings.Profile.Boundaries;
            this.selectedElementIds = selectedElementIds;
            this.elementKinds = elementKinds;
            this.elementIdsByDocument = cache.ElementIdsByDocument;
            this.linSegTol = cache.LinearTolerance;
            this.includeAnnotations = includeAnnotations;
            this.faceCategoryIds = cache.FaceCategoryIds;
            this.curveCategoryIds = cache.CurveCategoryIds;
            this.keyTransforms = new Dictionary<ElementKey2, Matrix4x4>();
            // Keys are the link instances' integer ids, the same ids OnElementBegin2D stores in
            // currentLink; ToDictionary throws if two links share an id.
            this.linkDocuments = cache.Settings.LinksByName.Values
                    .ToDictionary(e => RevitExtensions.ElementExtensions.GetIntegerId(e.Id), e => e.GetLinkDocument());
        }

        /// <summary>
        /// Turns the collected records into ModelGroups. A record is dropped if CollectEdges finds
        /// no edges, or if its element cannot be resolved or has no category. The remaining records
        /// get flags, a terminal point and, for connections, MEP curve geometry. Each then goes
        /// into the frames, sections or markers list by its runtime type.
        /// </summary>
        public ModelGroups CollectGeometry(ViewExportContext context)
        {
            List<Segment3> segments = new List<Segment3>();
            List<Connection> connections = new List<Connection>();
            List<ExtendedNetwork> networks = new List<ExtendedNetwork>();
            // The view origin. Ordering the points by their offset from it along the view direction
            // puts the point nearest the viewer first.
            var referencePoint = context.Left.Origin;
            foreach (var item in recordsByKey)
            {
                var record = item.Value;
                if (GeometryExtensions.CollectEdges(record).Count == 0) { continue; }
                long linkId = ElementExtensions.GetPairedId(record);
                ElementId elementId = ElementConverters.ToElementId(ElementExtensions.GetElementIdValue(record));
                // A positive paired id means the record came from a link. If that link's document
                // is not in linkDocuments, the lookup falls back to the host document.
                Element element = (linkId > 0 && linkDocuments.TryGetValue(linkId, out var document))
                    ? document.GetElement(elementId)
                    : doc.GetElement(elementId);
                if (element?.Category == null) { continue; }
                // ApplyMepCurveGeometry runs before the terminal check below. Whenever the element
                // has curves, it sets Terminal to the curve point at parameter 0.5, so such
                // connections skip the point-based terminal search.
                if (record is Connection connection) { ApplyMepCurveGeometry(element, connection, settings); }

                var category = (BuiltInCategory)RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id);
                record.IsExpanded = settings.ExcludedCategories.Contains(category);
                record.IsSelected = ElementExtensions.IsMaskingRegion(element);
                record.IsActive = CategoryPresets.ElectricalCategories.Contains(category);
                record.IsLocked = CategoryPresets.GridCategories.Contains(category);

                if (element is Wall wall && wall.Location is LocationCurve wallCurve)
                {
                    // For walls, Parent receives the direction of the wall's location line.
                    record.Parent = GeometryExtensions.GetLineDirection(ElementConverters.ToCurveData(wallCurve.Curve));
                }
                if (record.Terminal == null)
                {
                    Vector3D terminal = null;
                    // Spatial elements take their location point as the terminal.
                    if (element is SpatialElement)
                    { terminal = ElementConverters.XyzToPointData((element.Location as LocationPoint).Point); }
                    else if (pointsByKey.TryGetValue(item.Key, out var points))
                    {
                        // A RoutedSegment takes its highest recorded point. Other records order
                        // their points by offset from the view origin along Border and take the
                        // smallest. Example: offsets 3, -2 and 7 select the point at -2.
                        terminal = (record is RoutedSegment)
                            ? points.OrderByDescending(e => e.Z).FirstOrDefault()
                            : points.OrderBy(e => GeometryExtensions.DotWithDirection(e, referencePoint, context.Border)).FirstOrDefault();
                    }
                    // For pipe categories, the terminal's Z is pushed to the lowest double for
                    // elements that IsNonMaskingRegion accepts and to the highest double for all
                    // others. The point changed here is the instance held in pointsByKey.
                    if (terminal != null && CategoryPresets.PipeCategories.Contains(category))
                    {
                        if (ElementExtensions.IsNonMaskingRegion(element))
                        { terminal.Z = double.MinValue; }
                        else { terminal.Z = double.MaxValue; }
                    }
                    // The record receives a deep clone, so it does not share the point instance
                    // stored in pointsByKey.
                    record.Terminal = terminal != null ? Cloner.DeepClone(terminal) : null;
                }
                record.IsReadOnly = ElementExtensions.IsLargeGeometry(element, record);
                record.IsDirty = ElementExtensions.IsVisibleInDiscipline(element, context);
                // The type checks run in this order, so a record that matches several types lands
                // in the first matching list.
                if (record is Connection connectionRecord) { connections.Add(connectionRecord); }
                else if (record is ExtendedNetwork network) { networks.Add(network); }
                else if (record is Segment3 segment) { segments.Add(segment); }
                else if (record is RoutedSegment routed) { segments.Add((Segment3)routed); }
            }

            // Layers holds every kept record: markers first, then sections, then frames.
            return new ModelGroups()
            {
                Frames = networks,
                Sections = connections,
                Markers = segments,
                Layers = segments.Cast<Network2>().Concat(connections).Concat(networks).ToList()
            };
        }

        /// <summary>
        /// Builds an empty record for currentElement from its kind. Kind0 gives a RoutedSegment
        /// when the element is listed under its document's path name and a Segment3 otherwise.
        /// Kind1 gives a Connection and Kind2 an ExtendedNetwork.
        /// </summary>
        public Network2 CreateElementRecord()
        {
            bool isRouted = false;
            string title = this.currentElement.Document.PathName;
            List<ElementId> ids;
            // The lookup uses the document's full path name, so an element whose document path is
            // not a key is never routed.
            if (this.elementIdsByDocument.TryGetValue(title, out ids))
            {
                isRouted = ids.Contains(this.currentElement.Id);
            }
            Network2 record = null;
            this.elementKinds.TryGetValue(this.currentElement.Id, out var kind);
            if (kind == SharedKindG.Kind0)
            {
                if (isRouted) record = new RoutedSegment();
                else record = new Segment3();
            }
            else if (kind == SharedKindG.Kind1) record = new Connection();
            else if (kind == SharedKindG.Kind2) record = new ExtendedNetwork();
            // AddHandle attaches the current element and currentLink to the new record.
            ViewTagExtensions.AddHandle(record, this.currentElement, this.currentLink);
            return record;
        }

        /// <summary>
        /// Fills a connection's geometry from the element's curves. It sets the terminal at
        /// parameter 0.5, the start curve in world space, the end curve rebased onto the view
        /// plane, the weight from the offset parameter and, for round pipes or ducts that cross the
        /// view, a buffer outline. A null curve result leaves the connection untouched.
        /// </summary>
        public void ApplyMepCurveGeometry(Element element, Connection connection, IExportSettings exportSettings)
        {
            Polyline curves = ElementExtensions.GetElementCurves(element, exportSettings);
            if (curves == null) { return; }

            connection.Terminal = GeometryExtensions3.PointAt(curves, 0.5);

            // When the profile is not visible, duct terminals are clamped to the level height
            // inside the element's box. Example: with the box spanning Z 2 to 8, a Height of 10
            // gives Z 8, a Height of 5 gives Z 5, and a Height of 1 keeps the curve point's Z.
            if (!exportSettings.Profile.IsVisible)
            {
                var category = (BuiltInCategory)RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id);
                if (CategoryPresets.DuctCategories.Contains(category))
                {
                    var levelZ = exportSettings.Profile.Height;
                    var bb = ElementConverters.ToBoundsData(element.get_BoundingBox(null));
                    if (levelZ > bb.Max.Z)
                    {
                        connection.Terminal.Z = bb.Max.Z;
                    }
                    else if (levelZ > bb.Min.Z)
                    {
                        connection.Terminal.Z = levelZ;
                    }
                }
            }

            Curve2 worldCurve = curves;
            // Only linked curves longer than the short tolerance are moved into host space, and
            // only when OnFaceBegin stored a matrix for this key. The key used is the one under
            // which this record is stored.
            if (GeometryExtensions3.PathLength(curves) > shortTol && ElementExtensions.GetPairedId(connection) > 0)
            {
                var recordKey = recordsByKey.FirstOrDefault(e => e.Value == connection).Key;
                if (recordKey != null && keyTransforms.TryGetValue(recordKey, out var linkMatrix))
                {
                    worldCurve = GeometryExtensions2.TransformItem(worldCurve, linkMatrix);
                }
            }

            Curve2 viewCurve = null;
            if (worldCurve != null)
            {
                // A parametric result is replaced by a polyline through its points, so Start holds
                // sampled corners rather than a parametric curve.
                if (worldCurve is ParametricCurve parametric) worldCurve = new Polyline() { Corners = parametric.Points };
                connection.Start = worldCurve;
                // RebaseLoop expresses the world curve in the Left plane's frame, and that
                // view-space curve becomes End.
                viewCurve = GeometryExtensions2.RebaseLoop(worldCurve, viewContext.Left);
                if (viewCurve is ParametricCurve projected) viewCurve = new Polyline() { Corners = projected.Points };
                connection.End = viewCurve;
            }

            bool needsBuffer = false;
            if (element is MEPCurve mepCurve)
            {
                connection.Weight = ElementConverters.ConvertToInternal(mepCurve.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM).AsDouble(), SpecTypeId.Length);
                if (ElementExtensions.IsRoundPipeOrDuct(element))
                {
                    LineSegment first = GeometryExtensions3.ToPeriods(curves).FirstOrDefault();
                    // A buffer is built only when the first segment is not parallel to the view
                    // within tolerance 15; parallel runs get no outline.
                    if (first != null) needsBuffer = !ElementExtensions.IsParallelTo(first, viewContext, 15d);
                }
            }
            if (needsBuffer)
            {
                CachedDimensions dimensions = ElementExtensions.GetCachedDimensions(element, exportSettings, true);
                // The buffer width comes from the cached Width when the profile is visible and
                // from Height otherwise, and half of it is the offset on each side. Example: a
                // Height of 0.4 gives an offset of 0.2 around the view curve.
                double size = viewContext.IsVisible ? dimensions.Width : dimensions.Height;
                Polyline buffer = viewCurve != null ? PathExtensions.BuildBufferFromShape(viewCurve, size / 2d, viewContext.Left) : null;
                if (buffer != null) connection.Edges.Add(buffer);
            }
        }

        /// <summary>
        /// Appends raw points for the current key and ignores null lists. The first list given for
        /// a key is stored as is, so later calls append into that same list object, and callers
        /// must not reuse it afterwards.
        /// </summary>
        public void RecordPendingPoints(List<Vector3D> list)
        {
            if (list == null) return;
            if (this.pointsByKey.ContainsKey(currentKey))
            {
                pointsByKey[currentKey].AddRange(list);
            }
            else
            {
                pointsByKey[currentKey] = list;
            }
        }

        /// <summary>
        /// Adds a view-space segment to the current record and creates the record through
        /// CreateElementRecord on first use. AddEdges, AddFaceLoop, AddPolyline and AddSolidLoop
        /// follow the same pattern.
        /// </summary>
        public void AddEdge(LineSegment edge)
        {
            if (!recordsByKey.TryGetValue(this.currentKey, out var record))
            {
                record = CreateElementRecord();
                this.recordsByKey[this.currentKey] = record;
            }
            record.Labels4.Add(edge);
        }

        public void AddEdges(List<LineSegment> edges)
        {
            if (!recordsByKey.TryGetValue(this.currentKey, out var record))
            {
                record = this.CreateElementRecord();
                this.recordsByKey[this.currentKey] = record;
            }
            record.Labels4.AddRange(edges);
        }

        /// <summary>
        /// Simplifies the loop in place with tolerance 1e-6 and then routes it by corner count and
        /// scope. The record is created even when the loop ends up as plain edges.
        /// </summary>
        public void AddFaceLoop(Polyline loop, ExportScope scope)
        {
            if (!this.recordsByKey.TryGetValue(currentKey, out var record))
            {
                record = this.CreateElementRecord();
                this.recordsByKey[currentKey] = record;
            }
            loop.Corners = PathExtensions.SimplifyPolyline(loop.Corners, 1E-06);
            // A loop left with 3 or fewer corners is split by ToPeriods into segments and added
            // through AddEdges. Larger loops go to Edges for Scope0 or RemovedEdges for Scope1,
            // and any other scope is dropped.
            if (!(loop.Corners.Count > 3))
            {
                this.AddEdges(GeometryExtensions3.ToPeriods(loop));
            }
            else if (scope == ExportScope.Scope0)
            {
                record.Edges.Add(loop);
            }
            else if (scope == ExportScope.Scope1)
            {
                record.RemovedEdges.Add(loop);
            }
        }

        public void AddPolyline(Polyline polyline)
        {
            if (!this.recordsByKey.TryGetValue(currentKey, out var record))
            {
                record = this.CreateElementRecord();
                this.recordsByKey[currentKey] = record;
            }
            // Copies the corner list so later changes to the caller's list do not reach
            // PendingEdges; the point objects themselves are shared.
            record.PendingEdges.Add(new Polyline() { Corners = new List<Vector3D>(polyline.Corners) });
        }

        /// <summary>
        /// Does nothing when no record exists yet for the current key.
        /// </summary>
        public void MarkRecordComplete()
        {
            if (this.recordsByKey.TryGetValue(this.currentKey, out var record))
            {
                this.completedRecords.Add(record);
            }
        }

        /// <summary>
        /// Wire loops from OnCurve are stored in SelectedEdges.
        /// </summary>
        public void AddSolidLoop(Polyline loop)
        {
            if (!this.recordsByKey.ContainsKey(this.currentKey))
            {
                this.recordsByKey[this.currentKey] = this.CreateElementRecord();
            }
            this.recordsByKey[this.currentKey].SelectedEdges.Add(loop);
        }

        /// <summary>
        /// Combines the link transform, applied only when the current element's document is linked,
        /// with the element's own transform unless onlyTransformFirst is set. By Revit's product
        /// order, a point is mapped by the element transform first and then by the link transform.
        /// </summary>
        public Transform GetCurrentTransform(Boolean onlyTransformFirst = false)
        {
            var transform = Transform.Identity;
            if(this.currentLinkTransform != null && this.currentElement?.Document.IsLinked == true)
            {
                transform *= this.currentLinkTransform;
            }
            if(this.currentElementTransform != null && !onlyTransformFirst) transform *= this.currentElementTransform;
            
            return transform;
        }

        /// <summary>
        /// An element is excluded when there is no current element, or when the selection has a
        /// list for the current link that lacks the element. A link with no entry in the selection
        /// is not excluded here, whereas OnElementBegin2D skips such elements.
        /// </summary>
        public Boolean IsElementExcluded()
        {
            if (this.currentElement == null) return true;
            if (this.selectedElementIds != null && this.selectedElementIds.TryGetValue(this.currentLink, out var elementIds))
            {
                if (!elementIds.Contains(this.currentElement.Id)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the matrix that maps a face's loops, or null when the face must be skipped.
        /// Faces are skipped if invisible, if planar and parallel to the view under the current
        /// transform, or if hidden in the document while their category is not in curveCategoryIds.
        /// </summary>
        public Matrix4x4 CreateFaceFrame(Face face)
        {
            // Two-sided faces that have a graphics style and a face Id of -1 take only the link
            // transform, not the element transform.
            bool skipElementTransform = face.IsTwoSided && RevitExtensions.ElementExtensions.GetIntegerId(face.GraphicsStyleId) != -1 && face.Id == -1;
            var transform = this.GetCurrentTransform(skipElementTransform);

            if (face.Visibility != Visibility.Visible || face is PlanarFace && ElementExtensions.IsParallelTo(face, viewContext, transform))
            { return null; }

            if (!this.curveCategoryIds.Contains(this.currentCategoryId) && ElementExtensions.IsHiddenInDocument(face, doc))
            { return null; }
            Transform identity = Transform.Identity;
            var frame = ElementConverters.ToMatrixData(identity * transform);
            // With no transform, a routed element with a straight location line uses a translation
            // to the line's origin. Any other element uses the transform of its owner section's
            // bounding box, if it has one.
            if (transform.IsIdentity)
            {
                if (this.elementIdsByDocument.TryGetValue(this.currentElement.Document.PathName, out var elementIds) && elementIds.Contains(this.currentElement.Id))
                {
                    var locationCurve = (this.currentElement.Location as LocationCurve)?.Curve;
                    if (locationCurve != null && locationCurve is Line line) { frame = ElementConverters.ToMatrixData(Transform.CreateTranslation(line.Origin)); }
                }
                else
                {
                    var section = ElementExtensions.GetOwnerSection(this.currentElement);
                    if (section != null)
                    {
                        frame = ElementConverters.ToMatrixData(section.get_BoundingBox(null).Transform);
                    }
                }
            }
            return frame;
        }

        /// <summary>
        /// Handles points outside the view solid or outline, but only when the profile is visible,
        /// not enabled and has Geometry. The points' closed loop is cut by the solid, and the
        /// pieces are recorded and added as edges rebased onto the view plane. Returns true
        /// whenever any point was outside, even if the cut yields no segments, so callers then add
        /// nothing themselves.
        /// </summary>
        public bool ProcessCoplanarEdges(List<Vector3D> points)
        {
            bool handled = false;
            if (viewContext.IsVisible && !viewContext.IsEnabled && viewContext.Geometry != null)
            {
                bool outside;
                // With Kind0 alignment the test is containment in Geometry; otherwise it is
                // containment in the outline.
                if (viewContext.Alignment == SharedKindI.Kind0) { outside = points.Any(IsOffWallAxis); }
                else { outside = points.Any(IsNotAtBoundary); }
                if (outside)
                {
                    handled = true;
                    var loop = GeometryExtensions2.CloseLoop(new Polyline() { Corners = points }, 1e-06);
                    List<LineSegment> segments = ElementExtensions.IntersectCurvesWithSolid(loop, viewContext.Geometry, linSegTol);
                    if (segments.Any())
                    {
                        this.RecordPendingPoints(segments.Select(e => e.First).ToList());
                        this.AddEdges(segments.Select(TransformEdge).ToList());
                    }
                }
            }
            return handled;
        }

        /// <summary>
        /// Only straight source curves are length-filtered; segments tessellated from arcs or
        /// splines are always kept, so curved outlines keep all their chords.
        /// </summary>
        public bool IsEdgeLongEnough(LineSegment edge, Curve curve, double minLength)
        {
            if (curve is Line) return GeometryExtensions3.SegmentLength(edge) > minLength;
            return true;
        }

        /// <summary>
        /// Returns true for curve-based family instances whose location curve is not parallel to
        /// the view within tolerance 1, and the edge and curve callbacks skip such elements. Every
        /// other element, including null, returns false.
        /// </summary>
        public static bool IsOutsideFramingBounds(Element element, Table view)
        {
            if (element is FamilyInstance && element.Location is LocationCurve locationCurve)
            {
                return !ElementExtensions.IsParallelTo(locationCurve.Curve, view, 1d);
            }
            return false;
        }
        #endregion


        #region lvl1_methods
        /// <summary>
        /// Resets the per-element state and clears recordsByKey; pointsByKey, keyTransforms and
        /// completedRecords keep their contents. Returning true lets the export continue.
        /// </summary>
        public bool Start()
        {
            currentElement = null;
            currentKey = null;
            currentElementTransform = null;
            this.boundingBox = null;
            this.elementBounds = null;
            this.recordsByKey.Clear();

            return true;
        }

        /// <summary>
        /// The export is never cancelled from this context.
        /// </summary>
        public bool IsCanceled()
        {
            return false;
        }

        public void Finish()
        {
        }

        /// <summary>
        /// Exports curves only for flex ducts and flex pipes, or for any element when annotations
        /// are included, after the framing, selection, visibility and crop checks. Points are
        /// recorded untransformed, while edges are projected onto the view plane.
        /// </summary>
        public RenderNodeAction OnCurve(CurveNode node)
        {
            if(!(this.currentElement is FlexDuct) && !(this.currentElement is FlexPipe) && !this.includeAnnotations) return RenderNodeAction.Skip;
            if (IsOutsideFramingBounds(this.currentElement, this.viewContext))
                return RenderNodeAction.Skip;
            if (IsElementExcluded())
                return RenderNodeAction.Skip;
            if (!this.includedKeys.Contains(this.currentKey))
            {
                // The hidden check is skipped for included keys and for categories in
                // curveCategoryIds.
                if (!this.curveCategoryIds.Contains(this.currentCategoryId) && ElementExtensions.IsHiddenInDocument(node.LineProperties, doc)) return RenderNodeAction.Skip;
            }

            var curve = node.GetCurve();
            var wire = this.currentElement as Wire;
            // For arc wires with more than two vertices, only spline pieces are kept.
            if (wire != null && wire.WiringType == WiringType.Arc && wire.NumberOfVertices > 2 && !(curve is NurbSpline)) return RenderNodeAction.Skip;

            var points = node.GetCurve().Tessellate().Select(e => ElementConverters.XyzToPointData(e)).ToList();
            this.RecordPendingPoints(points);
            var projected = PathExtensions.SimplifyPolyline(points.Select(e => GeometryExtensions2.ProjectPointOntoPlane(e, viewContext.Left)).ToList(), 1e-06);
            var bounds = GeometryExtensions3.BoundsOfBoxes(projected);
            // Skips the curve when its projected bounds meet no crop box. With an empty cropBoxes
            // list, All returns true, so every curve is skipped.
            if (this.cropBoxes.All(e => !GeometryExtensions3.Intersects(bounds, e, 1e-06))) return RenderNodeAction.Skip;
            // Wires are stored as one solid loop rather than as separate edges.
            if (wire != null)
            {
                this.AddSolidLoop(new Polyline() { Corners = projected });
                return RenderNodeAction.Proceed;
            }
            var polyline = new Polyline() { Corners = projected };
            foreach (var segment in GeometryExtensions3.ToPeriods(polyline))
            {
                if (IsEdgeLongEnough(segment, curve, linSegTol))
                {
                    this.AddEdge(segment);
                }
            }
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// Only wires produce geometry here; other elements proceed without output. Points are
        /// projected onto the view plane before simplifying, and a segment must be longer than
        /// linSegTol to be added.
        /// </summary>
        public RenderNodeAction OnPolyline(PolylineNode node)
        {
            if (IsOutsideFramingBounds(this.currentElement, this.viewContext))
                return RenderNodeAction.Skip;
            if (this.currentElement is Wire)
            {
                var points = PathExtensions.SimplifyPolyline(node.GetPolyline().GetCoordinates().Select(ToTransformedPoint).ToList(), 1e-06);
                this.RecordPendingPoints(points);
                var polyline = new Polyline() { Corners = points };
                foreach (var segment in GeometryExtensions3.ToPeriods(polyline))
                {
                    if (GeometryExtensions3.SegmentLength(segment) > linSegTol)
                    {
                        this.AddEdge(segment);
                    }
                }
            }
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// The length test here is inclusive, so a segment exactly linSegTol long is kept, unlike
        /// the strict tests in the other callbacks.
        /// </summary>
        public void OnLineSegment(Autodesk.Revit.DB.LineSegment node)
        {
            if (IsOutsideFramingBounds(this.currentElement, this.viewContext)) { return; }
            var start = ElementConverters.XyzToPointData(node.StartPoint);
            var end = ElementConverters.XyzToPointData(node.EndPoint);
            this.RecordPendingPoints(new List<Vector3D>() { start, end });
            var edge = new LineSegment()
            {
                First = GeometryExtensions2.ProjectPointOntoPlane(start, viewContext.Left),
                Second = GeometryExtensions2.ProjectPointOntoPlane(end, viewContext.Left)
            };
            if (GeometryExtensions3.SegmentLength(edge) >= linSegTol)
                this.AddEdge(edge);
        }

        /// <summary>
        /// Projects the polyline vertices and applies the category and crop filters. Then either
        /// coplanar handling takes over, or one edge is added per pair of consecutive vertices.
        /// </summary>
        public void OnPolylineSegments(PolylineSegments node)
        {
            if (this.currentElement == null)
                return;
            if (this.currentElement is Wire wire && wire.WiringType == WiringType.Arc) { return; }
            bool filteredCategory = this.currentCategoryId != 0 && this.curveCategoryIds != null && !this.curveCategoryIds.Contains(this.currentCategoryId);
            if (filteredCategory)
            {
                if (!this.includedKeys.Contains(this.currentKey)) return;
            }
            var vertices = node.GetVertices().Select(e => ElementConverters.XyzToPointData(e)).ToList();
            var projected = vertices.Select(e => GeometryExtensions2.ProjectPointOntoPlane(e, viewContext.Left)).ToList();
            var bounds = GeometryExtensions3.BoundsOfBoxes(projected);
            if (this.cropBoxes.All(e => !GeometryExtensions3.Intersects(bounds, e, 1e-06))) { return; }
            List<int> removedIndices;
            // The same indices removed from the vertices by simplification are removed from the
            // projected list, so the two lists stay aligned index by index.
            vertices = PathExtensions.SimplifyPolylineWithRemovals(vertices, out removedIndices, linSegTol);
            PathExtensions.RemoveAtIndices(projected, removedIndices);
            var handled = this.ProcessCoplanarEdges(vertices);
            if (handled) { this.MarkRecordComplete(); }
            else
            {
                this.RecordPendingPoints(vertices);
                // Example: four remaining vertices give three edges, and the record is marked
                // complete after each one.
                for (int i = 0; i < projected.Count - 1; i++)
                {
                    var first = projected[i];
                    var second = projected[i + 1];
                    this.AddEdge(new LineSegment() { First = first, Second = second });
                    this.MarkRecordComplete();
                }
            }
        }

        /// <summary>
        /// Proceeds without changing state; all element setup happens in OnElementBegin2D.
        /// </summary>
        public RenderNodeAction OnElementBegin(ElementId _)
        {
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// Sets the current element, key and link, applies the selection, category, size and crop
        /// filters, and computes the element's bounds and transform for the geometry callbacks that
        /// follow.
        /// </summary>
        public RenderNodeAction OnElementBegin2D(ElementNode node)
        {
            this.currentElement = node.Document.GetElement(node.ElementId);
            // A link instance only sets the key and current link, then proceeds so the link's
            // contents are visited; OnLinkBegin then checks the selection.
            if (this.currentElement is RevitLinkInstance linkInstance)
            {
                this.currentKey = ElementExtensions.ToIdPair(this.currentElement, settings);
                this.currentLink = RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id);
                return RenderNodeAction.Proceed;
            }
            // Elements reached through a link report that link's instance id. Host elements leave
            // currentLink unchanged, and OnLinkEnd returns it to -1.
            if (RevitExtensions.ElementExtensions.GetIntegerId(node.LinkInstanceId) != -1) this.currentLink = RevitExtensions.ElementExtensions.GetIntegerId(node.LinkInstanceId);

            if (this.selectedElementIds != null)
            {
                // With a selection active, elements of a link without an entry, or elements not
                // listed, are skipped.
                if (!this.selectedElementIds.TryGetValue(this.currentLink, out var ids)) return RenderNodeAction.Skip;
                if (!ids.Contains(node.ElementId)) return RenderNodeAction.Skip;
            }

            // Elements without a category clear the current state, so later callbacks see no
            // current element.
            if (this.currentElement?.Category == null)
            {
                this.currentElement = null;
                this.currentKey = null;
                this.boundingBox = null;
                this.elementBounds = null;

                return RenderNodeAction.Skip;
            }
            this.currentKey = ElementExtensions.ToIdPair(currentElement, settings);
            this.currentCategoryId = RevitExtensions.ElementExtensions.GetIntegerId(currentElement.Category.Id);

            BoundingBoxXYZ box = null;
            var elementDoc = this.currentElement.Document;
            // For linked elements the box is taken in their owner view when they have one, and in
            // the exported view otherwise.
            if (elementDoc.IsLinked)
            {
                var ownerView = elementDoc.GetElement(this.currentElement.OwnerViewId);
                if (ownerView != null) box = currentElement.get_BoundingBox(ownerView as View);
                else box = currentElement.get_BoundingBox(this.view);
            }
            else
            {
                box = currentElement.get_BoundingBox(this.view);
            }
            this.boundingBox = box;
            if (box == null) { this.elementBounds = null; }
            else
            {
                // Inside a link, the box corners are mapped by the link matrix and re-bounded,
                // which gives host-space bounds. Example: a box from (0,0,0) to (1,1,1) with a
                // link translation of (10,0,0) becomes (10,0,0) to (11,1,1).
                if (currentLinkMatrix == null) this.elementBounds = ElementConverters.ToBoundsData(box);
                else
                {
                    var corners = GeometryExtensions.GetBoxCorners(ElementConverters.XyzToPointData(box.Min), ElementConverters.XyzToPointData(box.Max));
                    corners = corners.Select(ToLinkSpace).ToList();
                    this.elementBounds = GeometryExtensions3.BoundsOfBoxes(corners);
                }
            }
            if (this.elementBounds != null)
            {
                // Elements whose extent is under linSegTol, or whose view-space bounds meet no
                // crop box, are skipped.
                if (GeometryExtensions.GetExtentLength(this.elementBounds) < this.linSegTol) return RenderNodeAction.Skip;
                var viewBounds = PathExtensions.TransformSegment(this.elementBounds, viewContext.Left);
                if (this.cropBoxes.All(e => !GeometryExtensions3.Intersects(viewBounds, e, 1e-06)))
                    return RenderNodeAction.Skip;
            }
            // Reset here so a previous family instance's transform does not carry over to an
            // element that is not an instance.
            this.currentElementTransform = null;
            if (this.currentElement is FamilyInstance familyInstance) this.currentElementTransform = familyInstance.GetTotalTransform();
            return RenderNodeAction.Proceed;
        }

        public void OnElementEnd(ElementId _)
        {
        }

        public void OnElementEnd2D(ElementNode _)
        {
        }

        /// <summary>
        /// Turns a face of the current element into projected loops, after filtering by category,
        /// size, frame, depth, crop boxes and outline.
        /// </summary>
        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            if (this.currentElement == null) return RenderNodeAction.Skip;

            if (this.faceCategoryIds != null && this.currentCategoryId != 0 && !this.faceCategoryIds.Contains(this.currentCategoryId))
            {
                if (!this.includedKeys.Contains(this.currentKey)) return RenderNodeAction.Skip;
            }

            // Round pipes or ducts that cross the view emit no face loops. Only an empty record is
            // created and the link matrix saved under the key, and CollectGeometry later builds
            // their geometry from the element curves. The matrix is saved only when the record did
            // not exist yet.
            if (ElementExtensions.IsRoundPipeOrDuct(this.currentElement))
            {
                if (!ElementExtensions.IsParallelTo((this.currentElement.Location as LocationCurve).Curve, viewContext, 15d))
                {
                    if (!this.recordsByKey.ContainsKey(this.currentKey))
                    {
                        this.recordsByKey[this.currentKey] = this.CreateElementRecord();
                        this.keyTransforms[this.currentKey] = this.currentLinkMatrix;
                    }
                    return RenderNodeAction.Proceed;
                }
            }

            var face = node.GetFace();
            if (face.Area == 0 || face.EdgeLoops.Size == 0) return RenderNodeAction.Skip;

            var uvBounds = face.GetBoundingBox();
            // The diagonal of the face's UV box, converted to internal length, must reach
            // linSegTol.
            double maxLength = ElementConverters.ConvertToInternal((uvBounds.Max - uvBounds.Min).GetLength(), SpecTypeId.Length);
            if (maxLength < this.linSegTol) return RenderNodeAction.Skip;
            Matrix4x4 frame = CreateFaceFrame(face);

            if (frame == null) return RenderNodeAction.Skip;

            var loops = new List<Polyline>();
            Vector3 normal = null;
            var edgeCurveLoops = face.GetEdgesAsCurveLoops();
            if (!edgeCurveLoops.Any()) return RenderNodeAction.Skip;
            var fromPlanarFace = false;
            // When no edge loop is valid, a planar face falls back to its planar profile, meaning
            // the outer loop plus its inner loops. Only this path sets normal.
            if (!edgeCurveLoops.Any(e => ElementExtensions.IsValidLoop(e)) && face is PlanarFace planarFace)
            {
                normal = ElementConverters.ToVectorData(planarFace.FaceNormal);
                var profile = ElementConverters.ToPlanarFaceData(planarFace);
                if (profile?.Parent != null)
                {
                    loops.Add(ElementExtensions.ToProfile(profile.Parent));
                    loops.AddRange(profile.Children.Select(e => ElementExtensions.ToProfile(e)));
                    fromPlanarFace = true;
                }
            }
            if (!fromPlanarFace)
            {
                // Otherwise only the first edge loop is used, and any further loops are dropped.
                var curveLoop = edgeCurveLoops.FirstOrDefault();
                if (curveLoop != null)
                {
                    loops.Add(ElementExtensions.ToProfile(curveLoop));
                }
            }

            loops = loops.Where(e => e.Corners.Count >= 3).ToList();
            if (!loops.Any()) { return RenderNodeAction.Skip; }

            // A face counts as facing the view only when a normal was set and it is parallel to
            // Border.
            var facesView = normal != null && GeometryExtensions.IsParallel(normal, viewContext.Border, 1e-06);

            foreach (var loop in loops)
            {
                var points = PathExtensions.SimplifyPolyline(loop.Corners, 1e-06);
                if (points.Count == 0) continue;
                var bounds = GeometryExtensions3.BoundsOfBoxes(points);
                if (this.elementBounds != null)
                {
                    // If either corner of the loop's bounds lies outside the element bounds, the
                    // loop is treated as local and mapped by the face frame.
                    if (!GeometryExtensions3.Intersects(bounds.Min, this.elementBounds, 1e-06) ||
                        !GeometryExtensions3.Intersects(bounds.Max, this.elementBounds, 1e-06))
                    {
                        points = points.Select(e => GeometryExtensions2.TransformPoint(e, frame)).ToList();
                        bounds = GeometryExtensions3.BoundsOfBoxes(points);
                    }
                }
                var anchor = points.First();
                // The anchor is the first point for faces that face the view, and otherwise the
                // point farthest along Border. Loops whose anchor lies on the negative side of
                // farCorner are dropped.
                if (!facesView) anchor = points.OrderBy(e => GeometryExtensions.DotWithDirection(e, Vector3D.Zero, viewContext.Border)).Last();
                if (GeometryExtensions.IsOnNegativeSide(farCorner, anchor, viewContext)) continue;

                var projected = points.Select(e => GeometryExtensions2.ProjectPointOntoPlane(e, viewContext.Left)).ToList();
                var projectedBounds = GeometryExtensions3.BoundsOfBoxes(projected);
                if (this.cropBoxes.All(e => !GeometryExtensions3.Intersects(projectedBounds, e, 1e-06))) continue;

                // Family instance loops with no point inside the element bounds are skipped.
                if (this.currentElement is FamilyInstance && this.elementBounds != null &&
                    points.All(e => !GeometryExtensions3.Intersects(e, this.elementBounds, 1e-06))) continue;

                // A loop whose bounds lie fully inside the outline is added as a Scope0 loop, and
                // so is any loop when the profile is not visible. Loops that are partly outside
                // but face the view are still added whole. The others go to ProcessCoplanarEdges,
                // and nothing else is added for them.
                bool insideOutline = GeometryExtensions3.Intersects(bounds.Min, viewContext.Outline, 1e-06) &&
                    GeometryExtensions3.Intersects(bounds.Max, viewContext.Outline, 1e-06);
                if (insideOutline || !viewContext.IsVisible)
                {
                    this.AddFaceLoop(GeometryExtensions2.CloseLoop(new Polyline() { Corners = projected }, 1e-06), ExportScope.Scope0);
                    this.RecordPendingPoints(points);
                }
                else
                {
                    if (!points.Any(e => GeometryExtensions3.Intersects(e, viewContext.Outline, 1e-06))) continue;
                    if (!facesView)
                    {
                        this.ProcessCoplanarEdges(points);
                    }
                    else
                    {
                        this.AddFaceLoop(GeometryExtensions2.CloseLoop(new Polyline() { Corners = projected }, 1e-06), ExportScope.Scope0);
                        this.RecordPendingPoints(points);
                    }
                }
            }
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// Exports a face edge. It picks a transform, tries to place the points inside the element
        /// bounds, then crops and adds them either as a pending polyline or as projected segments.
        /// </summary>
        public RenderNodeAction OnFaceEdge2D(FaceEdgeNode node)
        {
            if (IsOutsideFramingBounds(this.currentElement, this.viewContext))
                return RenderNodeAction.Skip;
            var faceEdge = node.GetFaceEdge().AsCurve();
            if (faceEdge == null) return RenderNodeAction.Skip;
            var currentTr = GetCurrentTransform(false);
            // With no transform, the owner section's box transform is used instead.
            if (currentTr.IsIdentity)
            {
                var section = ElementExtensions.GetOwnerSection(this.currentElement);
                if (section != null)
                {
                    currentTr = section.get_BoundingBox(null).Transform;
                }
            }
            var frame = ElementConverters.ToMatrixData(currentTr);
            var points = faceEdge.Tessellate().Select(e => ElementConverters.XyzToPointData(e)).ToList();
            var sourcePoints = points;
            // Points that lie entirely outside the element bounds are mapped by the frame before
            // the crop test.
            if (elementBounds != null && points.All(e => !GeometryExtensions3.Intersects(e, this.elementBounds, 1e-06)))
                points = points.Select(e => GeometryExtensions2.TransformPoint(e, frame)).ToList();
            var edgeBounds = GeometryExtensions3.BoundsOfBoxes(points.Select(e => GeometryExtensions2.ProjectPointOntoPlane(e, viewContext.Left)).ToList());
            if (this.cropBoxes.All(e => !GeometryExtensions3.Intersects(edgeBounds, e, 1e-06)))
                return RenderNodeAction.Skip;
            // If the centroid is still outside the element bounds, the raw points are retried with
            // the full frame and then with the link-only transform. If neither brings the centroid
            // inside, the edge is skipped.
            if (elementBounds != null && !GeometryExtensions3.Intersects(GeometryExtensions3.PointCentroid(points), this.elementBounds, 1e-06))
            {
                points = sourcePoints.Select(e => GeometryExtensions2.TransformPoint(e, frame)).ToList();
                if (!GeometryExtensions3.Intersects(GeometryExtensions3.PointCentroid(points), this.elementBounds, 1e-06))
                {
                    frame = ElementConverters.ToMatrixData(GetCurrentTransform(true));
                    points = sourcePoints.Select(e => GeometryExtensions2.TransformPoint(e, frame)).ToList();
                    if (!GeometryExtensions3.Intersects(GeometryExtensions3.PointCentroid(points), this.elementBounds, 1e-06))
                    {
                        return RenderNodeAction.Skip;
                    }
                }
            }
            // Simplification here uses linSegTol, which is coarser than the 1e-6 used for faces.
            points = PathExtensions.SimplifyPolyline(points, this.linSegTol);
            if (points.All(e => !GeometryExtensions3.Intersects(e, viewContext.Outline, 1e-06))) return RenderNodeAction.Skip;
            var handled = this.ProcessCoplanarEdges(points);
            if (!handled)
            {
                this.RecordPendingPoints(points);
                // Edges lying entirely on the view plane within 1e-6 are kept as one pending
                // polyline in their own coordinates; all other edges are projected and split into
                // segments.
                bool onViewPlane = points.All(e => GeometryExtensions3.IsCoincidentDynamic(e, viewContext.Left, 1e-06));
                if (onViewPlane)
                {
                    this.AddPolyline(new Polyline() { Corners = points });
                }
                else
                {
                    var projected = new Polyline() { Corners = points.Select(e => GeometryExtensions2.ProjectPointOntoPlane(e, viewContext.Left)).ToList() };
                    foreach (var segment in GeometryExtensions3.ToPeriods(projected))
                    {
                        if (IsEdgeLongEnough(segment, faceEdge, linSegTol)) this.AddEdge(segment);
                    }
                }
            }
            return RenderNodeAction.Proceed;
        }

        public void OnFaceEnd(FaceNode _)
        {
        }

        public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode _)
        {
            return RenderNodeAction.Proceed;
        }

        public RenderNodeAction OnInstanceBegin(InstanceNode _)
        {
            return RenderNodeAction.Proceed;
        }

        public void OnInstanceEnd(InstanceNode _)
        {
        }

        public void OnLight(LightNode _)
        {
        }

        /// <summary>
        /// Only links whose instance id is a key of the selection are entered; the id comes from
        /// the currentElement that OnElementBegin2D set for the link instance.
        /// </summary>
        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            if (selectedElementIds != null && !selectedElementIds.ContainsKey(RevitExtensions.ElementExtensions.GetIntegerId(this.currentElement.Id)))
            {
                return RenderNodeAction.Skip;
            }
            if (this.currentElement is RevitLinkInstance)
                this.currentLink = RevitExtensions.ElementExtensions.GetIntegerId(this.currentElement.Id);
            // The matrix form is what ToLinkSpace and keyTransforms use.
            this.currentLinkTransform = node.GetTransform();
            this.currentLinkMatrix = ElementConverters.ToMatrixData(this.currentLinkTransform);
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// Returns to the host state so the elements that follow are not mapped by this link.
        /// </summary>
        public void OnLinkEnd(LinkNode _)
        {
            this.currentLink = -1;
            this.currentLinkTransform = null;
            this.currentLinkMatrix = null;
        }

        public void OnMaterial(MaterialNode _)
        {
        }

        public void OnPolymesh(PolymeshTopology polymesh)
        {
        }

        public void OnRPC(RPCNode _)
        {
        }

        /// <summary>
        /// Adds a text note's rectangle as a Scope1 loop, so it lands in RemovedEdges. This
        /// requires annotations, element bounds and an element that is not excluded.
        /// </summary>
        public void OnText(TextNode node)
        {
            if (!(this.includeAnnotations && this.elementBounds != null) || this.IsElementExcluded()) return;

            var width = ElementConverters.ConvertToInternal(node.Width, SpecTypeId.Length);
            var height = ElementConverters.ConvertToInternal(node.Height, SpecTypeId.Length);

            // Both text directions are projected onto the view plane and normalized, so the box is
            // built within that plane.
            var x_unitDir = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(node.BaseDirection), viewContext.Left));
            var y_unitDir = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(node.UpDirection), viewContext.Left));
            var origin = ElementConverters.XyzToPointData(node.Position);

            // An origin outside the element bounds is retried after applying the current
            // transform; if it is still outside, the text is dropped.
            if (!GeometryExtensions3.ContainsVertex(this.elementBounds, origin, true, 1e-06))
            {
                origin = GeometryExtensions2.TransformPoint(origin, ElementConverters.ToMatrixData(this.GetCurrentTransform(false)));
                if (!GeometryExtensions3.ContainsVertex(this.elementBounds, origin, true, 1e-06)) return;
            }

            origin = GeometryExtensions2.ProjectPointOntoPlane(origin, viewContext.Left);
            var points = ElementExtensions.GetTextBoundsPoints(
                x_unitDir,
                y_unitDir,
                width,
                height,
                origin,
                node.HorizontalAlignment,
                node.VerticalAlignment
                );
            var textBox = new Polyline() { Corners = points };
            this.AddFaceLoop(GeometryExtensions2.CloseLoop(textBox, 1e-06), ExportScope.Scope1);
        }

        public RenderNodeAction OnViewBegin(ViewNode _)
        {
            return RenderNodeAction.Proceed;
        }

        public void OnViewEnd(ElementId _)
        {
        }
        #endregion

        /// <summary>
        /// Signed offset of a point from the coordinate origin along Border; the constructor uses
        /// it to pick farCorner.
        /// </summary>
        public double GetSortKey(Vector3D point) => GeometryExtensions.DotWithDirection(point, Vector3D.Zero, viewContext.Border);

        /// <summary>
        /// True when the point is not contained in viewContext.Geometry within 1e-6; this is the
        /// Kind0 test in ProcessCoplanarEdges.
        /// </summary>
        public bool IsOffWallAxis(Vector3D point) => !RevitExtensions.ElementExtensions.ContainsPoint(viewContext.Geometry, ElementConverters.ToXyz(point), 1e-06);

        /// <summary>
        /// True when the point lies outside the view outline.
        /// </summary>
        public bool IsNotAtBoundary(Vector3D point) => !GeometryExtensions3.Intersects(point, viewContext.Outline, 1e-06);

        /// <summary>
        /// Re-expresses an edge in the Left plane's frame.
        /// </summary>
        public LineSegment TransformEdge(LineSegment edge) => GeometryExtensions2.RebaseSegment(edge, viewContext.Left);

        /// <summary>
        /// Only projects a Revit point onto the view plane; no link or element transform is
        /// applied.
        /// </summary>
        public Vector3D ToTransformedPoint(XYZ point) => GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), viewContext.Left);

        /// <summary>
        /// Maps a point with the current link matrix; it is called only while currentLinkMatrix is
        /// set.
        /// </summary>
        public Vector3D ToLinkSpace(Vector3D point) => GeometryExtensions2.TransformPoint(point, currentLinkMatrix);
    }
}
