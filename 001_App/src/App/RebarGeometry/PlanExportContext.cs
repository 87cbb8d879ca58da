/*
 * Walks a Revit 2D view export through Revit's IExportContext2D callbacks and gathers, for each
 * accepted element, its projected curves, polylines, face outlines and text boxes into one
 * ElementRecord per element id. OnElementBegin2D runs first for each element and sets the state
 * that the geometry callbacks read: the current element, its tag head, its rotation pair, its
 * leader points and any room boundary points. Each callback keeps the points as collected in
 * Children3 and a rotated copy in Dependents. Once the export has finished, BuildElementResults
 * turns the collected records into closed outlines, a centre point and an offset from the tag
 * head.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Geometry;
using App.Geometry;
using ElementTagExport;
using RevitExtensions;
using Mechanics;
namespace App.RebarGeometry;

public class PlanExportContext : IExportContext2D
{
	/// <summary>
	/// Active view of the export profile; element bounding boxes and type widths are read against
	/// it.
	/// </summary>
	private View view;

	private Document document = null;

	/// <summary>
	/// Element whose geometry is being received; while it is null, every geometry callback returns
	/// without recording anything.
	/// </summary>
	private Element currentElement = null;

	/// <summary>
	/// Tag head of the current element in model coordinates; both rotation matrices pivot on it and
	/// OnText measures its offset from it.
	/// </summary>
	private XYZ tagHead = null;

	/// <summary>
	/// Ids to export; when null, every element of the view is accepted.
	/// </summary>
	private List<ElementId> elementFilter = null;

	/// <summary>
	/// View bounding box of the current element, projected onto the Left plane; OnText uses it to
	/// decide where a text anchor lies.
	/// </summary>
	private BoundingBox currentBounds = null;

	/// <summary>
	/// Its matches are replaced in the gathered text of each record before duplicate characters are
	/// removed.
	/// </summary>
	private readonly Regex cleanupPattern = new Regex(Resources.StringTable.Text136());

	/// <summary>
	/// Rotations of the current element only; the dictionaries below keep a copy per element for
	/// BuildElementResults.
	/// </summary>
	private Matrix4x4 forwardRotation = Matrix4x4.Identity;

	private Matrix4x4 inverseRotation = Matrix4x4.Identity;

	private ViewExportContext exportContext;

	private Dictionary<ElementId, ElementRecord> records = new Dictionary<ElementId, ElementRecord>();

	/// <summary>
	/// Transform from the last text node of each element; when present, BuildElementResults uses it
	/// instead of the rotation pair.
	/// </summary>
	private Dictionary<ElementId, Matrix4x4> textTransforms = new Dictionary<ElementId, Matrix4x4>();

	private Dictionary<ElementId, Matrix4x4> forwardRotations = new Dictionary<ElementId, Matrix4x4>();

	private Dictionary<ElementId, Matrix4x4> inverseRotations = new Dictionary<ElementId, Matrix4x4>();

	/// <summary>
	/// Per-element angle overrides, replaced by the constructor arguments when those are given.
	/// </summary>
	private Dictionary<ElementId, double> forwardAngles = new Dictionary<ElementId, double>();

	private Dictionary<ElementId, double> inverseAngles = new Dictionary<ElementId, double>();

	private Dictionary<ElementId, List<Diagram.Model.ISharedSettings>> sharedSettings = new Dictionary<ElementId, List<Diagram.Model.ISharedSettings>>();

	/// <summary>
	/// Leader end and elbow points of the current element; FilterPoints drops geometry points that
	/// lie on them.
	/// </summary>
	private List<Vector3D> leaderEnds = new List<Vector3D>();

	private List<Vector3D> leaderElbows = new List<Vector3D>();

	/// <summary>
	/// Point of the tagged room and its tessellated finish boundary, filled only for spatial
	/// element tags.
	/// </summary>
	private List<Vector3D> spatialPoints = new List<Vector3D>();

	/// <summary>
	/// Single points that were left after filtering, kept per element; the one closest to the
	/// centre becomes the record's Bounds.
	/// </summary>
	private Dictionary<ElementId, List<Vector3D>> pointMarkers = new Dictionary<ElementId, List<Vector3D>>();

	/// <summary>
	/// A null override dictionary leaves the matching field as an empty dictionary; a non-null one
	/// is stored by reference and is used as passed.
	/// </summary>
	public PlanExportContext(List<ElementId> elementIds, IExportSettings settings, Dictionary<ElementId, double> inverseAngleOverrides, Dictionary<ElementId, double> forwardAngleOverrides, Dictionary<ElementId, List<Diagram.Model.ISharedSettings>> settingsByElement)
	{
		elementFilter = elementIds;
		exportContext = settings.Profile;
		view = settings.Profile.ActiveView;
		document = ((Element)settings.Profile.ActiveView).Document;
		if (forwardAngleOverrides != null)
		{
			forwardAngles = forwardAngleOverrides;
		}
		if (inverseAngleOverrides != null)
		{
			inverseAngles = inverseAngleOverrides;
		}
		if (settingsByElement != null)
		{
			sharedSettings = settingsByElement;
		}
	}

	/// <summary>
	/// Run this after the export. A record is dropped when its rotation pair was never stored (its
	/// element had no tag head), when its Dependents have no bounds, or when its Children3 have no
	/// bounds (Pivot).
	/// </summary>
	public Dictionary<ElementId, ElementRecord> BuildElementResults()
	{
		Dictionary<ElementId, ElementRecord> results = new Dictionary<ElementId, ElementRecord>();
		foreach (KeyValuePair<ElementId, ElementRecord> item in records)
		{
			ElementRecord record = item.Value;
			if (!inverseRotations.TryGetValue(item.Key, out var inverse))
			{
				continue;
			}
			if (!forwardRotations.TryGetValue(item.Key, out var forward))
			{
				continue;
			}
			BoundingBox bounds = GeometryExtensions3.BoundsOfBoxes(record.Dependents);
			if (bounds == null)
			{
				continue;
			}
			// The extent of the Dependents box along X and along Y gives the size of the rectangle
			// outline built below.
			record.StartOffset = GeometryExtensions3.DistanceAlong(bounds.Min, bounds.Max, Vector3.UnitX);
			record.EndOffset = GeometryExtensions3.DistanceAlong(bounds.Min, bounds.Max, Vector3.UnitY);
			record.Pivot = GeometryExtensions3.BoundsOfBoxes(record.Children3);
			if (!(record.Pivot == null))
			{
				if (record.Name6 != null)
				{
					// Matches of the cleanup pattern are replaced first, then duplicate characters
					// are removed.
					record.Name6 = global::Routing.PathExtensions.RemoveDuplicateChars(cleanupPattern.Replace(record.Name6, Resources.StringTable.Text010()));
				}
				Diagram.Model.SharedKindI alignment = exportContext.Alignment;
				List<Polyline> children = global::Routing.GeometryExtensions.DistinctPathsByAxis(record.Children, alignment, false);
				List<Polyline> neighbors = global::Routing.GeometryExtensions.DistinctPathsByAxis(record.Neighbors, alignment, false);
				// Segments are chained, and only chains that close within 1E-06 are kept, longest
				// first; open pieces are discarded.
				record.Children = (from path in App.Geometry.GeometryExtensions.MergeChains(children, 1E-06)
					where GeometryExtensions3.IsClosed2(path, 1E-06)
					orderby GeometryExtensions3.PathLength(path) descending
					select path).ToList();
				record.Neighbors = (from path in App.Geometry.GeometryExtensions.MergeChains(neighbors, 1E-06)
					where GeometryExtensions3.IsClosed2(path, 1E-06)
					orderby GeometryExtensions3.PathLength(path) descending
					select path).ToList();
				// The rotation used to collect the points is inverted so that the centre and
				// outline can be mapped back into view space.
				Matrix4x4 rotation = Matrix4x4.Identity;
				if (textTransforms.TryGetValue(item.Key, out var textTransform))
				{
					rotation = GeometryExtensions2.Inverse(textTransform);
				}
				else
				{
					rotation = GeometryExtensions2.Inverse(inverse * forward);
				}
				// The centre is taken from the Dependents box, so it is in the rotated space
				// before being mapped back.
				Vector3D center = GeometryExtensions3.CenterOfBox(bounds);
				record.Parent2 = GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions2.TransformPoint(center, rotation), exportContext.Left);
				List<Vector3D> outline = global::Routing.GeometryExtensions.GetOutlinePoints(center, record.StartOffset, record.EndOffset, Vector3.UnitX, Vector3.UnitY, Vector3D.Zero);
				List<Vector3D> corners = outline.Select((Vector3D point) => GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions2.TransformPoint(point, rotation), exportContext.Left)).ToList();
				record.Parent = GeometryExtensions2.CloseLoop(new Polyline
				{
					Corners = corners
				}, 1E-06);
				record.Edges = GeometryExtensions3.ToPeriods(record.Parent);
				XYZ location = ElementExtensions.GetTagHeadPosition(document.GetElement(item.Key));
				Vector3D head = location == null ? null : GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(location), exportContext.Left);
				// When the mapped centre falls outside the Pivot box, it is turned half a
				// revolution about the tag head around the Border axis; this only happens when a
				// head exists.
				if (!GeometryExtensions3.Intersects(record.Parent2, record.Pivot, 1E-06))
				{
					if (head != null)
					{
						Matrix4x4 flip = GeometryFactory.RotationAboutAxis(head, exportContext.Border, Math.PI);
						record.Parent2 = GeometryExtensions2.TransformPoint(record.Parent2, flip);
					}
				}
				if (pointMarkers.TryGetValue(item.Key, out var markers))
				{
					// The marker nearest to the mapped centre is chosen; markers exist only when a
					// curve or polyline filtered down to one point.
					record.Bounds = markers.OrderBy((Vector3D marker) => GeometryExtensions3.Distance(marker, record.Parent2)).First();
				}
				if (sharedSettings.TryGetValue(item.Key, out var settings))
				{
					record.Shapes = settings;
				}
				if (head != null)
				{
					// Vector from the mapped centre to the tag head, left unset when the element
					// has no tag head.
					record.Origin5 = head - record.Parent2;
				}
				results.Add(item.Key, record);
			}
		}
		return results;
	}

	/// <summary>
	/// Only the per-element state is reset; records and the per-element dictionaries are kept, so a
	/// second export adds to the earlier results.
	/// </summary>
	public bool Start()
	{
		currentElement = null;
		currentBounds = null;
		tagHead = null;
		leaderEnds.Clear();
		leaderElbows.Clear();
		inverseRotation = Matrix4x4.Identity;
		return true;
	}

	/// <summary>
	/// The export cannot be cancelled from this context.
	/// </summary>
	public bool IsCanceled()
	{
		return false;
	}

	public void Finish()
	{
	}

	/// <summary>
	/// Straight lines contribute their two end points and other curves their tessellation, all
	/// projected onto the Left plane.
	/// </summary>
	public RenderNodeAction OnCurve(CurveNode node)
	{
		if (currentElement == null)
		{
			return RenderNodeAction.Skip;
		}
		Curve curve = node.GetCurve();
		ElementId id = currentElement.Id;
		List<Vector3D> points;
		if (curve is Line)
		{
			points = new List<Vector3D>
			{
				GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(curve.GetEndPoint(0)), exportContext.Left),
				GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(curve.GetEndPoint(1)), exportContext.Left)
			};
		}
		else
		{
			points = curve.Tessellate().Select(ToOutlinePoint).ToList();
		}
		List<Vector3D> kept = new List<Vector3D>();
		// Unbound curves skip filtering and are kept whole.
		if (!curve.IsBound)
		{
			kept = points;
		}
		else
		{
			List<Vector3D> filtered = FilterPoints(points);
			// When exactly one point survives filtering, it is stored as a point marker and the
			// curve itself is not recorded.
			if (filtered.Count == 1)
			{
				if (pointMarkers.TryGetValue(id, out var markers))
				{
					markers.Add(filtered[0]);
				}
				else
				{
					pointMarkers[id] = new List<Vector3D> { filtered[0] };
				}
				return RenderNodeAction.Skip;
			}
			// When two or more points survive, the curve is kept with all of its original points,
			// not only the surviving ones.
			if (filtered.Any())
			{
				kept = points;
			}
		}
		if (kept.Any())
		{
			AddElementGeometry(kept, id);
		}
		return RenderNodeAction.Skip;
	}

	/// <summary>
	/// Unlike OnCurve, a polyline is recorded only when none of its points are removed by
	/// FilterPoints.
	/// </summary>
	public RenderNodeAction OnPolyline(PolylineNode node)
	{
		if (currentElement == null)
		{
			return RenderNodeAction.Skip;
		}
		IList<XYZ> coordinates = node.GetPolyline().GetCoordinates();
		// For tags with an attached leader, four-point polylines are left out.
		if (coordinates.Count == 4 && currentElement is IndependentTag tag && tag.HasLeader && tag.LeaderEndCondition == LeaderEndCondition.Attached)
		{
			return RenderNodeAction.Skip;
		}
		ElementId id = currentElement.Id;
		List<Vector3D> kept = new List<Vector3D>();
		List<Vector3D> points = coordinates.Select(ToPolylinePoint).ToList();
		List<Vector3D> filtered = FilterPoints(points);
		// A single removed point drops the whole polyline.
		if (filtered.Count != points.Count)
		{
			return RenderNodeAction.Skip;
		}
		// A one-point polyline that passes the filter is stored as a point marker instead.
		if (filtered.Count == 1)
		{
			if (pointMarkers.TryGetValue(id, out var markers))
			{
				markers.Add(filtered[0]);
			}
			else
			{
				pointMarkers[id] = new List<Vector3D> { filtered[0] };
			}
			return RenderNodeAction.Skip;
		}
		if (filtered.Any())
		{
			kept = points;
		}
		if (kept.Any())
		{
			AddElementGeometry(kept, id);
		}
		return RenderNodeAction.Skip;
	}

	public void OnLineSegment(Autodesk.Revit.DB.LineSegment segment)
	{
	}

	public void OnPolylineSegments(PolylineSegments segments)
	{
	}

	/// <summary>
	/// Only the 2D element callback is used; elements are never walked through this one.
	/// </summary>
	public RenderNodeAction OnElementBegin(ElementId elementId)
	{
		return RenderNodeAction.Skip;
	}

	/// <summary>
	/// Sets up all per-element state. Elements outside the filter, missing elements, elements
	/// without a category and orphaned tags clear currentElement, so their geometry is ignored.
	/// </summary>
	public RenderNodeAction OnElementBegin2D(ElementNode node)
	{
		if (elementFilter != null && !elementFilter.Contains(node.ElementId))
		{
			currentElement = null;
			return RenderNodeAction.Skip;
		}
		currentElement = document.GetElement(node.ElementId);
		if (currentElement == null || currentElement.Category == null || ElementExtensions.IsOrphanedTag(currentElement))
		{
			currentElement = null;
			return RenderNodeAction.Skip;
		}
		tagHead = ElementExtensions.GetTagHeadPosition(currentElement);
		// Elements without a tag head are not walked further, and no rotations are stored for
		// them.
		if (tagHead == null)
		{
			return RenderNodeAction.Skip;
		}
		currentBounds = global::Routing.PathExtensions.TransformSegment(ElementConverters.ToBoundsData(currentElement.get_BoundingBox(view)), exportContext.Left);
		double angle = GeometryExtensions3.PlaneRelativeAngle(Vector3.UnitX, exportContext.Header, Pose.Forward);
		// Folds the angle to at most π/2; for example 3.49 rad (200°) becomes 3.49 − π ≈ 0.35 rad
		// (20°). Values at or below π/2 are left unchanged, including negative ones.
		while (angle > Math.PI / 2.0)
		{
			angle -= Math.PI;
		}
		// Both rotations depend on tagHead and currentElement, which must already be set.
		forwardRotation = ComputeForwardRotation(angle);
		inverseRotation = ComputeInverseRotation(angle);
		forwardRotations[currentElement.Id] = forwardRotation;
		inverseRotations[currentElement.Id] = inverseRotation;
		leaderEnds = ElementExtensions.GetLeaderEnds(currentElement).Select(ToElementPoint).ToList();
		leaderElbows = ElementExtensions.GetLeaderElbows(currentElement).Select(ToHostPoint).ToList();
		spatialPoints = new List<Vector3D>();
		if (currentElement is SpatialElementTag spatialElementTag)
		{
			// The room location point and its finish-face boundary are gathered so that tag
			// geometry lying on the room outline can be filtered out.
			SpatialElement spatialElement = ElementExtensions.GetTaggedElement(spatialElementTag, out _) as SpatialElement;
			spatialPoints.Add(GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData((((Element)spatialElement).Location as LocationPoint).Point), exportContext.Left));
			SpatialElementBoundaryOptions boundaryOptions = new SpatialElementBoundaryOptions
			{
				SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
			};
			foreach (IList<BoundarySegment> boundarySegments in spatialElement.GetBoundarySegments(boundaryOptions))
			{
				foreach (BoundarySegment segment in boundarySegments)
				{
					Curve curve = segment.GetCurve();
					spatialPoints.AddRange(curve.Tessellate().Select(ToSpatialPoint));
				}
			}
		}
		return RenderNodeAction.Proceed;
	}

	public void OnElementEnd(ElementId elementId)
	{
	}

	public void OnElementEnd2D(ElementNode node)
	{
	}

	/// <summary>
	/// Only visible faces are used, and only their first edge loop. Points are scaled by the view
	/// scale and simplified before use.
	/// </summary>
	public RenderNodeAction OnFaceBegin(FaceNode node)
	{
		if (currentElement == null)
		{
			return RenderNodeAction.Skip;
		}
		Face face = node.GetFace();
		if (((GeometryObject)face).Visibility != Visibility.Visible)
		{
			return RenderNodeAction.Skip;
		}
		CurveLoop curveLoop = face.GetEdgesAsCurveLoops().FirstOrDefault();
		if (curveLoop == null)
		{
			return RenderNodeAction.Skip;
		}
		List<Vector3D> modelPoints = global::Routing.PathExtensions.SimplifyPolyline(curveLoop.SelectMany((Curve curve) => curve.Tessellate()).Select((XYZ point) => ElementConverters.XyzToPointData(point)).Select((Vector3D point) => point * (double)exportContext.Scale)
			.ToList(), 1E-06);
		ElementId id = currentElement.Id;
		Matrix4x4 faceRotation = ResolveRotation(currentElement, out _);
		// Here Children3 receives the points rotated back by the inverse of ResolveRotation and
		// Dependents receives the scaled model points, which is the opposite of
		// AddElementGeometry.
		List<Vector3D> viewPoints = modelPoints.Select((Vector3D point) => GeometryExtensions2.TransformPoint(point, GeometryExtensions2.Inverse(faceRotation))).ToList();
		if (viewPoints.Any())
		{
			Polyline item = GeometryExtensions2.CloseLoop(new Polyline
			{
				Corners = viewPoints
			}, 1E-06);
			if (records.TryGetValue(id, out var value))
			{
				value.Children.Add(item);
				value.Children3.AddRange(viewPoints);
				value.Dependents.AddRange(modelPoints);
			}
			else
			{
				records[id] = new ElementRecord
				{
					LevelId = id,
					Children3 = viewPoints,
					Dependents = modelPoints,
					Children = new List<Polyline> { item }
				};
			}
		}
		return RenderNodeAction.Proceed;
	}

	/// <summary>
	/// Like OnFaceBegin, but it takes a single edge that is not closed into a loop, and it rotates
	/// with the inverse of inverseRotation only.
	/// </summary>
	public RenderNodeAction OnFaceEdge2D(FaceEdgeNode node)
	{
		Curve curve = node.GetFaceEdge().AsCurve();
		if (curve == null)
		{
			return RenderNodeAction.Skip;
		}
		List<Vector3D> modelPoints = curve.Tessellate().Select((XYZ point) => ElementConverters.XyzToPointData(point)).ToList();
		modelPoints = modelPoints.Select(ScaleByViewScale).ToList();
		List<Vector3D> viewPoints = modelPoints.Select(RotateByInverse).ToList();
		if (viewPoints.Any())
		{
			ElementId id = currentElement.Id;
			Polyline item = new Polyline
			{
				Corners = viewPoints
			};
			if (records.TryGetValue(id, out var value))
			{
				value.Children.Add(item);
				value.Children3.AddRange(viewPoints);
				value.Dependents.AddRange(modelPoints);
			}
			else
			{
				records[currentElement.Id] = new ElementRecord
				{
					LevelId = id,
					Children3 = viewPoints,
					Dependents = modelPoints,
					Children = new List<Polyline> { item }
				};
			}
		}
		return RenderNodeAction.Proceed;
	}

	public void OnFaceEnd(FaceNode node)
	{
	}

	/// <summary>
	/// Silhouettes are not collected.
	/// </summary>
	public RenderNodeAction OnFaceSilhouette2D(FaceSilhouetteNode node)
	{
		return RenderNodeAction.Skip;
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
	/// Geometry from linked models is not walked.
	/// </summary>
	public RenderNodeAction OnLinkBegin(LinkNode node)
	{
		return RenderNodeAction.Skip;
	}

	public void OnLinkEnd(LinkNode node)
	{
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
	/// Builds a rectangle around each text node and appends the text to the element record. The
	/// text is used only when its anchor lies inside the element's projected view bounds, or when
	/// the fallback anchor lies inside them.
	/// </summary>
	public void OnText(TextNode node)
	{
		if (currentElement == null)
		{
			return;
		}
		XYZ position = node.Position;
		if (position == null)
		{
			return;
		}
		Vector3 baseDirection = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(node.BaseDirection), exportContext.Left));
		Vector3 upDirection = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(node.UpDirection), exportContext.Left));
		// When the base and up directions collapse to parallel vectors after projection, the
		// position is moved through the Header/Footer frame and those two axes are used instead.
		if (global::Routing.GeometryExtensions.IsParallel(baseDirection, upDirection, 1E-06))
		{
			Frame2 frame = GeometryFactory.PlaneFromPoints(Vector3D.Zero, exportContext.Header, exportContext.Footer);
			Transform transform = ElementConverters.ToTransform(GeometryFactory.FrameToMatrix(frame));
			position = transform.OfPoint(position);
			baseDirection = exportContext.Header;
			upDirection = exportContext.Footer;
		}
		Vector3D anchor = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(position), exportContext.Left);
		bool insideBounds = false;
		if (currentBounds != null)
		{
			insideBounds = GeometryExtensions3.Intersects(anchor, currentBounds, 1E-06);
			if (!insideBounds && !GeometryExtensions3.Intersects(anchor, currentBounds, 1E-06))
			{
				XYZ origin = tagHead ?? position;
				// The fallback anchor adds the position, scaled by the view scale, to the tag
				// head, or to the position itself when there is no tag head; if this point is also
				// outside the bounds, the text is dropped.
				anchor = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(origin + position * (double)exportContext.Scale), exportContext.Left);
				if (!GeometryExtensions3.Intersects(anchor, currentBounds, 1E-06))
				{
					return;
				}
			}
		}
		double width = ElementConverters.ConvertToInternal(node.Width, SpecTypeId.Length);
		double height = ElementConverters.ConvertToInternal(node.Height, SpecTypeId.Length);
		// The text size is scaled by the view scale only when the first anchor test failed.
		if (!insideBounds)
		{
			width *= (double)exportContext.Scale;
			height *= (double)exportContext.Scale;
		}
		List<Vector3D> textPoints = ElementExtensions.GetTextBoundsPoints(baseDirection, upDirection, width, height, anchor, node.HorizontalAlignment, node.VerticalAlignment);
		Polyline item = GeometryExtensions2.CloseLoop(new Polyline
		{
			Corners = textPoints
		}, 1E-06);
		Vector3 right = baseDirection;
		Vector3 up = upDirection;
		// Tags whose symbol option is off use the view Header/Footer axes, not the text's own
		// directions.
		if (currentElement is IndependentTag independentTag && !ElementExtensions.IsSymbolEnabled(independentTag, Diagram.Model.SharedKindP.Kind0))
		{
			right = exportContext.Header;
			up = exportContext.Footer;
		}
		Frame2 textFrame = GeometryFactory.PlaneFromPoints(anchor, right, up);
		Matrix4x4 frameMatrix = GeometryFactory.InverseFrameMatrix(textFrame);
		Vector3 offset = GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(ElementConverters.ToXyz(anchor) - tagHead), exportContext.Left);
		Matrix4x4 translation = GeometryFactory.TranslationMatrix(offset);
		// The inverse of the text frame combined with a shift by the offset from the tag head to
		// the anchor. It replaces any earlier text transform for this element, so the last text
		// node wins.
		Matrix4x4 textTransform = frameMatrix * translation;
		textTransforms[currentElement.Id] = textTransform;
		List<Vector3D> transformed = textPoints.Select((Vector3D point) => GeometryExtensions2.TransformPoint(point, textTransform)).ToList();
		ElementId id = currentElement.Id;
		if (records.TryGetValue(id, out var value))
		{
			// Later text nodes are appended to the name, and the rectangle is added to both
			// Neighbors and Children.
			value.Name6 += node.Text;
			value.Neighbors.Add(item);
			value.Children.Add(item);
			value.Children3.AddRange(textPoints);
			value.Dependents.AddRange(transformed);
			return;
		}
		ElementRecord record = new ElementRecord();
		record.LevelId = id;
		record.Name6 = node.Text;
		record.Children3 = textPoints;
		record.Dependents = transformed;
		record.Neighbors = new List<Polyline> { item };
		record.Children = new List<Polyline> { item };
		records[id] = record;
	}

	public RenderNodeAction OnViewBegin(ViewNode node)
	{
		return RenderNodeAction.Proceed;
	}

	public void OnViewEnd(ElementId elementId)
	{
	}

	/// <summary>
	/// Starts from inverseRotation and appends forwardRotation, setting rotated, except when the
	/// profile's IsVisible flag is set or the tag has its symbol option on and no leader end point.
	/// </summary>
	public Matrix4x4 ResolveRotation(Element element, out bool rotated)
	{
		rotated = false;
		Matrix4x4 rotation = inverseRotation;
		if (exportContext.IsVisible)
		{
			return rotation;
		}
		if (element is IndependentTag independentTag)
		{
			bool enabled = ElementExtensions.IsSymbolEnabled(independentTag, Diagram.Model.SharedKindP.Kind0);
			bool hasLeaderEnd = ElementExtensions.GetLeaderEndPoint(independentTag) != null;
			if (!enabled || (enabled && hasLeaderEnd))
			{
				rotation *= forwardRotation;
				rotated = true;
			}
		}
		else
		{
			rotation *= forwardRotation;
			rotated = true;
		}
		return rotation;
	}

	/// <summary>
	/// Shifts by minus the projected tag head, then rotates by minus the inverse override about the
	/// head. It then adds a half-turn when the override differs from the folded angle by more than
	/// π/2. With no override, value is 0: an angle of 1.2 gives no flip, while −2.0 gives a
	/// difference of 2.0, which flips.
	/// </summary>
	public Matrix4x4 ComputeInverseRotation(double angle)
	{
		Vector3 headVector = GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(tagHead), exportContext.Left);
		Matrix4x4 result = GeometryFactory.TranslationMatrix(-headVector);
		if (inverseAngles.TryGetValue(currentElement.Id, out var value) && value != 0.0)
		{
			Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(ElementConverters.XyzToPointData(tagHead), exportContext.Border, 0.0 - value);
			result *= rotation;
		}
		double difference = Math.Abs(value - angle);
		if (difference > Math.PI / 2.0)
		{
			Matrix4x4 flip = GeometryFactory.RotationAboutAxis(ElementConverters.XyzToPointData(tagHead), exportContext.Border, Math.PI);
			result *= flip;
		}
		return result;
	}

	/// <summary>
	/// Rotates about the tag head by minus the folded angle, then by minus any non-zero forward
	/// override.
	/// </summary>
	public Matrix4x4 ComputeForwardRotation(double angle)
	{
		Matrix4x4 result = GeometryFactory.RotationAboutAxis(ElementConverters.XyzToPointData(tagHead), exportContext.Border, 0.0 - angle);
		if (forwardAngles.TryGetValue(currentElement.Id, out var value) && value != 0.0)
		{
			Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(ElementConverters.XyzToPointData(tagHead), exportContext.Border, 0.0 - value);
			result *= rotation;
		}
		return result;
	}

	/// <summary>
	/// Drops points within 1E-06 of a leader elbow, and points within the type width (or 1E-06 when
	/// the width is 0) of a leader end or a room point. It also drops points that meet a Curve2
	/// rule within 1E-06.
	/// </summary>
	public List<Vector3D> FilterPoints(List<Vector3D> points)
	{
		List<Vector3D> list = points.Where((Vector3D point) => leaderElbows.All((Vector3D other) => GeometryExtensions3.Distance(other, point) > 1E-06)).ToList();
		double width = ElementExtensions.GetTypeWidth(currentElement, view);
		double tolerance = width != 0.0 ? width : 1E-06;
		list = list.Where((Vector3D point) => leaderEnds.All((Vector3D other) => GeometryExtensions3.Distance(other, point) > tolerance)).ToList();
		list = list.Where((Vector3D point) => spatialPoints.All((Vector3D other) => GeometryExtensions3.Distance(other, point) > tolerance)).ToList();
		if (sharedSettings.TryGetValue(currentElement.Id, out var rules))
		{
			if (rules.Any((Diagram.Model.ISharedSettings rule) => rule is Diagram.Model.Curve2))
			{
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// checked yet.
				for (int index = list.Count - 1; index >= 0; index--)
				{
					Vector3D point = list[index];
					// Only the Curve2 rules are measured; rules of other kinds are passed over.
					if (rules.Any((Diagram.Model.ISharedSettings rule) => rule is Diagram.Model.Curve2 curve && GeometryExtensions3.Length(point, curve.Curvature) < 1E-06))
					{
						list.RemoveAt(index);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// The caller passes points already projected onto the Left plane. They are stored unchanged in
	/// Children3, and Dependents receives the copy transformed by ResolveRotation.
	/// </summary>
	public void AddElementGeometry(List<Vector3D> points, ElementId elementId)
	{
		Polyline item = new Polyline
		{
			Corners = points
		};
		Matrix4x4 rotation = ResolveRotation(currentElement, out var rotated);
		// Without rotation, the points are first expressed in the Header/Footer frame through the
		// projected origin.
		if (!rotated)
		{
			Frame2 frame = GeometryFactory.PlaneFromPoints(GeometryExtensions2.ProjectPointOntoPlane(Vector3D.Zero, exportContext.Left), exportContext.Header, exportContext.Footer);
			Matrix4x4 frameMatrix = GeometryFactory.InverseFrameMatrix(frame);
			rotation = frameMatrix * rotation;
		}
		List<Vector3D> transformed = points.Select((Vector3D point) => GeometryExtensions2.TransformPoint(point, rotation)).ToList();
		if (records.TryGetValue(elementId, out var value))
		{
			value.Children.Add(item);
			value.Children3.AddRange(points);
			value.Dependents.AddRange(transformed);
			return;
		}
		ElementRecord record = new ElementRecord();
		record.LevelId = elementId;
		record.Children3 = points;
		record.Dependents = transformed;
		record.Children = new List<Polyline> { item };
		records[elementId] = record;
	}

	/// <summary>
	/// These point helpers all project a Revit point onto the Left plane; each one serves a
	/// different source in the callbacks.
	/// </summary>
	public Vector3D ToOutlinePoint(XYZ point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), exportContext.Left);
	}

	public Vector3D ToPolylinePoint(XYZ point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), exportContext.Left);
	}

	public Vector3D ToElementPoint(XYZ point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), exportContext.Left);
	}

	public Vector3D ToHostPoint(XYZ point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), exportContext.Left);
	}

	public Vector3D ToSpatialPoint(XYZ point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(point), exportContext.Left);
	}

	/// <summary>
	/// Turns view-sized geometry into model size by multiplying by the view scale.
	/// </summary>
	public Vector3D ScaleByViewScale(Vector3D point)
	{
		return point * (double)exportContext.Scale;
	}

	/// <summary>
	/// Undoes inverseRotation and projects the result back onto the Left plane.
	/// </summary>
	public Vector3D RotateByInverse(Vector3D point)
	{
		return GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions2.TransformPoint(point, GeometryExtensions2.Inverse(inverseRotation)), exportContext.Left);
	}
}
