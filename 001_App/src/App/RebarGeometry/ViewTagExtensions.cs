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

		public static void FlattenGroups(this Group2 group)
		{
			List<ElementNode> nodes = new List<ElementNode>();
			foreach (ElementNode node in group.Nodes)
			{
				// Nodes with no owner are replaced by their children, one level deep; a child that
				// itself has no owner is kept as is.
				if (node.Owner == null)
				{
					nodes.AddRange(node.Children);
				}
				else
				{
					nodes.Add(node);
				}
			}
			group.Nodes = nodes;
		}

		public static double ComputeLeaderAngle(this ElementNode node, IExportSettings settings)
		{
			// The edge is negated before measuring, so the signed angle is taken from the
			// connector to the reversed edge about the view's Border axis.
			Vector3 edge = GeometryExtensions2.NegateVector(GeometryExtensions3.UnitEdgeVector(node.Style.Edge, 1E-06));
			Vector3 connector = GeometryExtensions3.UnitEdgeVector(node.Style.Connector, 1E-06);
			return GeometryExtensions3.SignedVectorAngle(connector, edge, settings.Profile.Border);
		}

		public static void ApplyLeaderFlags(this IExportSettings settings, Dictionary<ElementId, ElementRecord> records)
		{
			Document document = settings.Document;
			foreach (KeyValuePair<ElementId, ElementRecord> item in records)
			{
				Element element = document.GetElement(item.Key);
				if (element is SpatialElementTag spatialElementTag && item.Value.Name6 == StringTable.Text247())
				{
					spatialElementTag.HasLeader = true;
				}
			}
		}

		public static XYZ ComputeLeaderOffset(this ElementNode node, ElementRecord record, Pose plane)
		{
			XYZ start = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(node.Style.Start, plane));
			XYZ parent = ElementConverters.ToXyz(GeometryExtensions2.ProjectPointOntoPlane(record.Parent2, plane));
			// Returns null rather than a zero vector when the two points coincide within
			// tolerance, so callers can skip the move.
			if (start.IsAlmostEqualTo(parent))
			{
				return null;
			}
			return start - parent;
		}

		public static void SetLeaderElbow(this Element element, XYZ point)
		{
			if (element is SpatialElementTag spatialElementTag)
			{
				// Only tags that already have a leader get an elbow; other tags are left
				// unchanged.
				if (spatialElementTag.HasLeader)
				{
					spatialElementTag.LeaderElbow = point;
				}
			}
			else if (element is IndependentTag independentTag && independentTag.HasLeader)
			{
				foreach (Reference reference in independentTag.GetTaggedReferences())
				{
					independentTag.SetLeaderElbow(reference, point);
				}
			}
		}

		public static void SetLeaderEndPointAt(this Element element, Reference reference, XYZ point)
		{
			if (element is SpatialElementTag spatialElementTag)
			{
				XYZ leaderEnd = new XYZ(point.X, point.Y, spatialElementTag.LeaderEnd.Z);
				if (element is RoomTag roomTag)
				{
					ElementId linkInstanceId = roomTag.TaggedRoomId.LinkInstanceId;
					// An id of null or -1 means the room is in the host document; otherwise the
					// point is mapped into the linked document before the room test.
					if (linkInstanceId == null || RevitExtensions.ElementExtensions.GetIntegerId(linkInstanceId) == -1)
					{
						if (!roomTag.Room.IsPointInRoom(leaderEnd))
						{
							return;
						}
					}
					else
					{
						RevitLinkInstance linkInstance = element.Document.GetElement(roomTag.TaggedRoomId.LinkInstanceId) as RevitLinkInstance;
						Room room = linkInstance.GetLinkDocument().GetElement(roomTag.TaggedRoomId.LinkedElementId) as Room;
						XYZ localPoint = linkInstance.GetTotalTransform().Inverse.OfPoint(leaderEnd);
						if (!room.IsPointInRoom(localPoint))
						{
							return;
						}
					}
				}
				else if (element is SpaceTag spaceTag && !spaceTag.Space.IsPointInSpace(leaderEnd))
				{
					return;
				}
				spatialElementTag.LeaderEnd = leaderEnd;
			}
			else if (element is IndependentTag independentTag)
			{
				independentTag.SetLeaderEnd(reference, point);
			}
		}

		public static void SetTagLeaderElbow(this IndependentTag tag, Reference reference, XYZ point)
		{
			tag.SetLeaderElbow(reference, point);
		}

		public static void UpdateSegmentPath(this ViewExportContext context)
		{
			// When the crop is active nothing is changed; otherwise the rules become one closed
			// outline around all the boundaries.
			if (ElementExtensions.IsCropActive(context.ActiveView))
			{
				return;
			}
			BoundingBox bounds = GeometryExtensions3.BoundsOfBoxes(context.Boundaries);
			List<Vector3D> corners = GeometryExtensions.GetCornerPoints(bounds.Min, bounds.Max, context);
			Polyline outline = GeometryExtensions2.CloseLoop(new Polyline
			{
				Corners = corners
			}, 1E-06);
			context.Rules = new List<Polyline> { outline };
		}

		private static double MinimumAngle = DoubleUnitExtensions.ConvertAngle5To14(0.5);


		public static void AddHandle(this Network2 target, Element element, long documentId)
		{
			target.Collection.x451c1b64ecd96eff(new ElementHandle
			{
				Dby = RevitExtensions.ElementExtensions.GetIntegerId(element.Id),
				DbZ = documentId
			});
		}

		/// <summary>AddHandle under the name the 2-D export calls it by: the record keeps its element's id and link id.</summary>
		public static void InitializeRecord(this Network2 target, Element element, long documentId) => AddHandle(target, element, documentId);
	}
}
