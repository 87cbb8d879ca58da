/*
 * Helpers that read leader geometry from Revit tags and turn tags and their hosts into layout
 * data. IndependentTag leaders are read per tagged reference and SpatialElementTag leaders through
 * single properties; the callers gate each read on HasLeader or the leader end condition.
 * BuildTagLeaderLayout chains these readers with GetCornerPoints to produce a start and end point
 * for a leader. BuildTagGroups turns filtered tag groups into PathSegment lists with anchors,
 * outlines and bounds projected onto the profile plane. Type widths come from the arrowhead size
 * scaled by the view and are memoised per type id in elementValues.
 */
using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using ElementTagExport;
using Filters;
using Geometry;
using Resources;
using RevitExtensions;
using Diagram.Model;
using Routing;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitConversions;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
		/// <summary>
		/// Returns the elbow of the first tagged reference that has one; a SpatialElementTag's
		/// LeaderElbow is returned without checking HasLeader, while an IndependentTag without a
		/// leader gives null.
		/// </summary>
		public static Autodesk.Revit.DB.XYZ GetLeaderElbowPoint(this Autodesk.Revit.DB.Element e)
		{
			if (e is Autodesk.Revit.DB.SpatialElementTag)
				return (e as Autodesk.Revit.DB.SpatialElementTag).LeaderElbow;
            else if (e is Autodesk.Revit.DB.IndependentTag)
            {
                var tag = e as Autodesk.Revit.DB.IndependentTag;
                // Checking HasLeader first stops the per-reference elbow lookup from running on a
                // tag that has no leader.
                if (!tag.HasLeader)
                    return null;
                foreach(var r in tag.GetTaggedReferences())
                {
                    if (tag.HasLeaderElbow(r))
                    {
                        return tag.GetLeaderElbow(r);
                    }
                }
            }
			return null;
		}
		/// <summary>
		/// Gives a leader end only when one can be read: a SpatialElementTag needs a leader, and an
		/// IndependentTag needs a leader with a Free end condition; otherwise null.
		/// </summary>
		public static Autodesk.Revit.DB.XYZ GetLeaderEndPoint(this Autodesk.Revit.DB.Element e)
		{
			if (e is Autodesk.Revit.DB.SpatialElementTag && (e as Autodesk.Revit.DB.SpatialElementTag).HasLeader)
				return (e as Autodesk.Revit.DB.SpatialElementTag).LeaderEnd;
			else if (e is Autodesk.Revit.DB.IndependentTag)
            {
				var tag = e as Autodesk.Revit.DB.IndependentTag;
				if (tag.HasLeader && tag.LeaderEndCondition == Autodesk.Revit.DB.LeaderEndCondition.Free)
                {
                    // The loop returns on its first pass, so only the first tagged reference's end
                    // is used; with no references it falls through to null.
                    foreach (var r in tag.GetTaggedReferences())
                    {
                        return tag.GetLeaderEnd(r);
                    }
				}
            }
			return null;
        }
        /// <summary>
        /// True only when the tag has a leader and at least one elbow, on any of an
        /// IndependentTag's references or on the SpatialElementTag itself; every other element type
        /// gives false.
        /// </summary>
        public static bool HasLeaderElbow(this Autodesk.Revit.DB.Element e)
        {
            if (e is Autodesk.Revit.DB.SpatialElementTag) {
                if (!(e as Autodesk.Revit.DB.SpatialElementTag).HasLeader)
                    return false;
                else
                    return (e as Autodesk.Revit.DB.SpatialElementTag).HasElbow;
            } else if (e as Autodesk.Revit.DB.IndependentTag is var independentTag && independentTag != null) {
                if (!independentTag.HasLeader) {
                    return false;
                } else {
                    return independentTag.GetTaggedReferences().Any(r => independentTag.HasLeaderElbow(r));
                }
            } else
                return false;
        }
        /// <summary>
        /// Reports a leader only for the two tag types; any other element, including untagged
        /// annotations, gives false.
        /// </summary>
        public static bool HasLeader(this Autodesk.Revit.DB.Element e)
        {
            if (e is Autodesk.Revit.DB.SpatialElementTag)
                return (e as Autodesk.Revit.DB.SpatialElementTag).HasLeader;
            else if (e is Autodesk.Revit.DB.IndependentTag)
                return (e as Autodesk.Revit.DB.IndependentTag).HasLeader;
            else
                return false;
        }
        /// <summary>
        /// Same check as HasLeaderElbow for one reference, guarded so that a tag without a leader
        /// gives false.
        /// </summary>
        public static bool IsLeaderElbowAttached(this Autodesk.Revit.DB.IndependentTag e, Autodesk.Revit.DB.Reference r)
        {
            if (!e.HasLeader)
                return false;
            else
                return e.HasLeaderElbow(r);
        }
		/// <summary>
		/// Looks up the type by its stored id and measures it with the view; an id that does not
		/// resolve to a FamilySymbol gives 0.
		/// </summary>
		public static double GetTypeWidth(this Block2 _0, Autodesk.Revit.DB.Document _1, Autodesk.Revit.DB.View _2, long typeId)
        {
			if (_1.GetElement(ElementConverters.ToElementId(typeId)) is not
				Autodesk.Revit.DB.FamilySymbol type)
				return 0.0;
			return type.GetTypeWidth(_2);
        }
        /// <summary>
        /// Width comes from the arrowhead type named by the symbol's LEADER_ARROWHEAD parameter:
        /// its ARROW_SIZE is converted as a length and multiplied by the view scale, so a size s in
        /// a 1:100 view gives 100·s. A missing parameter or arrowhead type gives 0.
        /// </summary>
        public static double GetTypeWidth(this Autodesk.Revit.DB.FamilySymbol type, Autodesk.Revit.DB.View tag)
        {
            var sizeParam = type.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.LEADER_ARROWHEAD);
            if (sizeParam == null)
                return 0.0;
            var unitToken = sizeParam.AsElementId();
            var unitType = type.Document.GetElement(unitToken);
			if (unitType == null)
				return 0.0;
            if (unitType is not Autodesk.Revit.DB.ElementType uType)
                return 0.0;
            var tagLen = uType.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ARROW_SIZE).AsDouble().ConvertToInternal(Autodesk.Revit.DB.SpecTypeId.Length) * tag.Scale;
			return tagLen;
        }
        /// <summary>
        /// Returns the head position for the two tag types and null for anything else.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetTagHeadPosition(this Autodesk.Revit.DB.Element e)
        {
            if (e is Autodesk.Revit.DB.IndependentTag independet)
            {
                return independet.TagHeadPosition;
            }
            else if (e is Autodesk.Revit.DB.SpatialElementTag spat)
            {
                return spat.TagHeadPosition;
            }
            return null;
        }
        /// <summary>
        /// Produces null for elements without a leader. The end point always comes from
        /// GetLeaderEndIgnoringCondition. The start is _0.Normal when set, or else the corner point
        /// closest to the elbow, with the leader end standing in when there is no elbow.
        /// </summary>
        public static PointPair BuildTagLeaderLayout(this PlacementInfo _0)
        {
			if (!_0.SourceElement.HasLeader())
				return null;
			// Read even when the end condition is None, because the layout always needs an end
			// point.
			var leaderEnd = _0.SourceElement.GetLeaderEndIgnoringCondition();

            Autodesk.Revit.DB.XYZ A;
			if (_0.SourceElement.HasLeaderElbow())
				A = _0.SourceElement.GetLeaderElbowPoint();
			else
				A = leaderEnd;

			Autodesk.Revit.DB.XYZ B;
			if (_0.Normal != null)
				B = _0.Normal;
			else
				B = ClosestPoint(A, _0.GetCornerPoints());

            var box = new PointPair
            {
                StartPoint = B,
                EndPoint = leaderEnd
            };
			return box;
        }
        /// <summary>
        /// Collects every elbow: one per tagged reference of an IndependentTag that has both a
        /// leader and an elbow there, or at most one for a SpatialElementTag. Other elements give
        /// an empty list.
        /// </summary>
        public static List<Autodesk.Revit.DB.XYZ> GetLeaderElbows(this Autodesk.Revit.DB.Element tag)
        {
			var elbows = new List<Autodesk.Revit.DB.XYZ>();
            if (tag is Autodesk.Revit.DB.IndependentTag independent)
            {
                foreach (var r in GetTaggedReferenceList(independent))
                {
                    if (independent.HasLeader && independent.HasLeaderElbow(r))
                        elbows.Add(independent.GetLeaderElbowAt(r));
                }
            }
			else if (tag is Autodesk.Revit.DB.SpatialElementTag spatial)
			{
				if (spatial.HasLeader && spatial.HasElbow)
				{
					elbows.Add(spatial.LeaderElbow);
				}
			}
            return elbows;
        }
        public static Autodesk.Revit.DB.XYZ GetLeaderElbowAt(this Autodesk.Revit.DB.IndependentTag indp, Autodesk.Revit.DB.Reference r)
        {
            return indp.GetLeaderElbow(r);
        }
        /// <summary>
        /// Collects one end per tagged reference, but only for an IndependentTag with a leader and
        /// a Free end condition. A SpatialElementTag adds its end when it has a leader, and
        /// anything else gives an empty list.
        /// </summary>
        public static List<Autodesk.Revit.DB.XYZ> GetLeaderEnds(this Autodesk.Revit.DB.Element tag)
        {
            var elbows = new List<Autodesk.Revit.DB.XYZ>();
            if (tag is Autodesk.Revit.DB.IndependentTag independent && independent.HasLeader && independent.LeaderEndCondition == Autodesk.Revit.DB.LeaderEndCondition.Free)
            {
                foreach (var r in GetTaggedReferenceList(independent))
                {
                    elbows.Add(independent.GetLeaderEndAt(r));
                }
            }
            else if (tag is Autodesk.Revit.DB.SpatialElementTag spatial)
            {
                if (spatial.HasLeader)
                {
                    elbows.Add(spatial.LeaderEnd);
                }
            }
            return elbows;
        }
        /// <summary>
        /// A None end condition gives null before any end point is read.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetLeaderEndAt(this Autodesk.Revit.DB.IndependentTag indp, Autodesk.Revit.DB.Reference r)
        {
            if (indp.LeaderEndCondition == Autodesk.Revit.DB.LeaderEndCondition.None)
                return null;
            return indp.GetLeaderEnd(r);
        }
        /// <summary>
        /// Reads a leader end even when an IndependentTag's end condition is None. It switches the
        /// condition to Free, reads through GetLeaderEndPoint and then switches it back. A
        /// SpatialElementTag's LeaderEnd is returned directly, without checking for a leader.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetLeaderEndIgnoringCondition(this Autodesk.Revit.DB.Element e)
        {
            if (e is Autodesk.Revit.DB.SpatialElementTag spat)
                return spat.LeaderEnd;

            else if (e is Autodesk.Revit.DB.IndependentTag ind)
            {
                bool fix = false;
                if (ind.LeaderEndCondition == Autodesk.Revit.DB.LeaderEndCondition.None)
                {
                    fix = true;
                    // Setting this property changes the element, so in Revit the call has to run
                    // inside an open transaction.
                    ind.LeaderEndCondition = Autodesk.Revit.DB.LeaderEndCondition.Free;
                }
                var le = e.GetLeaderEndPoint();
                // Restoring the condition right after the read leaves the tag as it was found.
                if (fix)
                    ind.LeaderEndCondition = Autodesk.Revit.DB.LeaderEndCondition.None;
                return le;
            }
            return null;
        }
        /// <summary>
        /// Returns four points, origin ± half of Scale along the placement's x axis and origin ±
        /// half of Rotation along its y axis. They lie at the middle of each side of that
        /// rectangle, in the order +x, −x, +y, −y.
        /// </summary>
        public static List<Autodesk.Revit.DB.XYZ> GetCornerPoints(this PlacementInfo equipBoundingBox)
        {
            var corners = new List<Autodesk.Revit.DB.XYZ>();
            var xDelta = new Autodesk.Revit.DB.XYZ(equipBoundingBox.Scale / 2, 0, 0);
            var yDelta = new Autodesk.Revit.DB.XYZ(0, equipBoundingBox.Rotation / 2, 0);
            xDelta = equipBoundingBox.Placement.OfVector(xDelta);
            yDelta = equipBoundingBox.Placement.OfVector(yDelta);

            corners.Add(equipBoundingBox.Origin + xDelta);
            corners.Add(equipBoundingBox.Origin - xDelta);
            corners.Add(equipBoundingBox.Origin + yDelta);
            corners.Add(equipBoundingBox.Origin - yDelta);
            return corners;
        }
        /// <summary>
        /// Builds the same four side midpoints as the PlacementInfo overload. StartOffset and
        /// EndOffset are converted from internal length units, halved, and rotated by the transform
        /// built from eq.Summary. The centre falls back to Parent2 when overrideCenter is null.
        /// </summary>
        public static List<Autodesk.Revit.DB.XYZ> GetCornerPoints(this ElementRecord equip, ViewExportContext eq, Autodesk.Revit.DB.XYZ overrideCenter)
        {
            var corners = new List<Autodesk.Revit.DB.XYZ>();
            var xDelta = new Autodesk.Revit.DB.XYZ(equip.StartOffset.ConvertFromInternal(Autodesk.Revit.DB.SpecTypeId.Length) / 2, 0, 0);
            var yDelta = new Autodesk.Revit.DB.XYZ(0, equip.EndOffset.ConvertFromInternal(Autodesk.Revit.DB.SpecTypeId.Length) / 2, 0);
            var transformation = eq.Summary.ToTransform();
            xDelta = transformation.OfVector(xDelta);
            yDelta = transformation.OfVector(yDelta);
            if (overrideCenter == null)
                overrideCenter = equip.Parent2.ToXyz();

            corners.Add(overrideCenter + xDelta);
            corners.Add(overrideCenter - xDelta);
            corners.Add(overrideCenter + yDelta);
            corners.Add(overrideCenter - yDelta);
            return corners;
        }
        /// <summary>
        /// Normalises the plane angle between _0 and _1, measured with Pose.Forward. A null _1
        /// gives 0, and an angle within 1e-6 of 2π is treated as 0. Any angle above π/2 is reduced
        /// by π until it no longer exceeds π/2, so 3π/4 becomes −π/4 and 3π/2 becomes π/2, which
        /// keeps text from reading upside down. Negative angles are left unchanged.
        /// </summary>
        public static double GetRotationAngle(this Autodesk.Revit.DB.Element e, IExportSettings settings, Vector3 _0, Vector3 _1)
        {
			if (_1 == null)
				return 0.0;

			var angle = _0.PlaneRelativeAngle(_1, Pose.Forward);
			const double FULL_CIRCLE = 360 * Math.PI / 180.0;
			if (Math.Abs(angle - FULL_CIRCLE) < 0.000001) {
				return 0.0;
			}

			while (angle > Math.PI / 2.0)
			{
				angle -= Math.PI;
			}

			return angle;
        }
        /// <summary>
        /// Returns the four corners of a text box of width _2 along _0 and height _3 along _1, for
        /// anchor point _4. The order is min corner, min corner plus height, max corner, max corner
        /// minus height. Left alignment moves the box so that _4 sits on its left edge and Right
        /// alignment so that it sits on the right; Top puts _4 on the top edge and Bottom on the
        /// bottom edge; centred alignment leaves _4 in the middle. For example, with unit _0 along
        /// x, _2 = 4 and Left, the box runs from x = 0 to x = 4.
        /// </summary>
        public static List<Vector3D> GetTextBoundsPoints(this Vector3 _0, Vector3 _1, double _2, double _3, Vector3D _4, Autodesk.Revit.DB.HorizontalTextAlignment _5, Autodesk.Revit.DB.VerticalTextAlignment _6)
        {
            // Turns the axes into half-extent vectors so that the box can be built by adding and
            // subtracting them.
            _0 *= _2 / 2;
            _1 *= _3 / 2;
            var center = _4 - _0 - _1;
            var centerMax = center + 2 * _0 + 2 * _1;

            if (_5 == Autodesk.Revit.DB.HorizontalTextAlignment.Left)
            {
                center += _0;
                centerMax += _0;
            }
            else if (_5 == Autodesk.Revit.DB.HorizontalTextAlignment.Right)
            {
                center -= _0;
                centerMax -= _0;
            }
            if (_6 == Autodesk.Revit.DB.VerticalTextAlignment.Top)
            {
                center -= _1;
                centerMax -= _1;
			}
            else if (_6 == Autodesk.Revit.DB.VerticalTextAlignment.Bottom)
            {
                center += _1;
                centerMax += _1;
			}
            var tl = center + 2 * _1;
            var br = centerMax - 2 * _1;

            return new() { center, tl, centerMax, br };
        }

        /// <summary>
        /// Builds one Segment2 per filtered tag group whose category wraps to DefaultOptions, even
        /// if none of its hosts survive the checks. Each host becomes a PathSegment paired by index
        /// with tag.Blocks, so Blocks needs at least as many entries as Elements. Hosts that are
        /// null, walls nearly parallel to the profile border, or hosts without usable geometry are
        /// skipped.
        /// </summary>
        public static List<Segment2> BuildTagGroups(this ChangeSets coll, IExportSettings settings, double elevation, List<ElementKey2> types, ModelGroups family, ExportOptions _13)
        {
            var plane = settings.Profile.Left;
            var movers = new List<Segment2>();
            var tagDirections = FilterTagGroups(coll.Tags, settings, types, family.Frames.Cast<Network2>().ToList());

            foreach (var tag in tagDirections)
            {
				// The category of the whole group is taken from its first element, so Elements
				// must not be empty.
				var cat = (Autodesk.Revit.DB.BuiltInCategory)tag.Elements.First().Category.Id.GetIntegerId();
                if (!(WrapElementForCategory(tag.Settings, cat, settings) is DefaultOptions info))
                    continue;

                var checkHeight = DoubleUnitExtensions.ConvertAngle5To14(1.0);

                var hostCalcs = new List<PathSegment>();
                for (var j=0; j<tag.Elements.Count; j += 1)
                {
                    var host = tag.Elements[j];
                    var calc = tag.Blocks[j];
                    if (host == null)
                        continue;

                    // When the profile is visible, a wall whose boundary direction makes an acute
                    // angle with the profile border below checkHeight is left out of the group.
                    if (host is Autodesk.Revit.DB.Wall && settings.Profile.IsVisible)
                    {
                        var wallNormal = GetBoundaryPoint(host, settings);
                        if (wallNormal != null)
                        {
                            var polarAngle = wallNormal.UnitEdgeVector(1e-6).AcuteVectorAngle(settings.Profile.Border);
                            if (polarAngle < checkHeight)
                                continue;
						}
                    }

                    var hostCalc = new PathSegment { Kind = GetSpatialKind(host), Block = calc, };
                    ViewTagExtensions.AssignSource(hostCalc, host, GetLinkInstanceId(host, settings));
                    var faces = GetBottomFaces(host, settings);

                    // Hosts without bottom faces fall back to a square around their location
                    // point; hosts without a LocationPoint are skipped.
                    if (!faces.Any())
                    {
                        hostCalc.Anchor =
                            (host.Location as Autodesk.Revit.DB.LocationPoint)?.Point.XyzToPointData()
                            .ProjectPointOntoPlane(plane);
                        if (hostCalc.Anchor == null)
                            continue;

						hostCalc.IsClosed = false;
                        // The square's side is three times the largest item dimension in the
                        // block, and Max throws if calc.Items is empty.
                        var distanceFromLeaderForSafetyMin = 3.0 * calc.Items.Select(x => x.MaxDimension).Max();
                        var rect = hostCalc.Anchor.GetOutlinePoints(distanceFromLeaderForSafetyMin,
                            distanceFromLeaderForSafetyMin, settings.Profile);
                        var boundary = new Polyline { Corners = rect }.CloseLoop(1e-6);
                        hostCalc.Handles.Add(new(boundary, new()));
                        // In this branch the handles and the markers are the same list, the single
                        // closed outline.
                        hostCalc.Markers = hostCalc.Handles;
                        var alignedBB = hostCalc.Markers.Select(x => x.BoundsOfMesh()).ToList().BoundsOfBoxes();
                        hostCalc.Brush = new ExtendedNetwork
                        {
                            Source = alignedBB
                        };
                    }
                    else
                    {
                        var boundaries = BuildFaceLoops(faces, settings, elevation, _13);
                        if (!boundaries.Any())
                            continue;

                        var potentialPath = new List<Autodesk.Revit.DB.XYZ>();
                        var tempPaths = new List<Vector3D>();
                        // Each face adds its parameter-space midpoint evaluated on the surface,
                        // plus all corners of the host's view bounding box. The corners are mapped
                        // through the transform stored for the host document's path when one
                        // exists, so hosts from other documents land in the same coordinates.
                        foreach (var face in faces)
                        {
                            var box = face.GetBoundingBox();
                            var midPoint = (box.Min + box.Max) / 2.0;
                            tempPaths.Add(face.Evaluate(midPoint).XyzToPointData());
                            var bbox = host.get_BoundingBox(settings.Profile.ActiveView);
                            var allPoints = bbox.GetBoxCornerPoints();

                            if (settings.TransformsByName.TryGetValue(host.Document.PathName, out var matrix))
                            {
                                allPoints = allPoints.Select(a => matrix.OfPoint(a)).ToList();
                            }

                            potentialPath.AddRange(allPoints);
                        }

                        hostCalc.Brush = new ExtendedNetwork
                        {
                            Source = potentialPath.Select(p => p.XyzToPointData().ProjectPointOntoPlane(plane)).ToList().BoundsOfBoxes()
                        };
                        // The anchor is the centroid of the face midpoints. Handles are rebased
                        // onto a joint at that centroid with a +Z normal, while markers are
                        // rebased onto the profile plane.
                        var renderPath = tempPaths.PointCentroid();

                        hostCalc.Anchor = renderPath.ProjectPointOntoPlane(plane);
                        hostCalc.Joint = new() { Location = renderPath, Normal = Vector3.UnitZ };
                        hostCalc.Handles = boundaries.Select(x => x.RebaseSolid(hostCalc.Joint)).ToList();
                        hostCalc.Markers = boundaries.Select(x => x.RebaseSolid(plane)).ToList();
                    }

                    hostCalcs.Add(hostCalc);
                }

                var heightMover = new Segment2 { Items2 = hostCalcs, Source = info };
				movers.Add(heightMover);
            }
            return movers;
        }
		/// <summary>
		/// A layer's label shows if it matches SharedKindL.Kind1 while SharedKindP.Kind1 is
		/// enabled, or Kind4 while SharedKindP.Kind2 is enabled, or Kind3 while SharedKindP.Kind0
		/// or Kind3 is enabled. A missing entry counts as disabled.
		/// </summary>
		public static bool IsLabelShown(this Layer tag)
		{
			var ceiling = GeometryExtensions.FindByKind(tag.Owner.Secondary, SharedKindP.Kind1)?.Context?.IsEnabled ?? false;
			var elem = GeometryExtensions.MatchesKindB(tag, SharedKindL.Kind1) & ceiling;
			if (elem)
				return true;

			if (GeometryExtensions.MatchesKindB(tag, SharedKindL.Kind4))
			{
				if (GeometryExtensions.FindByKind(tag.Owner.Secondary, SharedKindP.Kind2)?.Context.IsEnabled ?? false)
				{
					return true;
				}
			}

			if (GeometryExtensions.MatchesKindB(tag, SharedKindL.Kind3))
			{
				if (GeometryExtensions.FindByKind(tag.Owner.Secondary, SharedKindP.Kind0)?.Context.IsEnabled ?? false)
				{
					return true;
				}
				if (GeometryExtensions.FindByKind(tag.Owner.Secondary, SharedKindP.Kind3)?.Context.IsEnabled ?? false)
                {
					return true;
                }
            }
			return false;
		}
		/// <summary>
		/// A cell's label shows only when it matches SharedKindO.Kind1 and SharedKindP.Kind1 is
		/// enabled on its owner.
		/// </summary>
		public static bool IsLabelShown(this Cell2 tag)
		{
			var ceiling = GeometryExtensions.FindByKind(tag.Owner.Secondary, SharedKindP.Kind1)?.Context?.IsEnabled ?? false;
			return GeometryExtensions.MatchesKindA(tag, SharedKindO.Kind1) & ceiling;
		}
        /// <summary>
        /// Returns a horizontal direction across the instance, or null for rebar categories and for
        /// families whose hosting behaviour is not None. Facing (0,1,0) crossed with +Z gives
        /// (1,0,0). When the facing points straight up, HandOrientation is used instead so the
        /// cross product is not zero.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetSideDirection(this Autodesk.Revit.DB.FamilyInstance elem)
        {
            var bac = (Autodesk.Revit.DB.BuiltInCategory)elem.Category.Id.GetIntegerId();
            if (CategoryPresets.RebarCategories.Contains(bac))
                return null;

			var famtype = elem.Document.GetElement(elem.GetTypeId()) as Autodesk.Revit.DB.FamilySymbol;
			if (famtype != null)
			{
				var hostpar = famtype.Family?.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.FAMILY_HOSTING_BEHAVIOR);
				if (hostpar != null)
				{
					var hostie = (Autodesk.Revit.DB.FamilyHostingBehavior)hostpar.AsInteger();
					if (hostie != Autodesk.Revit.DB.FamilyHostingBehavior.None)
						return null;
				}
			}

			var normal = elem.FacingOrientation;
			if (normal.IsAlmostEqualTo(Autodesk.Revit.DB.XYZ.BasisZ))
				normal = elem.HandOrientation;
			
			return normal.CrossProduct(Autodesk.Revit.DB.XYZ.BasisZ);
       }
		/// <summary>
		/// Dispatches to the Cell2 or Layer rule; other node types never show a label.
		/// </summary>
		public static bool IsLabelShown(this ElementNode tag)
		{
			if (tag is Cell2 tags && tags.IsLabelShown())
				return true;

			if (tag is Layer tagx && tagx.IsLabelShown())
				return true;
			
			return false;
		}
        /// <summary>
        /// Memoises widths in elementValues by type id, including zero results for types that are
        /// not FamilySymbols. The cache key holds no view, so later calls get the width computed
        /// with the first call's view scale. An invalid type id gives 0 and is not cached.
        /// </summary>
        public static double GetTypeWidth(this Autodesk.Revit.DB.Element elem, Autodesk.Revit.DB.View tag)
        {
			var TypeId = elem.GetTypeId();
			if (TypeId == null || TypeId == Autodesk.Revit.DB.ElementId.InvalidElementId)
				return 0.0;
			else if (elementValues.TryGetValue(TypeId, out var v))
				return v;

            var type = elem.Document.GetElement(TypeId);
			double tagLen;
			if (type == null || type is not Autodesk.Revit.DB.FamilySymbol elementType)
				tagLen = 0.0;
			else
				tagLen = elementType.GetTypeWidth(tag);
			elementValues[TypeId] = tagLen;
			
			return tagLen;
        }
        /// <summary>
        /// Groups elements by a distance taken from each node's settings entry, read from Floor for
        /// Cell2 nodes whose profile matches the kind and from Width otherwise. Nodes with no
        /// settings entry are logged and skipped, as are nodes whose Style.Start is null and NaN
        /// distances. Keys are exact double values, so distances that differ only slightly land in
        /// separate lists.
        /// </summary>
        public static Dictionary<double, List<Autodesk.Revit.DB.Element>> GroupElementsByValue(this Dictionary<Autodesk.Revit.DB.ElementId, ElementNode> _0, Autodesk.Revit.DB.Document _1, Dictionary<ElementNode, SettingsBase> _2)
        {
            var distances = new Dictionary<double, List<Autodesk.Revit.DB.Element>>();
            foreach (var kvp in _0)
            {
                var tag = kvp.Value;
                if (!_2.TryGetValue(tag, out var calc))
                {
                    Logger.Warn(string.Format(StringTable.MissingTagDataFormat(), ToIdPair(tag).ElementIdValue, ToIdPair(tag).LinkId));
                    
                    continue;
                }
                if (tag.Style.Start == null)
                    continue;
                // The element is looked up by the dictionary key and added as returned, even when
                // GetElement finds nothing.
                var p = _1.GetElement(kvp.Key);

                var distTuples = GetSourceKey(calc).Render;
                
                double distance;
				if (tag is Cell2 spatial && GeometryExtensions.IsMatchingKind(spatial.Profile))
				{
					distance = distTuples.Floor;
                }
				else
                    distance = distTuples.Width;

                if (!double.IsNaN(distance))
                    PathExtensions.AddToListDictionary(distances, distance, p);
            }
            return distances;
        }
    }
}
