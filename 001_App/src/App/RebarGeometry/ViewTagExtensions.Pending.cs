// Members of ViewTagExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Model.Groups;
using Models2;
using Resources;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using UnitConversions;
using ElementNode = Diagram.Model.ElementNode;
using Element2 = Diagram.Model.Element2;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
	public static class ViewTagExtensions
	{






















    








		public static void UpdateLinkedElementEntries(this IExportSettings settings, Document document, RevitLinkInstance linkInstance, ExportOptions options)
		{
			long linkId = ((linkInstance == null) ? (-1L) : RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id));
			// Entries are built once per link: if any key already carries this link's id, nothing
			// is rebuilt. The host document uses -1 as its id.
			if (!settings.MaterialByElement.Keys.Any((ElementKey2 key) => key.cVG == linkId))
			{
				Dictionary<ElementKey2, Bundle> placements = ElementExtensions.BuildRoomPlacements(document, linkInstance, settings, options);
				foreach (KeyValuePair<ElementKey2, Bundle> item in placements)
				{
					settings.MaterialByElement[item.Key] = item.Value;
				}
			}
		}
		public static void ApplyLeaderRouting(this ElementRecord record, IndependentTag tag, IExportSettings settings, Document document)
		{
			Pose plane = settings.Profile.Left;
			foreach (Reference taggedReference in ElementExtensions.GetTaggedReferenceList(tag))
			{
				Vector3D leaderEnd = null;
				Vector3D elbow = null;
				if (ElementExtensions.HasLeader(tag) && tag.HasLeaderElbow(taggedReference))
				{
					elbow = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ElementExtensions.GetLeaderElbowAt(tag, taggedReference)), plane);
				}
				// A free leader end is read from the tag; reading it can throw
				// InvalidOperationException, which is caught, and then no leader end is known and
				// this reference is skipped.
				if (tag.LeaderEndCondition == LeaderEndCondition.Free)
				{
					try
					{
						leaderEnd = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(ElementExtensions.GetLeaderEndAt(tag, taggedReference)), plane);
					}
					catch (Autodesk.Revit.Exceptions.InvalidOperationException)
					{
					}
				}
				else
				{
					Element element = document.GetElement(taggedReference.ElementId);
					List<Vector3D> corners = ElementExtensions.GetBoundingBoxCorners(element, settings);
					leaderEnd = ((elbow != null) ? GeometryExtensions3.ClosestPoint(elbow, corners) : GeometryExtensions3.ClosestPoint(GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(tag.TagHeadPosition), plane), corners));
				}
				if (leaderEnd == null)
				{
					continue;
				}
				// The leader starts at Bounds when it is set and otherwise at Parent2.
				Vector3D start = (record.Bounds ?? record.Parent2);
				start = GeometryExtensions2.ProjectPointOntoPlane(start, plane);
				leaderEnd = GeometryExtensions2.ProjectPointOntoPlane(leaderEnd, plane);
				// Connections are cleared per reference, so with several tagged references only
				// the last one's leader segments remain.
				record.Connections.Clear();
				// With an elbow the leader is stored as two segments, start to elbow and elbow to
				// end; without one, as a single straight segment.
				if (elbow != null)
				{
					Vector3D projectedElbow = GeometryExtensions2.ProjectPointOntoPlane(elbow, plane);
					record.Connections.Add(new LineSegment
					{
						First = start,
						Second = projectedElbow
					});
					record.Connections.Add(new LineSegment
					{
						First = projectedElbow,
						Second = leaderEnd
					});
				}
				else
				{
					record.Connections.Add(new LineSegment
					{
						First = start,
						Second = leaderEnd
					});
				}
			}
		}
		#region 引出線付きのタグの移動

		/// <summary>
		/// 移動分の差し引いた位置にタグ頭位置を移動させる。
		/// </summary>
		public static void PositionIndependentTag(this IndependentTag tag, ElementNode node, IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			XYZ offset = null;
			XYZ leaderEnd = null;
			XYZ elbow = null;
			Reference reference = null;
			Pose plane = settings.Profile.Left;
			if (records.TryGetValue(tag.Id, out var record))
			{
				// The offset is null when the node start already sits on the record's parent point
				// in the plane, so the tag is not moved.
				offset = node.ComputeLeaderOffset(record, plane);
				elbow = (node.Style.Extent is null) ? null : ElementConverters.ToXyz(node.Style.Extent);
				long targetId = ElementExtensions.ToIdPair(node.Owner).cVf;
				// Picks the tagged reference whose host or linked element id equals the owner's
				// id, so tags on linked elements are matched too.
				reference = ElementExtensions.GetTaggedReferenceList(tag).FirstOrDefault((Reference taggedReference) => RevitExtensions.ElementExtensions.GetIntegerId(taggedReference.ElementId) == targetId || RevitExtensions.ElementExtensions.GetIntegerId(taggedReference.LinkedElementId) == targetId);
				leaderEnd = (node.Style.End is null) ? null : ElementConverters.ToXyz(node.Style.End);
			}
			// With an elbow but no end point, the leader end defaults to the centre of the owner's
			// source box, projected onto the plane.
			if (leaderEnd == null && elbow != null)
			{
				leaderEnd = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions3.CenterOfBox(node.Owner.Primary.Source), plane));
			}
			if (offset != null)
			{
				tag.Location.Move(offset);
			}
			// The leader is turned on only when an end point is known, and its end is set free so
			// it can be moved.
			tag.HasLeader = leaderEnd != null;
			if (tag.HasLeader)
			{
				tag.LeaderEndCondition = LeaderEndCondition.Free;
			}
			// With no elbow from the layout, a moved tag whose record had a bent leader gets an
			// elbow halfway between its current leader end and the nearest corner of the moved
			// box. For example, a corner at (0,0,0) and an end at (4,2,0) give an elbow at
			// (2,1,0).
			if (elbow == null && offset != null && record != null && record.Connections.Count > 1)
			{
				XYZ movedParent = ElementConverters.ToXyz(record.Parent2) + offset;
				List<XYZ> corners = ElementExtensions.GetCornerPoints(record, settings.Profile, movedParent);
				XYZ currentEnd = ElementExtensions.GetLeaderEndPoint(tag);
				if (currentEnd != null)
				{
					XYZ nearest = corners.OrderBy((XYZ corner) => corner.DistanceTo(currentEnd)).First();
					elbow = (nearest + currentEnd) / 2.0;
				}
			}
			if (elbow != null)
			{
				SetLeaderElbow(tag, elbow);
			}
			// The leader end is set only when a matching reference was found; otherwise the end
			// point is dropped.
			if (reference != null && leaderEnd != null)
			{
				tag.SetLeaderEnd(reference, leaderEnd);
			}
		}
		/// <summary>
		/// 移動分の差し引いた位置にタグ頭位置を移動させる。
		/// </summary>
		public static void PositionSpatialTag(this SpatialElementTag tag, ElementNode node, IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			XYZ offset = null;
			XYZ leaderEnd = null;
			XYZ elbow = null;
			Document document = tag.Document;
			Reference reference = null;
			Pose plane = settings.Profile.Left;
			if (records.TryGetValue(tag.Id, out var record))
			{
				offset = node.ComputeLeaderOffset(record, plane);
				elbow = (node.Style.Extent is null) ? null : ElementConverters.ToXyz(node.Style.Extent);
				leaderEnd = (node.Style.End is null) ? null : ElementConverters.ToXyz(node.Style.End);
			}
			if (leaderEnd == null && elbow != null)
			{
				leaderEnd = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(GeometryExtensions3.CenterOfBox(node.Owner.Primary.Source), plane));
			}
			PathSegment segment = node.Owner as PathSegment;
			bool isOpenPath = segment != null && !segment.IsClosed;
			if (offset != null)
			{
				// For a tag that already has a leader and no layout end point, the offset also
				// pulls the tag's location onto the record's parent point, so the head lands on
				// the node start.
				if (!isOpenPath && tag.HasLeader && node.Style.End == null)
				{
					Vector3D location = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData((tag.Location as LocationPoint).Point), plane);
					Vector3 shift = GeometryExtensions2.ProjectPointOntoPlane(record.Parent2, plane) - location;
					offset += ElementConverters.ToXyz(shift);
				}
				// The move runs in its own sub-transaction, inside the caller's transaction.
				using (SubTransaction subTransaction = new SubTransaction(document))
				{
					subTransaction.Start();
					tag.Location.Move(offset);
					subTransaction.Commit();
				}
			}
			// On an open path an existing leader is kept; otherwise a leader is added only when
			// the node start lies more than half the cursor extent from the path anchor.
			if (isOpenPath)
			{
				if (!tag.HasLeader)
				{
					double halfExtent = GeometryExtensions.GetExtentLength(node.Style.Cursor) / 2.0;
					tag.HasLeader = GeometryExtensions3.Distance(node.Style.Start, segment.Anchor) > halfExtent;
				}
			}
			else
			{
				tag.HasLeader = leaderEnd != null;
			}
			if (leaderEnd != null)
			{
				// The reference is always null here; for spatial tags only the point is used.
				SetLeaderEndPointAt(tag, reference, leaderEnd);
			}
			if (elbow != null)
			{
				SetLeaderElbow(tag, elbow);
			}
		}
		public static void ResetLeaderElbow(this PlacementInfo placement, Table profile, Dictionary<ElementKey2, ElementNode> nodes)
		{
			if (nodes == null || !nodes.TryGetValue(placement.Frame, out ElementNode node))
			{
				return;
			}
			LineSegment edge = node.Style.Edge;
			if (edge == null)
			{
				return;
			}
			if (placement.SourceElement is SpatialElementTag spatialElementTag)
			{
				// Spatial tags move their end to the node end and, when they have an elbow, put it
				// at the middle of the node edge.
				SetLeaderEndPoint(spatialElementTag, ElementConverters.ToXyz(node.Style.End));
				if (spatialElementTag.HasElbow)
				{
					XYZ midpoint = ElementConverters.ToXyz((edge.First + edge.Second) / 2.0);
					spatialElementTag.LeaderElbow = midpoint;
				}
				return;
			}
			Vector3 direction = null;
			Network2 network = node.Owner?.Primary;
			// For connections the shift direction is the end line's direction; for other owners it
			// is the normal to the edge, used only when the edge runs along a view axis.
			if (network is Connection connection)
			{
				direction = (connection.End == null) ? null : GeometryExtensions.GetLineDirection(connection.End);
			}
			else
			{
				Vector3 edgeDirection = GeometryExtensions3.UnitEdgeVector(node.Style.Edge, 1E-06);
				if (GeometryExtensions.IsParallel(edgeDirection, profile.Header, 1E-06) || GeometryExtensions.IsParallel(edgeDirection, profile.Footer, 1E-06))
				{
					direction = GeometryExtensions3.Cross(edgeDirection, profile.Border);
				}
			}
			Element element = placement.SourceElement;
			// With no direction the end stays put, and only the elbow moves to the normal when the
			// label is hidden.
			if (direction == null)
			{
				if (!ElementExtensions.IsLabelShown(node))
				{
					SetLeaderElbow(element, placement.Normal);
				}
				return;
			}
			// The gap between the placement normal and the edge end is projected onto the
			// direction, so the leader end moves only along it.
			XYZ shift = placement.Normal - ElementConverters.ToXyz(node.Style.Edge.Second);
			shift = ElementConverters.ToXyz(GeometryExtensions2.ProjectVectorOntoVector(ElementConverters.ToVectorData(shift), direction));
			XYZ leaderEnd = ElementExtensions.GetLeaderEndPoint(element);
			if (leaderEnd != null)
			{
				XYZ movedEnd = leaderEnd + shift;
				SetLeaderEndPoint(element, movedEnd);
				if (!ElementExtensions.IsLabelShown(node))
				{
					SetLeaderElbow(element, placement.Normal);
				}
			}
		}
		public static void ClearViewSurfaceTransparency(this View view)
		{
			// Views with no transparent overrides are left as they are and no transaction is
			// opened.
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return;
			}
			Document document = view.Document;
			using (Transaction transaction = new Transaction(document, StringTable.Vo()))
			{
				transaction.Start();
				// Enables temporary view properties mode, so these zero-transparency overrides are
				// made in that mode; DisableTemporaryViewMode ends it.
				view.EnableTemporaryViewPropertiesMode(view.Id);
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					filterOverrides.SetSurfaceTransparency(0);
					view.SetFilterOverrides(filter, filterOverrides);
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.get_AllowsVisibilityControl(view))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						categoryOverrides.SetSurfaceTransparency(0);
						view.SetCategoryOverrides(category.Id, categoryOverrides);
					}
				}
				transaction.Commit();
			}
		}
		public static void DisableTemporaryViewMode(this View view)
		{
			using (Transaction transaction = new Transaction(view.Document, StringTable.VP()))
			{
				transaction.Start();
				view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryViewProperties);
				transaction.Commit();
			}
		}
		/// <summary>
		/// 透過種別を不透明に切り替え、ビューテンプレートを解除する。
		/// </summary>
		public static ViewContext SaveViewOverrides(this View view)
		{
			if (!ElementExtensions.HasTransparentOverrides(view))
			{
				return null;
			}
			Document document = view.Document;
			ElementId viewTemplateId = view.ViewTemplateId;
			Dictionary<ElementId, int> filterTransparencies = new Dictionary<ElementId, int>();
			Dictionary<ElementId, int> categoryTransparencies = new Dictionary<ElementId, int>();
			ViewContext context = new ViewContext();
			using (Transaction transaction = new Transaction(document, StringTable.Vp()))
			{
				transaction.Start();
				// The template is detached first because a template can keep the view's overrides
				// from being changed; its id is kept for RestoreViewOverrides.
				if (viewTemplateId != null && viewTemplateId != ElementId.InvalidElementId)
				{
					context.LevelId = viewTemplateId;
					view.ViewTemplateId = ElementId.InvalidElementId;
					//view template will be set to "none" from below for the primary view version of it
					ElementId primaryViewId = view.GetPrimaryViewId();
					if (RevitExtensions.ElementExtensions.GetIntegerId(primaryViewId) != -1)
					{
						View primaryView = document.GetElement(primaryViewId) as View;
						primaryView.ViewTemplateId = ElementId.InvalidElementId;
						context.ActiveView = primaryView;
					}
				}
				foreach (Category category in document.Settings.Categories)
				{
					if (category.IsVisibleInUI && category.get_AllowsVisibilityControl(view) && view.IsCategoryOverridable(category.Id))
					{
						OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(category.Id);
						// Only non-zero transparencies are recorded and cleared, so a restore
						// touches nothing that was already opaque.
						if (categoryOverrides.Transparency != 0)
						{
							categoryTransparencies[category.Id] = categoryOverrides.Transparency;
							categoryOverrides.SetSurfaceTransparency(0);
							view.SetCategoryOverrides(category.Id, categoryOverrides);
						}
					}
				}
				foreach (ElementId filter in view.GetFilters())
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(filter);
					if (filterOverrides.Transparency != 0)
					{
						filterTransparencies[filter] = filterOverrides.Transparency;
						filterOverrides.SetSurfaceTransparency(0);
						view.SetFilterOverrides(filter, filterOverrides);
					}
				}
				transaction.Commit();
			}
			// Returns null when there was nothing to save, which RestoreViewOverrides treats as a
			// no-op.
			context.CountsById = categoryTransparencies;
			context.IndexById = filterTransparencies;
			return context;
		}
		public static void RestoreViewOverrides(this View view, ViewContext context)
		{
			if (context == null)
			{
				return;
			}
			using (Transaction transaction = new Transaction(view.Document, StringTable.VQ()))
			{
				transaction.Start();
				// Categories are restored first, then filters, then the template, in the reverse
				// of the order SaveViewOverrides cleared them.
				foreach (KeyValuePair<ElementId, int> item in context.CountsById)
				{
					ElementId categoryId = item.Key;
					// Categories that are no longer overridable are skipped.
					if (!view.IsCategoryOverridable(categoryId))
					{
						continue;
					}
					OverrideGraphicSettings categoryOverrides = view.GetCategoryOverrides(categoryId);
					categoryOverrides.SetSurfaceTransparency(item.Value);
					view.SetCategoryOverrides(categoryId, categoryOverrides);
				}
				foreach (KeyValuePair<ElementId, int> item2 in context.IndexById)
				{
					OverrideGraphicSettings filterOverrides = view.GetFilterOverrides(item2.Key);
					filterOverrides.SetSurfaceTransparency(item2.Value);
					view.SetFilterOverrides(item2.Key, filterOverrides);
				}
				if (context.LevelId != null)
				{
					view.ViewTemplateId = context.LevelId;
					if (context.ActiveView != null)
					{
						context.ActiveView.ViewTemplateId = context.LevelId;
					}
				}
				transaction.Commit();
			}
		}
		#endregion

		#region フィールド

		public static void StoreDocumentCurves(this IExportSettings settings, Document document, List<MEPCurve> curves)
		{
			// Curve groups are computed once per document path; later calls for the same path keep
			// the first result even when the curves differ.
			if (!settings.ParameterPaths.ContainsKey(document.PathName))
			{
				settings.ParameterPaths[document.PathName] = ElementExtensions.GetMepSystemGroups(document, settings.Profile.ActiveView, curves);
			}
		}
		public static List<ElementId> PlaceLeaderTags(this Dictionary<double, List<Element>> tagsByAngle, Dictionary<ElementId, ElementRecord> records, IExportSettings settings, Dictionary<ElementKey2, ElementNode> nodes)
		{
			Table profile = settings.Profile;
			List<ElementId> list = new List<ElementId>();
			foreach (KeyValuePair<double, List<Element>> item in tagsByAngle)
			{
				if (!item.Value.Any())
				{
					continue;
				}
				double angle = item.Key;
				Document document = item.Value.First().Document;
				List<PlacementInfo> placements = ElementExtensions.BuildTagCopies(item.Value, profile, records);
				using (SubTransaction subTransaction = new SubTransaction(document))
				{
					subTransaction.Start();
					foreach (PlacementInfo placement in placements)
					{
						// Bounds from the record, when present, replaces the placement normal;
						// placements still lacking a normal are skipped and not returned.
						if (records.TryGetValue(placement.SourceElement.Id, out var record) && record.Bounds != null)
						{
							placement.Normal = ElementConverters.ToXyz(record.Bounds);
						}
						if (placement.Normal == null)
						{
							continue;
						}
						ElementNode node = null;
						if (nodes.TryGetValue(placement.Frame, out node))
						{
							bool matchesKind = GeometryExtensions.MatchesKindB(node, SharedKindL.Kind2);
							bool isMatchingCell = node is Cell2 cell && GeometryExtensions.IsMatchingKind(cell.Profile);
							// Angle -1.0 acts as a marker key: matching cells get the node-driven
							// rotation only in that group.
							if (matchesKind || (isMatchingCell && angle == -1.0))
							{
								Vector3 direction = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
								double leaderAngle = ComputeLeaderAngle(node, settings);
								// A leader angle under 0.001 radians counts as straight, so the
								// elbow is reset instead of rotated.
								if (Math.Abs(leaderAngle) < 0.001)
								{
									ResetLeaderElbow(placement, profile, nodes);
								}
								else
								{
									RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(direction), leaderAngle, nodes);
								}
								list.Add(placement.SourceElement.Id);
								continue;
							}
						}
						// Key 0 resets the elbow, key 90 snaps it to the nearest side, and any
						// other key rotates it by the node's angle; the last two need a node with
						// an Extent.
						if (angle == 0.0)
						{
							ResetLeaderElbow(placement, profile, nodes);
						}
						else if (node?.Style.Extent != null)
						{
							if (angle == 90.0)
							{
								PlaceElbowAtNearestSide(placement, profile);
							}
							else
							{
								Vector3 direction = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
								double leaderAngle = ComputeLeaderAngle(node, settings);
								RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(direction), leaderAngle, nodes);
							}
						}
						list.Add(placement.SourceElement.Id);
					}
					subTransaction.Commit();
				}
			}
			// Runs after every group has been processed, over all records, not only the placed
			// ones.
			settings.ApplyLeaderFlags(records);
			return list;
		}
		#endregion
		public static void ScaleGeometry(this GeometrySettings settings, double factor)
		{
			((SettingsBase)settings).ScaleGeometry(factor);
			// Tolerance and payload are scaled after the base values and without a NaN check.
			settings.Tolerance *= factor;
			settings.Payload.x963c6904238eb1be *= factor;
		}
		public static List<ElementId> MoveTagsToLeaders(this List<ElementNode> nodes, List<Element> tags, Dictionary<ElementId, ElementRecord> records, IExportSettings settings)
		{
			if (!tags.Any())
			{
				return new List<ElementId>();
			}
			List<ElementId> list = new List<ElementId>();
			Document document = tags.First().Document;
			using (Transaction transaction = new Transaction(document, StringTable.VO()))
			{
				transaction.Start();
				transaction.SuppressFailureWarnings();
				// Tags and nodes are paired by index, so tags must hold at least as many items as
				// nodes, in matching order; extra tags are ignored.
				for (int i = 0; i < nodes.Count; i++)
				{
					Element element = tags[i];
					ElementNode node = nodes[i];
					if (element is IndependentTag independentTag)
					{
						independentTag.PositionIndependentTag(node, settings, records);
					}
					else if (element is SpatialElementTag spatialElementTag)
					{
						spatialElementTag.PositionSpatialTag(node, settings, records);
					}
					// Every tag is returned, including those of other types that were not moved.
					list.Add(element.Id);
				}
				transaction.Commit();
			}
			return list;
		}
		public static void ProcessMepCurvesByDocument(this IExportSettings settings, List<Element> elements)
		{
			// Elements are grouped by document path, so host and linked elements get separate
			// entries.
			List<IGrouping<string, Element>> groups = elements.GroupBy((Element element) => element.Document.PathName).ToList();
			foreach (IGrouping<string, Element> group in groups)
			{
				List<MEPCurve> curves = group.Where((Element element) => element is MEPCurve).Cast<MEPCurve>().ToList();
				if (curves.Any())
				{
					Document document = curves.First().Document;
					settings.StoreDocumentCurves(document, curves);
				}
			}
		}
		public static void AdjustLeaderDirection(this PlacementInfo placement, XYZ direction, XYZ rotatedDirection, Dictionary<ElementKey2, ElementNode> nodes, Table profile)
		{
			// When the two directions are effectively the same, the elbow is reset instead of
			// intersecting near-parallel lines.
			if (GeometryExtensions3.AcuteVectorAngle(ElementConverters.ToVectorData(direction), ElementConverters.ToVectorData(rotatedDirection)) <= 1E-06)
			{
				ResetLeaderElbow(placement, profile, nodes);
				return;
			}
			XYZ target = null;
			if (nodes != null && nodes.TryGetValue(placement.Frame, out ElementNode node))
			{
				Vector3D nodeEnd = node.Style?.End;
				target = (nodeEnd is null) ? null : ElementConverters.ToXyz(nodeEnd);
			}
			if (target == null)
			{
				target = placement.Direction;
			}
			Vector3D start = ElementConverters.XyzToPointData(placement.Normal);
			Vector3D end = ElementConverters.XyzToPointData(target);
			Vector3 startDirection = ElementConverters.ToVectorData(direction);
			Vector3 endDirection = ElementConverters.ToVectorData(rotatedDirection);
			// The elbow is where the line from start along the original direction meets the line
			// from end along the rotated one; with no intersection nothing changes.
			Vector3D crossPoint = GeometryExtensions.FindIntersection(start, end, startDirection, endDirection);
			if (crossPoint == null)
			{
				return;
			}
			Vector3 toStart = crossPoint - start;
			Vector3 toEnd = crossPoint - end;
			double cornerAngle = Math.Round(DoubleUnitExtensions.ConvertAngle14To5(GeometryExtensions3.VectorAngle(toStart, toEnd)));
			// An acute corner is tried again with the end direction mirrored across the plane
			// through start and end. The mirrored point is kept only when end minus that point is
			// parallel to the end direction; otherwise the first crossing stays.
			if (cornerAngle < 90.0)
			{
				Vector3 normal = GeometryExtensions3.Cross(start - end, profile.Border);
				Pose mirror = new Pose
				{
					Location = start,
					Day = normal
				};
				Vector3 reflectedDirection = GeometryExtensions2.Reflect(endDirection, mirror);
				Vector3D adjustedPoint = GeometryExtensions.FindIntersection(start, end, startDirection, reflectedDirection);
				Vector3 offset = end - adjustedPoint;
				if (GeometryExtensions.IsParallel(offset, endDirection, 1E-06))
				{
					crossPoint = adjustedPoint;
				}
			}
			Element element = placement.SourceElement;
			XYZ elbow = ElementConverters.ToXyz(crossPoint);
			XYZ currentElbow = ElementExtensions.GetLeaderElbowPoint(element);
			// Skips the write when the elbow is already there within tolerance.
			if (currentElbow != null && elbow.IsAlmostEqualTo(currentElbow))
			{
				return;
			}
			SetLeaderElbow(element, elbow);
		}
		public static void RotateLeaderElbow(this PlacementInfo placement, Table profile, XYZ direction, double angle, Dictionary<ElementKey2, ElementNode> nodes = null)
		{
			if (!ElementExtensions.HasLeader(placement.SourceElement))
			{
				return;
			}
			PointPair layout = ElementExtensions.BuildTagLeaderLayout(placement);
			XYZ leader = layout.EndPoint - layout.StartPoint;
			// A leader shorter than 1E-06 has no direction to rotate, so nothing changes.
			if (leader.GetLength() < 1E-06)
			{
				return;
			}
			View view = ElementExtensions.GetOwnerView(placement.SourceElement);
			XYZ viewDirection = view.ViewDirection;
			// Rotation is about the owner view's direction; turns smaller than MinimumAngle, 0.5
			// in the unit that ConvertAngle5To14 converts from, are ignored.
			Transform rotation = Transform.CreateRotation(viewDirection, angle);
			direction = direction.Normalize();
			XYZ rotatedDirection = rotation.OfVector(direction);
			double rotatedAngle = GeometryExtensions3.AcuteVectorAngle(ElementConverters.ToVectorData(direction), ElementConverters.ToVectorData(rotatedDirection));
			if (rotatedAngle < MinimumAngle)
			{
				return;
			}
			placement.AdjustLeaderDirection(direction, rotatedDirection, nodes, profile);
		}
		public static void PlaceElbowAtNearestSide(this PlacementInfo placement, Table profile)
		{
			XYZ leaderPoint = placement.Direction;
			if (ElementExtensions.HasLeaderElbow(placement.SourceElement))
			{
				leaderPoint = ElementExtensions.GetLeaderElbowPoint(placement.SourceElement);
			}
			Vector3 leader = GeometryExtensions2.ProjectVectorOntoPlane(ElementConverters.ToVectorData(leaderPoint - placement.Origin), profile.Left);
			Vector3 horizontal = profile.Header;
			Vector3 vertical = profile.Footer;
			// NaN angles, as from a zero-length leader, count as 0, so with both NaN the leader
			// falls to the vertical branch.
			double horizontalAngle = GeometryExtensions3.AcuteVectorAngle(leader, horizontal);
			double verticalAngle = GeometryExtensions3.AcuteVectorAngle(leader, vertical);
			if (double.IsNaN(horizontalAngle))
			{
				horizontalAngle = 0.0;
			}
			if (double.IsNaN(verticalAngle))
			{
				verticalAngle = 0.0;
			}
			// The leader is rotated a quarter turn from whichever view axis it lies closer to.
			if (horizontalAngle < verticalAngle)
			{
				RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(horizontal), Math.PI / 2.0);
			}
			else
			{
				RotateLeaderElbow(placement, profile, ElementConverters.ToXyz(vertical), Math.PI / 2.0);
			}
		}
}
}
