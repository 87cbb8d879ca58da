/*
 * Gathers the 2D geometry Revit reports while exporting a view, files it per element reference,
 * and then turns those records into sheet lists. Revit drives the IExportContext2D callbacks:
 * Start clears the records, OnLinkBegin and OnLinkEnd set and reset the link id and transform, and
 * the geometry callbacks plus the Add* helpers store vertices and curve records under currentRef.
 * A record is created the first time anything is added for a reference. BuildExportResult runs
 * after export; it resolves each record's element in the host or linked document, fills in flags,
 * anchor and description, and sorts records into viewports, titleblocks and legends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Geometry;
using CurveIntersections;
using Projects;
using Materials;
using RevitExtensions;
using CurveGeometry;
using AssemblyHooks;
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using ElementNode = Materials.ElementNode;

namespace App.Collections2
{
	public partial class ViewGeometryExporter : IExportContext2D
	{
		private Document document;
		private View view;
		/// <summary>
		/// Holds -1 outside a link. OnLinkBegin sets it to the link instance id and OnLinkEnd
		/// resets it. It is handed to NodeFactory and used as the key into linkElementIds.
		/// </summary>
		private long linkId;
		private ViewContext viewContext;
		private Element currentElement;
		private IProjectContext projectContext;
		/// <summary>
		/// When true, OnLineSegment drops every segment, and OnText turns text directions by
		/// instanceTransform and checks its corners against the crop sections.
		/// </summary>
		private bool isTransformedInstance;
		private ElementRef currentRef;
		/// <summary>
		/// Whichever of the section's Min and Max has the larger ComputeSortKey, that is, the
		/// larger projected distance along the view direction.
		/// </summary>
		private Point2 farCorner;
		private BoundingBoxXYZ currentBoundingBox;
		private BoundingVolume currentBounds;
		/// <summary>
		/// Applied by GetCurrentTransform only while the current element belongs to a linked
		/// document.
		/// </summary>
		private Transform linkTransform;
		private Transform instanceTransform;
		private Affine linkAffine;
		private long currentElementId;
		private bool includeText;
		/// <summary>
		/// Revit's short-curve tolerance converted out of internal length units. In
		/// ApplyElementGeometry, outlines no longer than this skip the per-reference transform.
		/// </summary>
		private double shortCurveTolerance;
		/// <summary>
		/// Minimum length a projected edge needs in OnLineSegment; also the tolerance for
		/// intersecting loops with the view volume.
		/// </summary>
		private double tolerance;
		/// <summary>
		/// The reset block at the top is overwritten by the later assignments. Nearly every setting
		/// comes from filter.Context, so filter and its Context must be non-null.
		/// </summary>
		public ViewGeometryExporter(Document document, Dictionary<long, List<ElementId>> linkElementIds, bool includeText, ExportFilter filter, List<ElementRef> references, Dictionary<ElementId, DisplayGeometry> displayGeometry)
		{
			this.document = null;
			this.view = null;
			this.linkId = -1L;
			this.currentElement = null;
			this.projectContext = null;
			this.isTransformedInstance = false;
			this.currentRef = null;
			this.references = new List<ElementRef>();
			this.farCorner = null;
			this.currentBoundingBox = null;
			this.currentBounds = null;
			this.pendingSections = null;
			this.linkElementIds = null;
			this.categoryElementIds = null;
			this.refTransforms = null;
			this.linkTransform = null;
			this.instanceTransform = null;
			this.linkAffine = null;
			this.currentElementId = 0L;
			this.includeText = false;
			this.pointsByRef = new Dictionary<ElementRef, List<Point2>>();
			this.infosByRef = new Dictionary<ElementRef, CurveInfo>();
			this.trackedInfos = new HashSet<CurveInfo>();
			this.document = document;
			this.references = references;
			this.projectContext = filter.Context;
			// ShortCurveTolerance is given in Revit internal units and converted here so it can be
			// compared with outline lengths.
			this.shortCurveTolerance = document.Application.ShortCurveTolerance.FromInternal(SpecTypeId.Length);
			this.linkId = -1L;
			this.linkTransform = null;
			this.linkAffine = null;
			this.viewContext = filter.Context.Settings;
			BoundingVolume section = this.viewContext.Section;
			List<Point2> list = new List<Point2>()
			{
				section.Min,
				section.Max
			};
			// Ordering the two corners by projected distance and taking Last picks the one farther
			// along ViewDirection. For example, keys of 2 for Min and 5 for Max select Max.
			this.farCorner = list.OrderBy(new Func<Point2, double>(ComputeSortKey)).Last();
			this.view = filter.Context.Settings.View;
			this.pendingSections = filter.Context.Settings.PendingSections;
			this.linkElementIds = linkElementIds;
			this.displayGeometryById = displayGeometry;
			this.categoryElementIds = filter.CategoryElementIds;
			this.tolerance = filter.Tolerance;
			this.includeText = includeText;
			this.includedIds = filter.IncludedIds;
			this.excludedIds = filter.ExcludedIds;
			this.refTransforms = new Dictionary<ElementRef, Affine>();
			// Keys are link instance ids as longs, the same form linkId and the records' link ids
			// take. BuildExportResult uses this map to look up elements that belong to a link.
			this.linkDocuments = filter.Context.LinkInstances.Values.ToDictionary(link => link.Id.ToLongId(), link => link.GetLinkDocument());
		}
		/// <summary>
		/// Records that don't resolve to an element, whose element has no category, or whose
		/// element is neither curve-based nor has any collected points are left out of every list.
		/// </summary>
		public SheetLists BuildExportResult(ViewContext context)
		{
			List<Legend> legends = new List<Legend>();
			List<Titleblock> titleblocks = new List<Titleblock>();
			List<ElementNode> viewports = new List<ElementNode>();
			// The offset from a point to the view plane origin along the view direction is smallest
			// for the point nearest the viewer, so ordering by it puts that point first.
			Point2 farPoint = context.ViewPlane.Origin;
			foreach (KeyValuePair<ElementRef, CurveInfo> keyValuePair in this.infosByRef)
			{
				CurveInfo info = keyValuePair.Value;
				long infoLinkId = info.GetLinkId();
				ElementId elementId = info.GetElementIdValue().ToElementId();
				Element element;
				Document linkDocument;
				// Only a positive link id that has a known document sends the lookup to the link.
				// Every other record, including one from an unmapped link, is resolved in the host
				// document.
				if (infoLinkId > 0L && this.linkDocuments.TryGetValue(infoLinkId, out linkDocument))
				{
					element = linkDocument.GetElement(elementId);
				}
				else
				{
					element = this.document.GetElement(elementId);
				}
				if (element?.Category != null && (element.IsCurveBased() || info.GetPoints().Any<Point2>()))
				{
					Titleblock titleblock = info as Titleblock;
					if (titleblock != null)
					{
						// ApplyElementGeometry finds its per-reference transform through
						// currentRef. The field is therefore pointed at this record's key for the
						// call and put back afterwards.
						ElementRef previousRef = this.currentRef;
						this.currentRef = keyValuePair.Key;
						this.ApplyElementGeometry(element, titleblock, this.projectContext);
						this.currentRef = previousRef;
					}
					// The category id is read as a BuiltInCategory. A category that isn't built in
					// won't be found in any of the sets below.
					BuiltInCategory builtInCategory = (BuiltInCategory) element.Category.Id.ToLongId();
					info.IsSelectedCategory = this.projectContext.SelectedCategories.Contains(builtInCategory);
					info.IsHosted = element.IsHosted();
					info.IsPointBasedCategory = CategoryGroups.PointBasedCategories.Contains(builtInCategory);
					info.IsAreaCategory = CategoryGroups.AreaCategories.Contains(builtInCategory);
					Wall wall = element as Wall;
					// Only walls with a curve location get a WallAxis. Other elements leave it
					// unchanged.
					LocationCurve locationCurve = (wall != null) ? ((Element) wall).Location as LocationCurve : null;
					if (locationCurve != null)
					{
						info.WallAxis = locationCurve.Curve.ToCurve2().ToPolyline();
					}
					// An anchor that is already set, such as the outline midpoint
					// ApplyElementGeometry gives titleblocks, is kept.
					if (info.Anchor == null)
					{
						Point2 anchor = null;
						if (element is SpatialElement)
						{
							anchor = ((element.Location as LocationPoint).Point.ToPoint2());
						}
						else
						{
							List<Point2> points;
							if (this.pointsByRef.TryGetValue(keyValuePair.Key, out points))
							{
								if (info is LineLegend)
								{
									// Line legends anchor at the collected point with the highest
									// Z.
									anchor = (points.OrderByDescending(point => point.Z).FirstOrDefault<Point2>());
								}
								else
								{
									// Other records anchor at the collected point nearest the
									// viewer along the view direction.
									anchor = (points.OrderBy<Point2, double>(point => point.ProjectDistance(farPoint, context.ViewDirection)).FirstOrDefault<Point2>());
								}
							}
						}
						// For vertical categories the X and Y stay, but Z is set to
						// double.MinValue for elements facing down and to double.MaxValue
						// otherwise.
						if (anchor != null && (CategoryGroups.VerticalCategories).Contains(builtInCategory))
						{
							if (element.IsFacingDown())
							{
								anchor.Z = double.MinValue;
							}
							else
							{
								anchor.Z = double.MaxValue;
							}
						}
						// A deep copy is stored, so the record doesn't share the Point2 instance
						// that is still held in pointsByRef.
						info.Anchor = ((anchor != null) ? anchor.CloneDeep<Point2>() : null);
					}
					info.Description = element.GetDescription(info);
					info.IsTagVisible = element.IsTagVisibleInView(context);
					// Types are tested in order: Titleblock, ElementNode, Legend, then LineLegend.
					// Legend and LineLegend both go to legends.
					Titleblock titleblock2 = info as Titleblock;
					if (titleblock2 != null)
					{
						titleblocks.Add(titleblock2);
					}
					else
					{
						ElementNode elementNode = info as ElementNode;
						if (elementNode != null)
						{
							viewports.Add(elementNode);
						}
						else
						{
							Legend legend = info as Legend;
							if (legend != null)
							{
								legends.Add(legend);
							}
							else
							{
								LineLegend lineLegend = info as LineLegend;
								if (lineLegend != null)
								{
									legends.Add(lineLegend);
								}
							}
						}
					}
				}
			}
			// Sheets joins the lists in this order: legends, then titleblocks, then viewports.
			return new SheetLists
			{
				Viewports = viewports,
				Titleblocks = titleblocks,
				Legends = legends,
				Sheets = legends.Cast<CurveInfo>().Concat(titleblocks).Concat(viewports).ToList()
			};
		}
		/// <summary>
		/// The record type follows the element's DisplayGeometry entry; a missing entry reads as
		/// the enum default. Legend gives LineLegend when the element is listed in
		/// categoryElementIds under its document path, and Legend otherwise. Titleblock and Element
		/// map directly. Any other value passes null to NodeFactory.Initialize and returns null.
		/// </summary>
		public CurveInfo CreateNodeForCurrentElement()
		{
			bool flag = false;
			string pathName = this.currentElement.Document.PathName;
			List<ElementId> list;
			if (this.categoryElementIds.TryGetValue(pathName, out list))
			{
				flag = list.Contains(this.currentElement.Id);
			}
			CurveInfo info = null;
			DisplayGeometry displayGeometry;
			this.displayGeometryById.TryGetValue(this.currentElement.Id, out displayGeometry);
			if (displayGeometry == DisplayGeometry.Legend)
			{
				if (flag)
				{
					info = new LineLegend();
				}
				else
				{
					info = new Legend();
				}
			}
			else if (displayGeometry == DisplayGeometry.Titleblock)
			{
				info = new Titleblock();
			}
			else if (displayGeometry == DisplayGeometry.Element)
			{
				info = new ElementNode();
			}
			NodeFactory.Initialize(info, this.currentElement, this.linkId);
			return info;
		}
		/// <summary>
		/// Returns without changes when the element has no outline. Otherwise it sets the anchor,
		/// the outlines and, for MEP curves, the size and an offset region.
		/// </summary>
		public void ApplyElementGeometry(Element element, Titleblock titleblock, IProjectContext context)
		{
			Barrier outline = element.GetOutline(context);
			if (outline == null)
			{
				return;
			}
			// Parameter 0.5 puts the anchor at the outline's midpoint.
			titleblock.Anchor = (outline.PointAtParameter(0.5));
			if (!context.Settings.IsSectionView)
			{
				BuiltInCategory category = (BuiltInCategory) element.Category.Id.ToLongId();
				// Outside section views, the anchor height of these categories is limited to the
				// element's box. With a box from Z 0 to 10, a depth of 12 gives Z 10 and a depth
				// of 4 gives 4. A depth of -2 or lower leaves the midpoint Z.
				if ((CategoryGroups.DepthClampedCategories).Contains(category))
				{
					double depth = context.Settings.Depth;
					if (!double.IsNaN(depth))
					{
						BoundingVolume bounds = element.get_BoundingBox(null).ToInternal();
						if (depth > bounds.Max.Z)
						{
							titleblock.Anchor.Z = bounds.Max.Z;
						}
						else if (depth > bounds.Min.Z)
						{
							titleblock.Anchor.Z = depth;
						}
					}
				}
			}
			Curve2 shape = outline;
			// Only linked records whose outline is longer than shortCurveTolerance are moved by
			// the transform stored for currentRef.
			if (outline.GetLength() > this.shortCurveTolerance && titleblock.GetLinkId() > 0L)
			{
				Affine transform;
				if (this.refTransforms.TryGetValue(this.currentRef, out transform))
				{
					shape = shape.TransformShape(transform);
				}
			}
			Curve2 projected = null;
			if (shape != null)
			{
				// Contours are rebuilt as Barriers from their vertices, both before and after
				// projection, so Outline and ProjectedOutline hold open point lists.
				Contour contour = shape as Contour;
				if (contour != null)
				{
					shape = new Barrier
					{
						Points = contour.Vertices
					};
				}
				titleblock.Outline = shape;
				projected = shape.ProjectProfile(this.viewContext.ViewPlane);
				Contour contour2 = projected as Contour;
				if (contour2 != null)
				{
					projected = new Barrier
					{
						Points = contour2.Vertices
					};
				}
				titleblock.ProjectedOutline = projected;
			}
			bool flag = false;
			MEPCurve mepCurve = element as MEPCurve;
			if (mepCurve != null)
			{
				// Size is a built-in parameter read as a double and converted out of internal
				// length units.
				titleblock.Size = ((Element) mepCurve).get_Parameter((BuiltInParameter) (-1150431)).AsDouble().FromInternal(SpecTypeId.Length);
				if (element.IsCurveBased())
				{
					LineSegment segment = outline.GetSegments().FirstOrDefault<LineSegment>();
					if (segment != null)
					{
						// Only the first segment of a curve-based MEP outline is tested against
						// the view plane.
						flag = !segment.LiesInViewPlane(this.viewContext, 15.0);
					}
				}
			}
			if (flag)
			{
				OffsetRange range = element.GetOffsetRange(context, true);
				// Section views use MaxOffset and other views use MinOffset. Half of it offsets
				// the projected outline, so a MinOffset of 0.4 gives a loop offset of 0.2.
				double offset = this.viewContext.IsSectionView ? range.MaxOffset : range.MinOffset;
				Barrier offsetProfile = (projected != null) ? LoopHelper.OffsetLoop(projected, offset / 2.0, this.viewContext.ViewPlane) : null;
				if (offsetProfile != null)
				{
					titleblock.Regions.Add(offsetProfile);
				}
			}
		}
		/// <summary>
		/// The first list for a reference is stored as given, not copied, so later calls append
		/// into the caller's list.
		/// </summary>
		public void AddVertices(List<Point2> vertices)
		{
			if (vertices == null)
			{
				return;
			}
			if (this.pointsByRef.ContainsKey(this.currentRef))
			{
				this.pointsByRef[this.currentRef].AddRange(vertices);
				return;
			}
			this.pointsByRef[this.currentRef] = vertices;
		}
		public void AddEdge(LineSegment edge)
		{
			CurveInfo info;
			// Looks up the record for currentRef and creates it on first use. AddEdges,
			// AddPolygon, AddProfile and AddSolid follow the same get-or-create step.
			if (!this.infosByRef.TryGetValue(this.currentRef, out info))
			{
				info = this.CreateNodeForCurrentElement();
				this.infosByRef[this.currentRef] = info;
			}
			info.Edges.Add(edge);
		}
		public void AddEdges(List<LineSegment> edges)
		{
			CurveInfo info;
			if (!this.infosByRef.TryGetValue(this.currentRef, out info))
			{
				info = this.CreateNodeForCurrentElement();
				this.infosByRef[this.currentRef] = info;
			}
			info.Edges.AddRange(edges);
		}
		public void AddPolygon(Barrier polygon, PolygonKind kind)
		{
			CurveInfo info;
			if (!this.infosByRef.TryGetValue(this.currentRef, out info))
			{
				info = this.CreateNodeForCurrentElement();
				this.infosByRef[this.currentRef] = info;
			}
			// The loop is cleaned with a 1E-06 tolerance before its point count is checked.
			polygon.Points = LoopHelper.CleanLoop(polygon.Points, 1E-06);
			// A loop left with three points or fewer is stored as edges of the same record, not as
			// a region or text box.
			if (polygon.Points.Count <= 3)
			{
				this.AddEdges(polygon.GetSegments());
				return;
			}
			if (kind == PolygonKind.Region)
			{
				info.Regions.Add(polygon);
				return;
			}
			// Kinds other than Region and Text are dropped once the loop has passed the
			// point-count check.
			if (kind == PolygonKind.Text)
			{
				info.TextBoxes.Add(polygon);
			}
		}
		public void AddProfile(Barrier profile)
		{
			CurveInfo info;
			if (!this.infosByRef.TryGetValue(this.currentRef, out info))
			{
				info = this.CreateNodeForCurrentElement();
				this.infosByRef[this.currentRef] = info;
			}
			// The point list is copied, so later changes to profile.Points don't reach the record;
			// the Point2 objects themselves are shared.
			info.Profiles.Add(new Barrier
			{
				Points = new List<Point2>(profile.Points)
			});
		}
		public void MarkCurrentAsTracked()
		{
			CurveInfo item;
			// Nothing is tracked if no record exists yet for currentRef. The set keeps each record
			// once.
			if (this.infosByRef.TryGetValue(this.currentRef, out item))
			{
				this.trackedInfos.Add(item);
			}
		}
		public void AddSolid(Barrier solid)
		{
			if (!this.infosByRef.ContainsKey(this.currentRef))
			{
				this.infosByRef[this.currentRef] = this.CreateNodeForCurrentElement();
			}
			this.infosByRef[this.currentRef].Solids.Add(solid);
		}
		/// <summary>
		/// The result is identity, times the link transform when the current element's document is
		/// linked, times the instance transform unless ignoreInstance is set.
		/// </summary>
		public Transform GetCurrentTransform(bool ignoreInstance = false)
		{
			Transform identity = Transform.Identity;
			if (this.linkTransform != null && this.currentElement?.Document.IsLinked == true)
			{
				identity *= this.linkTransform;
			}
			if (this.instanceTransform != null && !ignoreInstance)
			{
				identity *= this.instanceTransform;
			}
			return identity;
		}
		/// <summary>
		/// With no current element the result is true. If linkElementIds has no entry for linkId
		/// the element is kept; otherwise it is kept only when listed.
		/// </summary>
		public bool IsElementExcluded()
		{
			if (this.currentElement == null)
			{
				return true;
			}
			List<ElementId> list;
			if (this.linkElementIds.TryGetValue(this.linkId, out list) && !list.Contains(this.currentElement.Id))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns null for invisible faces, for planar faces lying in the view plane, and for
		/// excluded faces whose element is not in excludedIds.
		/// </summary>
		public Affine GetFaceTransform(Face face)
		{
			// For some two-sided faces, as chosen by this condition, the instance transform is
			// left out.
			Transform transform = this.GetCurrentTransform(face.IsTwoSided && face.GraphicsStyleId.ToLongId() != -1L && face.Id == -1);
			if (((GeometryObject) face).Visibility == Visibility.Visible && !(face is PlanarFace && face.LiesInViewPlane(this.viewContext, transform)))
			{
				if (!this.excludedIds.Contains(this.currentElementId) && face.IsExcludedFace(this.document))
				{
					return null;
				}
				Transform identity = Transform.Identity;
				Affine affine = (identity * transform).ToInternal();
				// When no transform applies, listed elements with a straight location line use a
				// translation to the line's origin. Other elements that have a view section use
				// the transform of that section's bounding box.
				if (transform.IsIdentity)
				{
					List<ElementId> list;
					if (this.categoryElementIds.TryGetValue(this.currentElement.Document.PathName, out list) && list.Contains(this.currentElement.Id))
					{
						Curve curve = (this.currentElement.Location as LocationCurve)?.Curve;
						if (((GeometryObject) curve) != null)
						{
							Line line = curve as Line;
							if (line != null)
							{
								affine = Transform.CreateTranslation(line.Origin).ToInternal();
							}
						}
					}
					else
					{
						ViewSection viewSection = this.currentElement.GetViewSection();
						if (viewSection != null)
						{
							affine = ((Element) viewSection).get_BoundingBox(null).Transform.ToInternal();
						}
					}
				}
				return affine;
			}
			return null;
		}
		/// <summary>
		/// Clipping applies only to section views that honour the crop and have a volume. Volume
		/// mode tests the vertices against Volume; otherwise they are tested against the Section
		/// rectangle.
		/// </summary>
		public bool ClipVerticesToBoundary(List<Point2> vertices)
		{
			bool result = false;
			if (this.viewContext.IsSectionView && !this.viewContext.IgnoresCrop && this.viewContext.Volume != null)
			{
				bool flag = false;
				if (this.viewContext.ClipMode == ClipMode.Volume)
				{
					flag = vertices.Any(new Func<Point2, bool>(IsOffPlane));
				}
				else if (this.viewContext.Section != null)
				{
					flag = vertices.Any(new Func<Point2, bool>(IsOffReference));
				}
				// The result is true once any vertex lies outside, even if the intersection yields
				// no segments. The segment start points are stored unprojected, and the segments
				// are stored projected onto the view plane.
				if (flag)
				{
					result = true;
					Barrier barrier = new Barrier
					{
						Points = vertices
					}.Simplify(1E-06);
					List<LineSegment> list = barrier.IntersectWithVolume(this.viewContext.Volume, this.tolerance);
					if (list.Any<LineSegment>())
					{
						List<Point2> startPoints = list.Select(segment => segment.Start).ToList<Point2>();
						this.AddVertices(startPoints);
						List<LineSegment> edges = list.Select(new Func<LineSegment, LineSegment>(TransformEdge)).ToList<LineSegment>();
						this.AddEdges(edges);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Curves other than lines pass at any length. Lines need an edge strictly longer than
		/// minLength.
		/// </summary>
		public bool IsLongEnoughEdge(LineSegment edge, Curve curve, double minLength)
		{
			return !(curve is Line) || edge.GetLength() > minLength;
		}
		/// <summary>
		/// True only for family instances with a curve location that does not lie in the view
		/// plane.
		/// </summary>
		public static bool IsNonPlanarFamilyInstance(Element element, GridSettings settings)
		{
			if (element != null && element is FamilyInstance)
			{
				LocationCurve locationCurve = element.Location as LocationCurve;
				if (locationCurve != null)
				{
					return !locationCurve.Curve.LiesInViewPlane(settings, 1.0);
				}
			}
			return false;
		}
		public bool Start()
		{
			this.currentElement = null;
			this.currentRef = null;
			this.instanceTransform = null;
			this.currentBoundingBox = null;
			this.currentBounds = null;
			this.infosByRef.Clear();
			return true;
		}
		public bool IsCanceled()
		{
			return false;
		}
		public void Finish()
		{
		}
		public void OnLineSegment(Autodesk.Revit.DB.LineSegment segment)
		{
			if (this.isTransformedInstance || ViewGeometryExporter.IsNonPlanarFamilyInstance(this.currentElement, this.viewContext))
			{
				return;
			}
			// The endpoints are stored unprojected, where BuildExportResult later picks anchors
			// from them. The edge itself is projected, and it is kept only when at least tolerance
			// long.
			Point2 start = segment.StartPoint.ToPoint2();
			Point2 end = segment.EndPoint.ToPoint2();
			this.AddVertices(new List<Point2>
			{
				start,
				end
			});
			LineSegment edge = new LineSegment
			{
				Start = start.ProjectToPlane(this.viewContext.ViewPlane),
				End = end.ProjectToPlane(this.viewContext.ViewPlane)
			};
			if (edge.GetLength() >= this.tolerance)
			{
				this.AddEdge(edge);
			}
		}
		public RenderNodeAction OnElementBegin(ElementId elementId)
		{
			return RenderNodeAction.Proceed;
		}
		public void OnElementEnd(ElementId elementId)
		{
		}
		public void OnElementEnd2D(Autodesk.Revit.DB.ElementNode node)
		{
		}
		public void OnFaceEnd(FaceNode node)
		{
		}
		public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode node)
		{
			return RenderNodeAction.Proceed;
		}
		public RenderNodeAction OnInstanceBegin(InstanceNode node)
		{
			return RenderNodeAction.Proceed;
		}
		public void OnInstanceEnd(InstanceNode node)
		{
		}
		public void OnLight(LightNode node)
		{
		}
		/// <summary>
		/// When linkElementIds is set, a link with no entry for its instance id is skipped
		/// entirely. linkId changes only for RevitLinkInstance elements, but the link transform is
		/// taken in every case.
		/// </summary>
		public RenderNodeAction OnLinkBegin(LinkNode node)
		{
			if (this.linkElementIds != null && !this.linkElementIds.ContainsKey(this.currentElement.Id.ToLongId()))
			{
				return RenderNodeAction.Skip;
			}
			if (this.currentElement is RevitLinkInstance)
			{
				this.linkId = this.currentElement.Id.ToLongId();
			}
			this.linkTransform = ((GroupNode) node).GetTransform();
			this.linkAffine = this.linkTransform.ToInternal();
			return RenderNodeAction.Proceed;
		}
		public void OnLinkEnd(LinkNode node)
		{
			this.linkId = -1L;
			this.linkTransform = null;
			this.linkAffine = null;
		}
		public void OnMaterial(MaterialNode node)
		{
		}
		public void OnPolymesh(PolymeshTopology node)
		{
		}
		public void OnRPC(RPCNode node)
		{
		}
		/// <summary>
		/// Text needs includeText, current bounds and an element that isn't excluded.
		/// </summary>
		public void OnText(TextNode node)
		{
			if (!this.includeText || this.currentBounds == null || this.IsElementExcluded())
			{
				return;
			}
			double width = node.Width.FromInternal(SpecTypeId.Length);
			double height = node.Height.FromInternal(SpecTypeId.Length);
			Vector3 baseDirection = node.BaseDirection.ToVector3().Normalized();
			Vector3 upDirection = node.UpDirection.ToVector3().Normalized();
			if (this.isTransformedInstance)
			{
				baseDirection = baseDirection.TransformBy(this.instanceTransform.ToInternal());
				upDirection = upDirection.TransformBy(this.instanceTransform.ToInternal());
			}
			Point2 position = node.Position.ToPoint2();
			// The raw position is tested first. Only when it falls outside is it moved by the full
			// current transform and tested again; outside both times, the text is dropped.
			if (!this.currentBounds.ContainsPoint(position, true, 1E-06))
			{
				position = position.TransformBy(this.GetCurrentTransform().ToInternal());
				if (!this.currentBounds.ContainsPoint(position, true, 1E-06))
				{
					return;
				}
			}
			List<Point2> corners = ElementQueryHelpers.GetTextBoxCorners(baseDirection, upDirection, width, height, position, node.HorizontalAlignment, node.VerticalAlignment);
			// For transformed instances in a cropped view, text whose every corner lies outside
			// all crop sections is dropped.
			if (this.isTransformedInstance && !this.viewContext.IgnoresCrop && !corners.Any(new Func<Point2, bool>(IsInsideAnyClip)))
			{
				return;
			}
			// The corners are projected onto the view plane and simplified. A box that collapses
			// to three points or fewer is stored as edges by AddPolygon.
			this.AddPolygon(new Barrier
			{
				Points = corners.Select(new Func<Point2, Point2>(TransformVertex)).ToList<Point2>()
			}.Simplify(1E-06), PolygonKind.Text);
		}
		public RenderNodeAction OnViewBegin(ViewNode node)
		{
			return RenderNodeAction.Proceed;
		}
		public void OnViewEnd(ElementId elementId)
		{
		}

		public double ComputeSortKey(Point2 point) => point.ProjectDistance(Point2.Origin, this.viewContext.ViewDirection);
		/// <summary>
		/// True when the point lies outside the view volume, allowing a tolerance of 1E-06.
		/// </summary>
		public bool IsOffPlane(Point2 point) => !this.viewContext.Volume.ContainsPoint(point.ToXyz(), 1E-06);
		public bool IsOffReference(Point2 point) => !point.IsInside(this.viewContext.Section, 1E-06);
		public LineSegment TransformEdge(LineSegment edge) => edge.ProjectToPlane(this.viewContext.ViewPlane);
		public Point2 ToTransformedVertex(XYZ vertex) => vertex.ToPoint2().ProjectToPlane(this.viewContext.ViewPlane);
		public Point2 TransformWithLink(Point2 point) => point.TransformBy(this.linkAffine);
		/// <summary>
		/// The point is projected onto the view plane before each section is tested, so its depth
		/// does not affect the result.
		/// </summary>
		public bool IsInsideAnyClip(Point2 point) => this.viewContext.Sections.Any((BoundingVolume section) => point.ProjectToPlane(this.viewContext.ViewPlane).IsInside(section, 1E-06));
		public Point2 TransformVertex(Point2 point) => point.ProjectToPlane(this.viewContext.ViewPlane);
	}
}
