/*
 * Builds track geometry on the XY plane from settings objects. It produces closed loops of
 * stations (an origin plus a facing) for circular, rectangular, chamfered and rounded layouts, and
 * cross-section records traced from a Profile. A path Section holds those cross-sections, each
 * also rotated and moved onto a loop station. BuildGroup spans bays between consecutive loop
 * stations, sweeps a path section along each bay, meshes the bays and lays wires on them;
 * PlaceBays then copies the bay templates around the loop. BuildPathOnLoop needs a loop whose Root
 * and Scale were set by FindRoot, which runs only when the loop's Position is non-null. Null
 * inputs are logged through Logger.Log and answered with null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resources;
using Geometry;
using Geometry2;
using Diagnostics;
using App.Geometry;
using App.Routing.Sections;
using Model.Tags;
using Frame2 = Model.Tags.Frame2;
using Stage = Model.Tags.Stage;

namespace TrackGeometry
{
	#region Main Class
	public static partial class TrackBuilder
	{
		/// <summary>
		/// Returns a closed 60 by 90 rectangle centred on the origin, scaled by borden; with borden
		/// = 2 the corners sit at (±60, ±90, 0). Only Start is set on the pair.
		/// </summary>
		public static EndpointPair CreateDefaultOutline(double borden = 1)
		{
			Vector3D corner1 = GeometryFactory.CreatePoint(30 * borden, 45 * borden, 0);
			Vector3D corner2 = GeometryFactory.CreatePoint(30 * borden, -45 * borden, 0);
			Vector3D corner3 = GeometryFactory.CreatePoint(-30 * borden, -45 * borden, 0);
			Vector3D corner4 = GeometryFactory.CreatePoint(-30 * borden, 45 * borden, 0);

			// The first corner is listed again as the fifth point, so the chain ends where it
			// began and forms a closed outline.
			return new EndpointPair()
			{
				Start = GeometryFactory.CreatePointChain(new List<Vector3D>()
				{
					corner1,
					corner2,
					corner3,
					corner4,
					corner1,
				})
			};
		}

		/// <summary>
		/// Half of breedte goes on each side of the origin along X and half of lengte along Y, so
		/// the defaults give the same corners (±30, ±45) as CreateDefaultOutline(1).
		/// </summary>
		public static EndpointPair CreateRectangleOutline(double breedte = 60, double lengte = 90)
		{
			Vector3D corner1 = GeometryFactory.CreatePoint(breedte / 2, lengte / 2, 0);
			Vector3D corner2 = GeometryFactory.CreatePoint(breedte / 2, -lengte / 2, 0);
			Vector3D corner3 = GeometryFactory.CreatePoint(-breedte / 2, -lengte / 2, 0);
			Vector3D corner4 = GeometryFactory.CreatePoint(-breedte / 2, lengte / 2, 0);

			return new EndpointPair()
			{
				Start = GeometryFactory.CreatePointChain(new List<Vector3D>()
				{
					corner1,
					corner2,
					corner3,
					corner4,
					corner1,
				})
			};
		}

		/// <summary>
		/// Accepts a contour only if IsClosed2 finds it closed within 1e-06; the contour becomes
		/// Start and endPoint becomes End. endPoint itself is not checked for null.
		/// </summary>
		public static EndpointPair CreateOutlineFromContour(Polyline contour, Vector3D endPoint)
		{
			if (contour == null)//itsnull
			{
				Logger.Log(StringTable.OutlineContourNull());
				return null;
			}

			if (GeometryExtensions3.IsClosed2(contour, 1e-06) == false)
			{
				Logger.Log(StringTable.OutlineNotClosed());
				return null;
			}

			return new EndpointPair()
			{
				Start = contour,
				End = endPoint
			};
		}

		/// <summary>
		/// Every station in this builder is made here, so every Facing that is stored is
		/// horizontal. The origin is not null-checked.
		/// </summary>
		public static Link CreateStation(Vector3D origin, Vector3 direction)
		{
			if (direction == null)//itsnull
			{
				Logger.Log(StringTable.StationDirectionNull());
				return null;
			}

			// Any vertical part of the facing is dropped, so later Atan2 headings and plane angles
			// use only X and Y.
			if (direction.Z != 0) direction.Z = 0;

			return new Link()
			{
				Origin22 = Cloner.DeepClone(origin),
				Facing = Cloner.DeepClone(direction),
			};
		}

		/// <summary>
		/// Every length is multiplied by x, while Precision (the number of control points made by
		/// AddControlPoints) stays 25 and Depth stays 0, which turns off Z snapping. The nested
		/// clearance, shape and gap settings are scaled by the same x.
		/// </summary>
		public static Profile CreateDefaultModuleSpec(double x = 1)
		{
			return new Profile()
			{
				Latitude = 5 * x,
				Longitude = 1 * x,
				Altitude = 0.8 * x,
				Heading = 0.09 * x,
				Tolerance = 0.4 * x,
				Precision = 25,
				Radius = 1.1 * x,
				Depth = 0,

				Dimensions = CreateDefaultClearanceSettings(x),
				Illumination = ShapeFactory.CreateShapeOptions(x),
				Finish = CreateDefaultGapSettings(x),
			};
		}

		/// <summary>
		/// The parameters fill the Profile in order: breedte is Latitude (start X of the first
		/// control), hoogte is Longitude (start Z), x1 is Altitude (X step between controls), x2 is
		/// Heading (extra Z per step), x3 is Tolerance (later the wire spacing of each bay), x4 is
		/// Precision (control count), x5 is Radius and x6 is Depth (the Z rounding grid).
		/// </summary>
		public static Profile CreateModuleSpec
			(
				double breedte = 5,
				double hoogte = 1,
				double x1 = 0.8,
				double x2 = 0.09,
				double x3 = 0.4,
				int x4 = 20,
				double x5 = 1.1,
				double x6 = 0,

				Statistics shapeOptions = null,
				DisplayOptions clearance = null,
				RunOptions gap = null
			)
		{

			// Nested options that are not supplied fall back to their scale-1 defaults. They do
			// not follow breedte or the other lengths.
			if (shapeOptions == null) shapeOptions = ShapeFactory.CreateShapeOptions(1);
			if (clearance == null) clearance = CreateDefaultClearanceSettings(1);
			if (gap == null) gap = CreateDefaultGapSettings(1);

			return new Profile()
			{
				Latitude = breedte,
				Longitude = hoogte,
				Altitude = x1,
				Heading = x2,
				Tolerance = x3,
				Precision = x4,
				Radius = x5,
				Depth = x6,

				Illumination = shapeOptions,
				Dimensions = clearance,
				Finish = gap,
			};
		}

		/// <summary>
		/// A bay runs from start (Head) through middle (Tail) to end (Pivot). Only start and end
		/// are checked, because only their origins are read here. Width takes preferredDesignHeight
		/// and Height takes preferredMergeWidth; CreateStages passes the spec's Tolerance and the
		/// clearance Opacity. Width later sets wire spacing in BuildSkin.
		/// </summary>
		public static Layout2 CreateBay(Link start, Link middle, Link end, TagStyle style, double preferredDesignHeight, double preferredMergeWidth)
		{
			if (start == null)
			{
				Logger.Log(StringTable.BayStartNull());
				return null;
			}

			if (end == null)
			{
				Logger.Log(StringTable.BayEndNull());
				return null;
			}

			// Decoration is a straight segment from the head origin to the end origin, and the
			// middle link does not bend it.
			return new Layout2()
			{
				Head = start,
				Tail = middle,
				Pivot = end,

				Width = preferredDesignHeight,
				Alignment = style,
				Height = preferredMergeWidth,

				Decoration = GeometryFactory.CreateSegment(start.Origin22, end.Origin22),
			};
		}

		/// <summary>
		/// Places three copies of the path section at the bay's Head, Tail and Pivot, in that
		/// order. The first and last copies define the ends that BuildSkin and the meshes read.
		/// Each copy turns about the connector origin by the plane angle between the connector
		/// facing and that link's facing, then moves onto the link's origin.
		/// </summary>
		static void AddBaySections(ref Layout2 bay, Record section, Link connector)
		{
			Vector3D origin = connector.Origin22;
			// Stretch for the head copy is 1/cos of the angle between Head and Tail facings,
			// applied along the section's own facing.
			Vector3 scale = GetScaleVector(section.Link.Facing, bay.Head, bay.Tail);
			double angle = GeometryExtensions3.PlaneRelativeAngle(connector.Facing, bay.Head.Facing, Pose.Forward);

			Record headSection = CreateSectionAt(section, scale, origin, bay.Head.Origin22, angle);
			bay.Segments.Add(headSection);

			// Comparing Tail with itself gives angle 0 and factor 1, so the middle copy keeps its
			// true width.
			scale = GetScaleVector(section.Link.Facing, bay.Tail, bay.Tail);
			angle = GeometryExtensions3.PlaneRelativeAngle(connector.Facing, bay.Tail.Facing, Pose.Forward);

			Record tailSection = CreateSectionAt(section, scale, origin, bay.Tail.Origin22, angle);
			bay.Segments.Add(tailSection);

			scale = GetScaleVector(section.Link.Facing, bay.Pivot, bay.Tail);
			angle = GeometryExtensions3.PlaneRelativeAngle(connector.Facing, bay.Pivot.Facing, Pose.Forward);

			Record pivotSection = CreateSectionAt(section, scale, origin, bay.Pivot.Origin22, angle);
			bay.Segments.Add(pivotSection);
		}

		/// <summary>
		/// Transition bays (LongToCorner, CornerToShort) get only two copies, at Head and Pivot.
		/// Each is stretched against the neighbouring mid stations previous and next rather than
		/// the bay's own Tail. With two segments, BuildMesh makes a single band of faces for these
		/// bays.
		/// </summary>
		static void AddTransitionSections(ref Layout2 bay, Record section, Link connector, Link previous, Link next)
		{
			Vector3D origin = connector.Origin22;
			Vector3 scale = GetScaleVector(section.Link.Facing, bay.Head, previous);
			double angle = GeometryExtensions3.PlaneRelativeAngle(connector.Facing, bay.Head.Facing, Pose.Forward);

			Record headSection = CreateSectionAt(section, scale, origin, bay.Head.Origin22, angle);
			bay.Segments.Add(headSection);

			scale = GetScaleVector(section.Link.Facing, bay.Pivot, next);
			angle = GeometryExtensions3.PlaneRelativeAngle(connector.Facing, bay.Pivot.Facing, Pose.Forward);

			Record pivotSection = CreateSectionAt(section, scale, origin, bay.Pivot.Origin22, angle);
			bay.Segments.Add(pivotSection);
		}

		/// <summary>
		/// Lays wires along the straight line from the first segment to the last. For each control
		/// index i, the number of wires is floor(distance / Width) and the step is distance /
		/// count, so each wire sits at the centre of its step. Example: distance 10 and Width 0.4
		/// give 25 wires 0.4 apart, the first 0.2 in. If distance is less than Width, count is 0
		/// and no wire is added for that control. Needs at least one segment, and every segment
		/// must have as many controls as segment 0.
		/// </summary>
		static void BuildSkin(ref Layout2 bay)
		{
			// Any skin the bay already had is replaced, so calling this twice does not double the
			// wires.
			bay.Skin = new NodeCollection();

			int controlCount = bay.Segments[0].Controls.Count;

			double distance = 0;
			double spacing = bay.Width;
			int wireCount = 0;
			double step = 0;

			int last = bay.Segments.Count - 1;
			// One direction, taken from control 0 of the first and last segments, is used for
			// every control index. Wires for other controls run parallel to it rather than along
			// their own pair of controls.
			Vector3 direction = bay.Segments[last].Controls[0] - bay.Segments[0].Controls[0];
			direction = GeometryExtensions2.Normalize(direction);

			// UnitZ crossed with the run direction is horizontal and perpendicular to the run;
			// every wire in the bay gets this normal.
			Vector3 normal = GeometryExtensions3.Cross(Vector3.UnitZ, direction);

			for (int i = 0; i < controlCount; i++)
			{
				distance = GeometryExtensions3.Distance(bay.Segments[0].Controls[i], bay.Segments[last].Controls[i]);
				wireCount = (int)Math.Floor(distance / spacing);
				step = distance / wireCount;

				for (int j = 0; j < wireCount; j++)
				{
					double wireX = bay.Segments[0].Controls[i].X + direction.X * j * step + direction.X * 0.5 * step;
					double wireY = bay.Segments[0].Controls[i].Y + direction.Y * j * step + direction.Y * 0.5 * step;
					// Wire height comes from the first segment's control, so wires stay level
					// along the bay even if the last segment's control is at another Z.
					double wireZ = bay.Segments[0].Controls[i].Z;

					bay.Skin.Items.Add(ShapeFactory.CreateWire(GeometryFactory.CreatePoint(wireX, wireY, wireZ), normal, null, 0.11, 0.078));
				}
			}
		}


		/// <summary>
		/// Normalises direction, multiplies it by 1/cos of the angle between the two links'
		/// facings, and adds UnitZ. If VectorAngle gives π/3 for a facing along +X, the factor is 2
		/// and the result is (2, 0, 1). CreateSectionAt uses the result as the scale vector about
		/// the pivot. The same link twice gives factor 1.
		/// </summary>
		static Vector3 GetScaleVector(Vector3 direction, Link first, Link second)
		{
			direction = GeometryExtensions2.Normalize(direction);

			double angle = GeometryExtensions3.VectorAngle(first.Facing, second.Facing);

			double factor = 1 / Math.Cos(angle);

			Vector3 scale = direction * factor;
			scale += Vector3.UnitZ;

			return scale;
		}

		/// <summary>
		/// Reflects a bay across the X axis by negating Y on all three links and on every section.
		/// It then reverses the section order and swaps Head and Pivot, so the mirrored bay still
		/// runs from its head. Its mesh and skin are not rebuilt here; in CreateStages this runs
		/// before BuildMeshes and BuildSkins, which build both from the mirrored segments.
		/// </summary>
		static Layout2 MirrorBay(Layout2 bay, TagStyle style)
		{
			Layout2 mirrored = Cloner.DeepClone(bay);
			mirrored.Alignment = style;

			List<Record> sections = new List<Record>();

			mirrored.Head.Origin22.Y = -mirrored.Head.Origin22.Y;
			mirrored.Head.Facing.Y = -mirrored.Head.Facing.Y;
			mirrored.Tail.Origin22.Y = -mirrored.Tail.Origin22.Y;
			mirrored.Tail.Facing.Y = -mirrored.Tail.Facing.Y;
			mirrored.Pivot.Origin22.Y = -mirrored.Pivot.Origin22.Y;
			mirrored.Pivot.Facing.Y = -mirrored.Pivot.Facing.Y;

			foreach(Record section in mirrored.Segments)
			{
				Record mirroredSection = MirrorSection(section);
				sections.Add(mirroredSection);
			}
			// After the reflection the old last section belongs at the new head, so the order is
			// reversed to keep segment 0 next to Head.
			sections.Reverse();
			mirrored.Segments = sections;

			// Both ends are taken before either assignment, so the swap does not lose the original
			// head.
			Link head = Cloner.DeepClone(mirrored.Head);
			Link pivot = Cloner.DeepClone(mirrored.Pivot);

			mirrored.Head = pivot;
			mirrored.Pivot = head;
			// Decoration is rebuilt from the swapped ends. The one from the source bay would point
			// the other way.
			mirrored.Decoration = GeometryFactory.CreateSegment(mirrored.Head.Origin22, mirrored.Pivot.Origin22);
			return mirrored;
		}

		/// <summary>
		/// Writes every segment's points into one vertex list, one row per segment. It then joins
		/// row b to row b+1 with four-index faces between points i and i+1. Example: 3 segments of
		/// 4 points give 12 vertices and 2 bands of 3 faces; the first face is (0, 1, 5, 4). Rows
		/// are offset by segment 0's point count, so all segments must have the same number of
		/// points.
		/// </summary>
		static void BuildMesh(ref Layout2 bay)
		{
			List<Vector3D> vertices = new List<Vector3D>();

			int pointCount = bay.Segments[0].Points.Count;

			for (int b = 0; b < bay.Segments.Count; b++)
			{
				for (int i = 0; i < bay.Segments[b].Points.Count; i++)
				{
					vertices.Add(bay.Segments[b].Points[i]);
				}
			}

			List<IndexRange> faces = new List<IndexRange>();

			for (int b = 0; b < bay.Segments.Count - 1; b++)
			{
				int rowStart = b * pointCount;
				int nextRowStart = (b + 1) * pointCount;

				for (int i = 0; i < bay.Segments[b].Points.Count - 1; i++)
				{
					faces.Add(GeometryFactory.CreateTriangleIndex(rowStart + i, rowStart + i + 1, nextRowStart + i + 1, nextRowStart + i));
				}
			}

			bay.Transformation = GeometryFactory.CreateMesh(vertices, faces);
		}

		/// <summary>
		/// Builds the mesh with an opening in the middle band when the clearance is visible or the
		/// gap is enabled; otherwise it falls back to BuildMesh. Segment 1 is written twice, first
		/// shifted by offset and then by its negation. The vertex rows are therefore seg0, seg1 +
		/// offset, seg1 − offset, seg2, one more row than there are segments. Needs at least three
		/// segments; BuildMeshes calls this only for bays built by AddBaySections.
		/// </summary>
		static void BuildMeshWithGap(ref Layout2 bay, Profile spec)
		{
			bool clearanceVisible = spec.Dimensions.Visible;
			bool gapEnabled = spec.Finish.Enabled;
			int gapIndex = spec.Dimensions.Rows;
			int gapCount = spec.Finish.Count;
			double gapWidth = spec.Dimensions.Opacity;

			if (!clearanceVisible && !gapEnabled)
			{
				BuildMesh(ref bay);
				return;
			}

			// Whenever the gap is enabled, the skipped range starts at Finish.Count; with
			// clearance alone it starts at Dimensions.Rows.
			if (clearanceVisible & gapEnabled) gapIndex = gapCount;
			if (gapEnabled) gapIndex = gapCount;

			// The shift is horizontal and at right angles to the Tail facing. Its length is half
			// of Dimensions.Opacity: for Opacity 1.2 each copy moves 0.6, one to each side.
			Vector3 offset = GeometryExtensions3.Cross(Vector3.UnitZ, bay.Tail.Facing);
			offset = GeometryExtensions2.Normalize(offset);
			offset = offset * -gapWidth / 2;
			Vector3 opposite = Cloner.DeepClone(offset);
			opposite = GeometryExtensions2.NegateVector(opposite);

			List<Vector3D> points = new List<Vector3D>();
			List<Vector3D> vertices = new List<Vector3D>();

			for (int b = 0; b < bay.Segments.Count; b++)
			{
				// Points are taken again for each segment through Cloner.DeepClone, and segment 1
				// is read a second time before the opposite shift.
				points = bay.Segments[b].Points.ToList().Select(point => Cloner.DeepClone(point)).ToList();

				if (b == 1)
				{
					for (int i = 0; i < points.Count; i++)
						points[i] = points[i] + offset;

					vertices.AddRange(points);

					points = bay.Segments[b].Points.ToList().Select(point => Cloner.DeepClone(point)).ToList();

					for (int i = 0; i < points.Count; i++)
						points[i] = points[i] + opposite;
				}

				vertices.AddRange(points);
			}

			int pointCount = bay.Segments[0].Points.Count;

			int pairIndex = 0;

			List<IndexRange> faces = new List<IndexRange>();

			// This loop runs one row further than there are sections, to cover the duplicated
			// middle row. pairIndex advances only while b is 1 and only on even points, so the
			// skipped range is counted in pairs of that row. Nine pair values of that row are
			// skipped, from gapIndex through gapIndex + 8; the other rows keep every face.
			for (int b = 0; b < bay.Segments.Count; b++)
			{
				int rowStart = b * pointCount;
				int nextRowStart = (b + 1) * pointCount;

				for (int i = 0; i < bay.Segments[b].Points.Count - 1; i++)
				{
					// pairIndex equals i / 2 + 1 in band 1, so gapIndex 10 skips points i = 18
					// through 35 of that band.
					if (b == 1 && i % 2 == 0) pairIndex++;
					if (b == 1 && pairIndex >= gapIndex && pairIndex <= gapIndex + 8) continue;

					faces.Add(GeometryFactory.CreateTriangleIndex(rowStart + i, rowStart + i + 1, nextRowStart + i + 1, nextRowStart + i));
				}
			}

			bay.Transformation = GeometryFactory.CreateMesh(vertices, faces);
		}

		/// <summary>
		/// Turns a bay about the vertical axis through from, then moves it by to − from. Because
		/// from lies on the axis, the turn leaves it in place and the move lands it exactly on to.
		/// Example: from (1,0,0), to (5,5,0), angle π/2 keeps from at (1,0,0), and the move by
		/// (4,5,0) brings it to (5,5,0).
		/// </summary>
		static Layout2 PlaceBay(Layout2 bay, Vector3D from, Vector3D to, double angle)
		{
			Layout2 placed = Cloner.DeepClone(bay);
			Vector3 axis = Vector3.UnitZ;

			Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(from, axis, angle);
			Matrix4x4 translation = GeometryFactory.TranslationMatrix(to - from);

			TransformBay(ref placed, rotation);
			TransformBay(ref placed, translation);

			return placed;
		}

		/// <summary>
		/// Applies the matrix to both frame ends of every wire, to the mesh and to the decoration.
		/// Segments and the Head, Tail and Pivot links are not transformed here. The skin must
		/// already exist, so BuildSkins has to run before this.
		/// </summary>
		static void TransformBay(ref Layout2 bay, Matrix4x4 matrix)
		{
			bay.Skin.Items.ForEach(wire => wire.Primary.Frame.Left = GeometryExtensions2.TransformBy(wire.Primary.Frame.Left, matrix));
			bay.Skin.Items.ForEach(wire => wire.Primary.Frame.Right = GeometryExtensions2.TransformBy(wire.Primary.Frame.Right, matrix));

			bay.Transformation = GeometryExtensions2.TransformBy(bay.Transformation, matrix);
			bay.Decoration = GeometryExtensions2.TransformBy(bay.Decoration, matrix);
		}

		/// <summary>
		/// Scales every length by x; Steps stays 7 and Mode is Rounded. In the loop builders, Alpha
		/// is station spacing, Beta the corner radius, Gamma and Delta the extra length on the X
		/// and Y sizes, Epsilon and Zeta the long and short arc radii, Eta the circular radius and
		/// Threshold the corner shift.
		/// </summary>
		public static ModelOptions CreateDefaultLayout(double x = 1)
		{
			return new ModelOptions()
			{
				Alpha = 7.5 * x,
				Beta = 10 * x,
				Gamma = 6.7 * x,
				Delta = 7.8 * x,
				Epsilon = 240 * x,
				Zeta = 200 * x,
				Eta = 100 * x,
				Steps = 7,
				Mode = TagLevel.Rounded,
				Threshold = 0.5 * x,
				Origin23 = CreateDefaultOutline(x),
				Width = 90 * x,
				Height = 60 * x,
			};
		}

		/// <summary>
		/// Each parameter fills the ModelOptions field in the same position. diameter becomes
		/// Alpha, the spacing between stations in every loop builder, and hoogte becomes Beta, the
		/// corner radius. The defaults match CreateDefaultLayout(1) except Height, which defaults
		/// to 45 here instead of 60.
		/// </summary>
		public static ModelOptions CreateLayout
			(
				double diameter = 7.5,
				double hoogte = 10,
				double x1 = 6.7,

				double x2 = 7.8,
				double x3 = 240,
				double x4 = 200,
				double x5 = 100,
				int x6 = 7,
				TagLevel x7 = TagLevel.Rounded,
				double x8 = 0.5,
				EndpointPair x9 = null,
				double x10 = 90,
				double x11 = 45
			)
		{
			// The default outline is built at scale 1 whatever sizes are passed.
			if (x9 == null) x9 = CreateDefaultOutline(1);

			return new ModelOptions()
			{
				Alpha = diameter,
				Beta = hoogte,
				Gamma = x1,

				Delta = x2,
				Epsilon = x3,
				Zeta = x4,
				Eta = x5,
				Steps = x6,
				Mode = x7,
				Threshold = x8,
				Origin23 = x9,

				Width = x10,
				Height = x11,
			};
		}

		/// <summary>
		/// Gap is off by default. Count is the control index where AddControlPoints and
		/// AddProfilePoints begin the gap, and where BuildMeshWithGap begins its skipped faces;
		/// Weight is the gap's width in X.
		/// </summary>
		public static RunOptions CreateDefaultGapSettings(double scale = 1)
		{
			return new RunOptions()
			{
				Enabled = false,
				Count = 10,
				Weight = 0.15 * scale
			};
		}

		/// <summary>
		/// Same fields as CreateDefaultGapSettings, set directly and without scaling.
		/// </summary>
		public static RunOptions CreateGapSettings(bool enabled = false, int y = 10, double z = 0.15)
		{
			return new RunOptions()
			{
				Enabled = enabled,
				Count = y,
				Weight = z
			};
		}

		/// <summary>
		/// Starts the path from a station at (Latitude − Maximum, 0, Longitude − Minimum) of the
		/// first spec, facing +X. The same X becomes the offset FillPath uses. Only null is
		/// checked; an empty list makes specs[0] throw ArgumentOutOfRangeException.
		/// </summary>
		public static Section BuildPath(List<Profile> specs)
		{
			if (specs == null)//itsnull
			{
				Logger.Log(StringTable.ModuleSpecsNull());
				return null;
			}

			Section path = new Section();
			double x = specs[0].Latitude - specs[0].Illumination.Maximum;

			Vector3D y = GeometryFactory.CreatePoint(x, 0, specs[0].Longitude - specs[0].Illumination.Minimum);
			Vector3 z = Vector3.UnitX;
			Link station = CreateStation(y, z);
			// Specs go through Cloner.DeepClone before FillPath, which rewrites the first spec's
			// Latitude.
			FillPath(ref path, Cloner.DeepClone(specs), x, station);

			return path;
		}

		/// <summary>
		/// Uses the loop's Scale (distance from the contour to the nearest mid station) as the
		/// offset, and its Root (that mid station) as the station. Both are set by FindRoot.
		/// </summary>
		public static Section BuildPathOnLoop(List<Profile> specs, Frame2 loop)
		{
			if (specs == null)//itsnull
			{
				Logger.Log(StringTable.ModuleSpecsNull());
				return null;
			}

			if (loop == null)
			{
				Logger.Log(StringTable.PathLoopNull());
				return null;
			}

			Section x = new Section();
			FillPath(ref x, Cloner.DeepClone(specs), loop.Scale, loop.Root);
			return x;
		}

		/// <summary>
		/// The offset is the horizontal distance from point to the station origin: point (0,0,5)
		/// and origin (3,4,0) give 5, because Z is zeroed first.
		/// </summary>
		public static Section BuildPathFromPoint(List<Profile> specs, Vector3D point, Link station)
		{
			if (specs == null)//itsnull
			{
				Logger.Log(StringTable.ModuleSpecsNull());
				return null;
			}

			if (point == null)
			{
				Logger.Log(StringTable.PathPointNull());
				return null;
			}

			if (station == null)
			{
				Logger.Log(StringTable.PathStationNull());
				return null;
			}

			Section x = new Section();

			Vector3 toStation = station.Origin22 - point;
			toStation.Z = 0;

			FillPath(ref x, Cloner.DeepClone(specs), GeometryExtensions3.Magnitude(toStation), station);


			return x;
		}

		/// <summary>
		/// Chains one section per spec, each starting from the last profile point of the one
		/// before. Each section goes into Primary as built and into Secondary turned about the
		/// connector origin to the station's heading and moved onto the station origin. The
		/// connector is the first section's link, with its origin dropped to Z 0.
		/// </summary>
		static void FillPath(ref Section path, List<Profile> specs, double offset, Link station)
		{
			Vector3D previous = new Vector3D();

			for (int y = 0; y < specs.Count; y++)
			{
				if (y == 0)
				{
					// Only the first spec's Latitude is replaced, so the first control starts
					// relative to the offset. Example: offset 12, Altitude 0.8, Maximum 0.5 give
					// 12.3.
					specs[y].Latitude = offset + specs[y].Altitude - specs[y].Illumination.Maximum;
				}

				Record section = CreateSection(specs[y], previous);
				path.Primary.Add(section);

				if (y == 0)
				{
					path.Connector = path.Primary[0].Link;
					path.Connector.Origin22.Z = 0;
				}

				Vector3D from = path.Connector.Origin22;
				Vector3D to = station.Origin22;
				// Heading from the station facing, measured from +X: a facing of (0,1) gives π/2.
				double x = Math.Atan2(station.Facing.Y, station.Facing.X);

				// Comparing a link with itself gives factor 1, so the placed copy is not stretched
				// along its facing.
				Vector3 scale = GetScaleVector(section.Link.Facing, section.Link, section.Link);

				path.Secondary.Add(CreateSectionAt(section, scale, from, to, x));

				// The next section starts where this one ends, so consecutive specs build one
				// continuous profile.
				previous = section.Points[section.Points.Count - 1];
			}
		}

		/// <summary>
		/// Builds bay templates in the layout's mode, then copies them onto every station of the
		/// loop through PlaceBays. specs is not checked here.
		/// </summary>
		public static Group2 BuildSectionFromLoop(Frame2 loop, Section path, ModelOptions layout, List<Profile> specs)
		{
			if (loop == null)//itsnull
			{
				Logger.Log(StringTable.SectionLoopNull());
				return null;
			}

			if (path == null)//itsnull
			{
				Logger.Log(StringTable.SectionPathNull());
				return null;
			}

			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.SectionLayoutNull());
				return null;
			}

			Group2 x = BuildGroup(loop, path, specs, layout.Mode);
			PlaceBays(ref x, loop, layout.Mode);
			return x;
		}

		/// <summary>
		/// Loop stations get Free annotations and no contour, so every consecutive pair of stations
		/// gets its own Free bay. Those bays are already built at the station positions, so they
		/// become previews directly without PlaceBay.
		/// </summary>
		public static Group2 BuildSectionFromStations(List<Link> stations, Section path, List<Profile> specs)
		{
			if (stations == null)//itsnull
			{
				Logger.Log(StringTable.SectionStationsNull());
				return null;
			}

			if (path == null)//itsnull
			{
				Logger.Log(StringTable.SectionPathNull());
				return null;
			}

			if (specs == null)//itsnull
			{
				Logger.Log(StringTable.SectionSpecsNull());
				return null;
			}

			// A null contour means FindRoot does not run for this loop.
			Frame2 loop = CreateLoopFromStations(stations, null);
			Group2 x = BuildGroup(loop, path, specs, TagLevel.Free);

			x.Stages.ForEach
				(
					stage =>
					{
						stage.Layouts.ForEach
							(
								bay =>
								{
									stage.Previews.Add(bay);
									x.Textures.Add(bay.Skin);
								}
							);
					}
				);
			return x;
		}

		/// <summary>
		/// Same as BuildSectionFromStations with a prepared loop. Mode is Free whatever the loop's
		/// annotations say, so every pair of consecutive stations gets its own bay.
		/// </summary>
		public static Group2 BuildSectionFromLoopAndPath(Frame2 loop, Section path, List<Profile> specs)
		{
			if (loop == null)//itsnull
			{
				Logger.Log(StringTable.SectionLoopNull());
				return null;
			}

			if (path == null)
			{
				Logger.Log(StringTable.SectionPathNull());
				return null;
			}

			if (specs == null)//itsnull
			{
				Logger.Log(StringTable.SectionSpecsNull());
				return null;
			}

			Group2 x = BuildGroup(loop, path, specs, TagLevel.Free);

			x.Stages.ForEach
				(
					stage =>
					{
						stage.Layouts.ForEach
							(
								bay =>
								{
									stage.Previews.Add(bay);
									x.Textures.Add(bay.Skin);
								}
							);
					}
				);
			return x;
		}

		/// <summary>
		/// Makes one stage per placed section in the path, then fills bays, meshes them and adds
		/// wires, in that order. Meshes and wires read the Segments that CreateStages adds,
		/// including those of mirrored bays. specs needs at least Count entries, because stage y
		/// reads specs[y].
		/// </summary>
		static Group2 BuildGroup(Frame2 loop, Section path, List<Profile> specs, TagLevel mode)
		{
			Group2 x = new Group2();
			x.Count = path.Secondary.Count;

			CreateStages(ref x, path, loop, mode, specs);
			BuildMeshes(ref x, specs);
			BuildSkins(ref x);

			return x;
		}

		/// <summary>
		/// For stage y, every edge index chosen by GetEdgeStyles becomes a bay from Links[index]
		/// through the mid station Inputs[index] to Links[index + 1], using path section y.
		/// Transition bays get two placed copies and all others get three. Rounded and chamfered
		/// loops then add the mirrored templates.
		/// </summary>
		static void CreateStages(ref Group2 group, Section path, Frame2 loop, TagLevel mode, List<Profile> specs)
		{
			for (int y = 0; y < group.Count; y++)
			{
				Record section = path.Primary[y];
				group.Stages.Add(new Stage());

				// The styles depend only on the loop and mode, so every stage gets the same set of
				// edges.
				Dictionary<int, TagStyle> edgeStyles = GetEdgeStyles(loop, mode);

				foreach (KeyValuePair<int, TagStyle> kvp in edgeStyles)
				{
					int index = kvp.Key;
					TagStyle style = kvp.Value;

					Layout2 bay = CreateBay(loop.Links[index], loop.Inputs[index], loop.Links[index + 1], style, specs[y].Tolerance, specs[y].Dimensions.Opacity);
					group.Stages[y].Layouts.Add(bay);

					if (bay.Alignment == TagStyle.LongToCorner || bay.Alignment == TagStyle.CornerToShort)
					{
						AddTransitionSections(ref bay, section, path.Connector, loop.Inputs[index - 1], loop.Inputs[index + 1]);
						// Transition bays skip AddBaySections, so they keep only the two sections
						// added above.
						continue;
					}

					AddBaySections(ref bay, section, path.Connector);
				}

				if (mode == TagLevel.Rounded || mode == TagLevel.Chamfered)
				{
					AddMirroredBays(ref group, y, path);
				}
			}
		}

		/// <summary>
		/// Lays wires on every bay of every stage. Each bay must already have segments.
		/// </summary>
		static void BuildSkins(ref Group2 group)
		{
			for (int y = 0; y < group.Count; y++)
			{
				for (int b = 0; b < group.Stages[y].Layouts.Count; b++)
				{
					Layout2 bay = group.Stages[y].Layouts[b];
					BuildSkin(ref bay);
				}
			}
		}

		/// <summary>
		/// GetEdgeStyles records only LongToCorner and CornerToShort transitions. This adds the
		/// ShortToCorner and CornerToLong bays that GetStyle can ask for, by reflecting those two
		/// across the X axis. It also adds a CornerAlt copy of the Corner bay for the alternating
		/// corner stations. The stage must already hold bays of all three source styles.
		/// </summary>
		static void AddMirroredBays(ref Group2 group, int index, Section path)
		{
			Layout2 corner = group.Stages[index].Layouts.Find(bay => (bay.Alignment == TagStyle.Corner));

			Layout2 cornerCopy = Cloner.DeepClone(corner);
			cornerCopy.Alignment = TagStyle.CornerAlt;
			group.Stages[index].Layouts.Add(cornerCopy);

			Layout2 source = group.Stages[index].Layouts.Find(bay => (bay.Alignment == TagStyle.LongToCorner));
			Layout2 cornerToLong = MirrorBay(source, TagStyle.CornerToLong);
			group.Stages[index].Layouts.Add(cornerToLong);

			source = group.Stages[index].Layouts.Find(bay => (bay.Alignment == TagStyle.CornerToShort));
			Layout2 shortToCorner = MirrorBay(source, TagStyle.ShortToCorner);
			group.Stages[index].Layouts.Add(shortToCorner);
		}

		/// <summary>
		/// Maps a link index to the bay style of the edge from that link to the next. For Rounded
		/// and Chamfered, the first index of each of five pairings is kept, and the last link pairs
		/// with link 0. Rectangular keeps the first Long–Long and first Short–Short edges; Circular
		/// keeps a single Long at 0. Free gives every index except the last, with no wrap. Custom
		/// yields an empty dictionary.
		/// </summary>
		static Dictionary<int, TagStyle> GetEdgeStyles(Frame2 loop, TagLevel mode)
		{
			Dictionary<int, TagStyle> styles = new Dictionary<int, TagStyle>();

			TagKind current, next;

			if (mode == TagLevel.Rounded || mode == TagLevel.Chamfered)
			{
				for (int y = 0; y < loop.Links.Count; y++)
				{
					current = loop.Annotations[y];

					if (y == loop.Links.Count - 1)
					{
						next = loop.Annotations[0];
					}
					else
					{
						next = loop.Annotations[y + 1];
					}

					// The ContainsValue checks keep only the first edge of each style, so each
					// style has one template no matter how many edges share it.
					if (!styles.ContainsValue(TagStyle.Long))
						if (current == TagKind.Long && next == TagKind.Long) styles.Add(y, TagStyle.Long);
					if (!styles.ContainsValue(TagStyle.Short))
						if (current == TagKind.Short && next == TagKind.Short) styles.Add(y, TagStyle.Short);
					if (!styles.ContainsValue(TagStyle.Corner))
						if (current == TagKind.Corner && next == TagKind.Corner) styles.Add(y, TagStyle.Corner);
					if (!styles.ContainsValue(TagStyle.LongToCorner))
						if (current == TagKind.Long && next == TagKind.Corner) styles.Add(y, TagStyle.LongToCorner);
					if (!styles.ContainsValue(TagStyle.CornerToShort))
						if (current == TagKind.Corner && next == TagKind.Short) styles.Add(y, TagStyle.CornerToShort);
				}
			}

			if (mode == TagLevel.Rectangular)
			{
				for (int y = 0; y < loop.Links.Count; y++)
				{
					current = loop.Annotations[y];

					if (y == loop.Links.Count - 1)
					{
						next = loop.Annotations[0];
					}
					else
					{
						next = loop.Annotations[y + 1];
					}

					if (!styles.ContainsValue(TagStyle.Long))
						if (current == TagKind.Long && next == TagKind.Long) styles.Add(y, TagStyle.Long);

					if (!styles.ContainsValue(TagStyle.Short))
						if (current == TagKind.Short && next == TagKind.Short) styles.Add(y, TagStyle.Short);
				}
			}


			if (mode == TagLevel.Circular)
			{
				styles.Add(0, TagStyle.Long);
			}

			if (mode == TagLevel.Free)
			{
				for (int y = 0; y < loop.Links.Count - 1; y++)
				{
					styles.Add(y, TagStyle.Free);
				}
			}


			// Entries are reordered by TagStyle value, so callers visit the templates in enum
			// order rather than loop order.
			Dictionary<int, TagStyle> ordered = styles.OrderBy(pair => pair.Value).ToDictionary(pair => pair.Key, pair => pair.Value);

			return ordered;
		}

		/// <summary>
		/// Straight, corner and Free bays can have a gap or clearance opening, so they use spec y.
		/// Transition and CornerAlt bays always get the plain mesh.
		/// </summary>
		static void BuildMeshes(ref Group2 group, List<Profile> specs)
		{
			for (int y = 0; y < group.Count; y++)
			{
				for (int b = 0; b < group.Stages[y].Layouts.Count; b++)
				{
					TagStyle style = group.Stages[y].Layouts[b].Alignment;
					Layout2 bay = group.Stages[y].Layouts[b];

					if (style == TagStyle.Long ||
						style == TagStyle.Corner ||
						style == TagStyle.Short ||
						style == TagStyle.Free)
					{
						BuildMeshWithGap(ref bay, specs[y]);
					}
					else
					{
						BuildMesh(ref bay);
					}
				}
			}
		}

		/// <summary>
		/// Walks every link of the loop for each stage. For each one it picks a template style from
		/// the link's annotation and the next one, then copies that template so its head lands on
		/// the link with the head facing turned to the link's facing. Each copy is stored as a
		/// preview and its wires as a texture. Rectangular loops skip links where the annotation
		/// changes, which are the rectangle's corners.
		/// </summary>
		static void PlaceBays(ref Group2 group, Frame2 loop, TagLevel mode)
		{
			for (int y = 0; y < group.Count; y++)
			{
				TagKind current, next;
				// cornerIndex is −1 outside a corner run and goes up by one after each corner
				// link. Within a run GetStyle therefore sees −1, 0, 1, 2 and so on; in C#, −1 % 2
				// is −1, not 0, so the first corner link of a run takes CornerAlt.
				int cornerIndex = -1;
				for (int b = 0; b < loop.Links.Count; b++)
				{
					current = loop.Annotations[b];

					if (b == loop.Links.Count - 1)
					{
						next = loop.Annotations[0];
					}
					else
					{
						next = loop.Annotations[b + 1];
					}

					if (mode == TagLevel.Rectangular)
						if (current != next) continue;

					TagStyle style = GetStyle(current, next, mode, cornerIndex);
					if (current == TagKind.Corner) cornerIndex++;
					else cornerIndex = -1;

					// The template found by style goes through Cloner.DeepClone before PlaceBay,
					// and the stage's template list is not changed.
					Layout2 bay = Cloner.DeepClone(group.Stages[y].Layouts.Find(candidate => (candidate.Alignment == style)));

					double x = GeometryExtensions3.PlaneRelativeAngle(bay.Head.Facing, loop.Links[b].Facing, Pose.Forward);

					Layout2 placed = PlaceBay(bay, bay.Head.Origin22, loop.Links[b].Origin22, x);
					group.Stages[y].Previews.Add(placed);

					group.Textures.Add(placed.Skin);
				}
			}
		}

		/// <summary>
		/// Later checks overwrite earlier ones, and the default is Long. A corner link is Corner
		/// when cornerIndex is even and CornerAlt otherwise, unless the next link is Short
		/// (CornerToShort) or Long (CornerToLong). Rectangular gives Short for Short links and Long
		/// for everything else; other modes always give Long.
		/// </summary>
		static TagStyle GetStyle(TagKind current, TagKind next, TagLevel mode, int cornerIndex)
		{
			TagStyle style = TagStyle.Long;

			if (mode == TagLevel.Rounded || mode == TagLevel.Chamfered)
			{
				if (current == TagKind.Long && next == TagKind.Long) style = TagStyle.Long;
				if (current == TagKind.Short && next == TagKind.Short) style = TagStyle.Short;
				if (current == TagKind.Corner && next == TagKind.Corner) style = TagStyle.CornerAlt;
				if (current == TagKind.Corner && cornerIndex % 2 == 0) style = TagStyle.Corner;
				if (current == TagKind.Long && next == TagKind.Corner) style = TagStyle.LongToCorner;
				if (current == TagKind.Corner && next == TagKind.Short) style = TagStyle.CornerToShort;
				if (current == TagKind.Short && next == TagKind.Corner) style = TagStyle.ShortToCorner;
				if (current == TagKind.Corner && next == TagKind.Long) style = TagStyle.CornerToLong;
			}

			if (mode == TagLevel.Rectangular)
			{
				if (current == TagKind.Short) style = TagStyle.Short;
			}

			return style;
		}

		/// <summary>
		/// The caller's list becomes Links itself. Each station gets a Free annotation, so
		/// Annotations has one entry per link at the same index.
		/// </summary>
		public static Frame2 CreateLoopFromStations(List<Link> stations, Polyline contour)
		{
			if (stations == null)//itsnull
			{
				Logger.Log(StringTable.LoopStationsNull());
				return null;
			}

			Frame2 loop = new Frame2()
			{
				Links = stations,
				Position = contour
			};

			loop.Links.ForEach(station => loop.Annotations.Add(TagKind.Free));

			CompleteLoop(ref loop);

			return loop;
		}

		/// <summary>
		/// Chooses a loop builder by Mode; a mode with no case leaves an empty Frame2. The layout's
		/// outline becomes Pair, and its Start contour becomes Position, which lets CompleteLoop
		/// run FindRoot.
		/// </summary>
		public static Frame2 CreateLoopFromLayout(ModelOptions layout)
		{
			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.LoopLayoutNull());
				return null;
			}

			Frame2 loop = new Frame2();

			switch (layout.Mode)
			{
				case TagLevel.Circular: loop = CreateCircularLoop(layout); break;
				case TagLevel.Rectangular: loop = CreateRectangularLoop(layout); break;
				case TagLevel.Chamfered: loop = CreateChamferedLoop(layout); break;

				case TagLevel.Rounded: loop = CreateRoundedLoop(layout); break;
				case TagLevel.Custom: loop = CreateCustomLoop(layout); break;
			}

			loop.Pair = layout.Origin23;
			loop.Position = loop.Pair.Start;

			CompleteLoop(ref loop);

			return loop;
		}

		/// <summary>
		/// Label is a polyline through the station origins. Inputs holds one mid station per
		/// consecutive pair, and Outputs alternates stations and mid stations. Inputs must be set
		/// before Interleave and FindRoot, which both read it.
		/// </summary>
		static void CompleteLoop(ref Frame2 loop)
		{
			loop.Label = CreateLabelChain(loop.Links);
			loop.Inputs = GetMidStations(loop.Links);
			loop.Outputs = Interleave(loop.Links, loop.Inputs);
			if (loop.Position != null) FindRoot(ref loop);
		}

		/// <summary>
		/// Gives n − 1 mid stations for n stations, with no wrap from the last back to the first.
		/// Each sits at the midpoint of two origins at Z 0 and faces along the average of the two
		/// facings. Example: origins (0,0) and (4,2) with facings (1,0) and (0,1) give origin (2,1)
		/// and facing (0.5, 0.5).
		/// </summary>
		static List<Link> GetMidStations(List<Link> stations)
		{
			List<Link> midStations = new List<Link>();

			double deltaX, deltaY, averageX, averageY;
			Vector3 next = new Vector3();
			Vector3 current = new Vector3();

			for (int y = 0; y < stations.Count - 1; y++)
			{
				current = stations[y].Facing;
				GeometryExtensions2.Normalize(current);
				next = stations[y + 1].Facing;
				GeometryExtensions2.Normalize(next);

				deltaX = stations[y + 1].Origin22.X - stations[y].Origin22.X;
				deltaY = stations[y + 1].Origin22.Y - stations[y].Origin22.Y;
				averageX = (next.X + current.X) / 2;
				averageY = (next.Y + current.Y) / 2;

				Vector3D u = GeometryFactory.CreatePoint(stations[y].Origin22.X + deltaX / 2, stations[y].Origin22.Y + deltaY / 2, 0);
				Vector3 v = GeometryFactory.CreateVector(averageX, averageY, 0);

				midStations.Add(CreateStation(u, v));
			}

			return midStations;
		}

		/// <summary>
		/// Gives s0, m0, s1, m1, …, s(n−1): 2n − 1 links for n stations. With an empty list,
		/// stations[-1] throws ArgumentOutOfRangeException.
		/// </summary>
		static List<Link> Interleave(List<Link> stations, List<Link> midStations)
		{
			List<Link> combined = new List<Link>();

			for (int y = 0; y < stations.Count - 1; y++)
			{
				combined.Add(stations[y]);
				combined.Add(midStations[y]);
			}

			combined.Add(stations[stations.Count - 1]);

			return combined;
		}

		/// <summary>
		/// For each mid station, finds the nearest point of the Position contour and its distance.
		/// The smallest distance wins; the strict comparison keeps the earliest index on ties. The
		/// winner sets Center (the contour point), Scale (the distance) and Root (the mid station).
		/// </summary>
		static void FindRoot(ref Frame2 loop)
		{
			double bestDistance = double.PositiveInfinity;
			int bestIndex = 0;
			Vector3D center = new Vector3D();

			for (int i = 0; i < loop.Inputs.Count; i++)
			{
				Vector3D closest = GeometryExtensions3.ClosestPoint(loop.Position, loop.Inputs[i].Origin22);
				double distance = GeometryExtensions3.Distance(closest, loop.Inputs[i].Origin22);

				if (distance < bestDistance)
				{
					center = closest;
					bestDistance = distance;
					bestIndex = i;
				}
			}

			loop.Center = center;
			loop.Scale = bestDistance;
			loop.Root = loop.Inputs[bestIndex];
		}



		/// <summary>
		/// The chain follows the station order and is not closed: the first point is not repeated
		/// at the end.
		/// </summary>
		static Polyline CreateLabelChain(List<Link> stations)
		{
			List<Vector3D> points = stations.Select(station => station.Origin22).ToList();
			Polyline chain = GeometryFactory.CreatePointChain(points);
			return chain;
		}

		public static Frame2 CreateCircularLoop(ModelOptions layout)
		{
			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.LoopLayoutNull());
				return null;
			}

			Frame2 loop = new Frame2();

			FillCircularLoop(ref loop, layout.Eta, layout.Alpha);

			return loop;
		}

		/// <summary>
		/// count = floor(2πr / spacing) and step = 2π / count, so stations are spread evenly over
		/// the full circle. Example: radius 100 and spacing 7.5 give 628.3 / 7.5 = 83.77, hence 83
		/// steps of about 0.0757 rad. cMutatedCircle returns count + 1 stations, so the last one
		/// lands on the first one's position. Every station is annotated Long.
		/// </summary>
		static void FillCircularLoop(ref Frame2 loop, double radius, double spacing)
		{
			loop.Links = new List<Link>();

			int count = (int)Math.Floor(Math.PI * radius * 2 / spacing);
			double step = 2 * Math.PI / count;
			bool shifted = false;

			loop.Links = cMutatedCircle(0, 0, step, 0, radius, count, shifted, 1);

			TagKind kind = TagKind.Long;
			for (int y = 0; y < loop.Links.Count; y++)
			{
				loop.Annotations.Add(kind);
			}
		}

		public static Frame2 CreateRoundedLoop(ModelOptions layout)
		{
			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.RoundedLayoutNull());
				return null;
			}

			Frame2 loop = new Frame2();

			FillRoundedLoop(ref loop, layout.Width, layout.Height, layout.Gamma, layout.Epsilon, layout.Delta, layout.Zeta, layout.Beta, layout.Steps, layout.Alpha, layout.Threshold);

			return loop;
		}

		/// <summary>
		/// Builds an oval of eight arcs, running counter-clockwise from +X: long arc, corner, short
		/// arc, corner, long arc, corner, short arc, corner. Arcs of radius longRadius are centred
		/// on the X axis and arcs of radius shortRadius on the Y axis. Each corner arc is tangent
		/// inside both. Each arc adds its stations with that arc's annotation, and junction
		/// stations are not merged.
		/// </summary>
		static void FillRoundedLoop(ref Frame2 loop, double width, double height, double longOffset, double longRadius, double shortOffset, double shortRadius, double cornerRadius, int cornerSteps, double spacing, double cornerShift)
		{
			loop.Links = new List<Link>();

			// The long arc centre is an X coordinate, so the arc reaches x = height/2 +
			// longOffset. With defaults 60, 6.7 and 240, the centre is −203.3 and the arc reaches
			// 36.7.
			double longCenter = height / 2 + longOffset - longRadius;
			double longCenterY = 0;
			double shortCenterX = 0;
			double shortCenter = width / 2 + shortOffset - shortRadius;
			// A point at distance longRadius − cornerRadius from one big centre and shortRadius −
			// cornerRadius from the other is the centre of a circle of cornerRadius that touches
			// both arcs from inside.
			Vector3D cornerCenter = CircleIntersection(longCenter, longCenterY, longRadius - cornerRadius, shortCenterX, shortCenter, shortRadius - cornerRadius);
			double centerX = cornerCenter.X;
			double centerY = cornerCenter.Y;

			// Twice the angle from the long centre up to the corner centre is the long arc's whole
			// sweep, symmetric about the X axis.
			double longSweep = 2 * Math.Atan(centerY / (centerX - longCenter));
			// Angle subtended by a chord of length spacing: spacing 7.5 on radius 240 gives
			// 2·asin(0.015625), about 0.03125 rad.
			double longStep = 2 * Math.Asin(spacing / 2 / longRadius);
			int longCount = (int)Math.Floor(longSweep / longStep);

			double shortSweep = 2 * Math.Atan(centerX / (centerY - shortCenter));
			double shortStep = 2 * Math.Asin(spacing / 2 / shortRadius);
			int shortCount = (int)Math.Floor(shortSweep / shortStep);

			Vector3 toShort = GeometryFactory.CreateVector(centerX, centerY - shortCenter, 0);
			Vector3 toLong = GeometryFactory.CreateVector(centerX - longCenter, centerY, 0);
			// The corner arc sweeps between the directions from the two big centres to the corner
			// centre.
			double cornerSweep = GeometryExtensions3.VectorAngle(toLong, toShort);

			// With cornerSteps 7 and cornerShift 0.5 the sweep is split into 8 parts. The shifted
			// arc starts half a part in, so its 8 stations sit at the middle of each part.
			double cornerStep = cornerSweep / (cornerSteps + (2 * cornerShift));

			// These starting values are overwritten by whichever case runs below.
			double step = 1;
			double startAngle = 1;
			double radius = 1;

			int count = 1;

			bool shifted = false;
			TagKind kind = TagKind.Long;

			for (int y = 0; y < 8; y++)
			{
				switch (y)
				{
					case 0:
						centerX = longCenter;
						centerY = 0;

						step = longStep;
						count = longCount;
						// The long arc starts half its span below angle 0, so its stations are
						// symmetric about the X axis.
						startAngle = count * step / -2;

						radius = longRadius;

						shifted = false;
						kind = TagKind.Long;

						break;

					case 1:
						centerX = cornerCenter.X;
						centerY = cornerCenter.Y;

						step = cornerStep;
						startAngle = longSweep / 2;

						radius = cornerRadius;
						count = cornerSteps;

						shifted = true;
						kind = TagKind.Corner;

						break;

					case 2:
						centerX = 0;
						centerY = shortCenter;

						step = shortStep;
						count = shortCount;
						startAngle = Math.PI / 2 - count * step / 2;

						radius = shortRadius;

						shifted = false;
						kind = TagKind.Short;

						break;

					case 3:
						centerX = -cornerCenter.X;
						centerY = cornerCenter.Y;

						step = cornerStep;
						startAngle = Math.PI / 2 + shortSweep / 2;

						radius = cornerRadius;
						count = cornerSteps;

						shifted = true;
						kind = TagKind.Corner;

						break;

					case 4:
						centerX = -longCenter;
						centerY = 0;

						step = longStep;
						count = longCount;
						startAngle = Math.PI - count * step / 2;

						radius = longRadius;

						shifted = false;
						kind = TagKind.Long;

						break;

					case 5:
						centerX = -cornerCenter.X;
						centerY = -cornerCenter.Y;

						step = cornerStep;
						startAngle = Math.PI + longSweep / 2;

						radius = cornerRadius;
						count = cornerSteps;

						shifted = true;
						kind = TagKind.Corner;

						break;

					case 6:
						centerX = 0;
						centerY = -shortCenter;

						step = shortStep;
						count = shortCount;
						startAngle = Math.PI / 2 * 3 - count * step / 2;

						radius = shortRadius;

						shifted = false;
						kind = TagKind.Short;

						break;

					case 7:
						centerX = cornerCenter.X;
						centerY = -cornerCenter.Y;

						step = cornerStep;
						startAngle = Math.PI / 2 * 3 + shortSweep / 2;

						radius = cornerRadius;
						count = cornerSteps;

						shifted = true;
						kind = TagKind.Corner;

						break;
				}

				List<Link> arc = cMutatedCircle(centerX, centerY, step, startAngle, radius, count, shifted, cornerShift);
				for (int z = 0; z < arc.Count; z++)
				{
					loop.Links.Add(arc[z]);
					loop.Annotations.Add(kind);
				}
			}
		}

		/// <summary>
		/// Returns count + 1 stations at angles startAngle + step·z, each on the circle and facing
		/// outward along the radius. The facing is not normalised: it has the radius as its length.
		/// When shifted, every angle moves forward by step·shift. Example: centre (0,0), radius 2,
		/// step π/2, start 0, count 2 gives (2,0), (0,2), (−2,0); shifted with shift 0.5, the
		/// angles become π/4, 3π/4, 5π/4.
		/// </summary>
		static List<Link> cMutatedCircle(double centerX, double centerY, double step, double startAngle, double radius, int count, bool shifted, double shift)
		{
			List<Link> arc = new List<Link>();

			double pointX, pointY, directionX, directionY;

			for (int z = 0; z <= count; z++)
			{
				Vector3D point;
				Vector3 direction;
				Link station;

				if (shifted)
				{
					double offset = step * shift;

					if (z == 0)
					{
						pointX = centerX + radius * Math.Cos(startAngle + offset);
						pointY = centerY + radius * Math.Sin(startAngle + offset);
						directionX = radius * Math.Cos(startAngle + offset);
						directionY = radius * Math.Sin(startAngle + offset);
					}
					else
					{
						pointX = centerX + radius * Math.Cos(startAngle + ((step * z) + offset));
						pointY = centerY + radius * Math.Sin(startAngle + ((step * z) + offset));
						directionX = radius * Math.Cos(startAngle + ((step * z) + offset));
						directionY = radius * Math.Sin(startAngle + ((step * z) + offset));
					}
				}
				else
				{
					pointX = centerX + radius * Math.Cos(startAngle + step * z);
					pointY = centerY + radius * Math.Sin(startAngle + step * z);
					directionX = radius * Math.Cos(startAngle + step * z);
					directionY = radius * Math.Sin(startAngle + step * z);
				}

				point = GeometryFactory.CreatePoint(pointX, pointY, 0);
				direction = GeometryFactory.CreateVector(directionX, directionY, 0);

				station = CreateStation(point, direction);
				arc.Add(station);
			}

			return arc;
		}

		/// <summary>
		/// Returns one intersection of two circles. When the radii are equal about the same
		/// centre, it returns the default Vector3D without computing anything. If the circles do
		/// not meet, Sqrt of a negative number yields NaN coordinates.
		/// </summary>
		static Vector3D CircleIntersection(double x1, double y1, double r1, double x2, double y2, double r2)
		{
			Vector3D x = new Vector3D();

			double distance = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

			if (r1 == r2 && distance == 0)
				return x;

			// along is the distance from the first centre to the foot of the common chord, and
			// height is half the chord's length. Example: centres (0,0) and (8,0), both radius 5,
			// give distance 8, along 4, height 3 and base (4,0).
			double along = (r1 * r1 - r2 * r2 + distance * distance) / (2 * distance);
			double baseX, baseY;
			double height = Math.Sqrt(r1 * r1 - along * along);
			double ratio = along / distance;

			baseX = x1 + ratio * (x2 - x1);
			baseY = y1 + ratio * (y2 - y1);

			// The last two assignments set the result. For the example above it is (4, 3), the
			// crossing to the left of the line from the first centre to the second.
			x.X = baseX + height * (y2 - y1) / distance;
			x.Y = baseY - height * (x2 - x1) / distance;
			x.X = baseX - height * (y2 - y1) / distance;
			x.Y = baseY + height * (x2 - x1) / distance;

			return x;
		}


		public static Frame2 CreateRectangularLoop(ModelOptions layout)
		{
			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.RectangularLayoutNull());
				return null;
			}

			Frame2 loop = new Frame2();

			// Width and Delta set the side along Y, and Height and Gamma the side along X; Alpha
			// is the target spacing.
			FillRectangularLoop(ref loop, layout.Width, layout.Height, layout.Delta, layout.Alpha, layout.Gamma);

			return loop;
		}

		/// <summary>
		/// Builds four straight sides counter-clockwise: +X side facing +X, top facing +Y, −X side
		/// facing −X, bottom facing −Y. Each side has an even count of steps and count + 1
		/// stations, so each corner position appears twice, once at the end of one side and once at
		/// the start of the next.
		/// </summary>
		static void FillRectangularLoop(ref Frame2 loop, double width, double height, double widthExtra, double spacing, double heightExtra)
		{
			// Halving, flooring and doubling keeps the count even. Example: 90 + 7.8 = 97.8, and
			// 97.8 / 2 / 7.5 = 6.52, giving 12 steps.
			int longCount = (int)(Math.Floor((width + widthExtra) / 2 / spacing) * 2);
			int shortCount = (int)(Math.Floor((height + heightExtra) / 2 / spacing) * 2);

			loop.Links = new List<Link>();

			double step, half, pointX, pointY, directionX, directionY;
			Vector3D point = new Vector3D();
			Vector3 direction = new Vector3();
			Link station = new Link();

			TagKind kind = TagKind.Long;

			for (int y = 0; y < 4; y++)
			{
				if (y % 2 == 0)
				{
					kind = TagKind.Long;

					// The step is stretched to fill the side exactly: 97.8 / 12 = 8.15 rather than
					// 7.5.
					step = (width + widthExtra) / longCount;

					for (int z = 0; z <= longCount; z++)
					{
						loop.Annotations.Add(kind);

						if (y == 0)
						{
							half = longCount * step / -2;
							pointX = (height + heightExtra) / 2;
							pointY = half + step * z;
							directionX = 1;
							directionY = 0;
						}
						else
						{
							half = longCount * step / 2;
							pointX = -((height + heightExtra) / 2);
							pointY = half - step * z;
							directionX = -1;
							directionY = 0;
						}

						point = GeometryFactory.CreatePoint(pointX, pointY, 0);
						direction = GeometryFactory.CreateVector(directionX, directionY, 0);
						station = CreateStation(point, direction);

						loop.Links.Add(station);
					}
				}
				else
				{
					kind = TagKind.Short;

					step = (height + heightExtra) / shortCount;

					half = shortCount * step / 2;

					for (int z = 0; z <= shortCount; z++)
					{
						loop.Annotations.Add(kind);
						if (y == 1)
						{
							pointX = half - step * z;
							pointY = (width + widthExtra) / 2;
							directionX = 0;
							directionY = 1;
						}
						else
						{
							pointX = -half + step * z;
							pointY = -((width + widthExtra) / 2);
							directionX = 0;
							directionY = -1;
						}

						point = GeometryFactory.CreatePoint(pointX, pointY, 0);
						direction = GeometryFactory.CreateVector(directionX, directionY, 0);
						station = CreateStation(point, direction);
						loop.Links.Add(station);
					}
				}
			}
		}

		public static Frame2 CreateChamferedLoop(ModelOptions layout)
		{
			if (layout == null)//itsnull
			{
				Logger.Log(StringTable.ChamferedLayoutNull());
				return null;
			}

			Frame2 loop = new Frame2();

			FillChamferedLoop(ref loop, layout.Width, layout.Height, layout.Delta, layout.Gamma, layout.Beta, layout.Alpha, layout.Steps);

			return loop;
		}

		/// <summary>
		/// Straight sides use the spacing exactly, centred and shortened by cornerRadius at each
		/// end, with even step counts. Each of the four corners adds cornerSteps + 1 stations on an
		/// arc about an inset centre. The order matches FillRoundedLoop: long, corner, short,
		/// corner and so on, counter-clockwise from +X.
		/// </summary>
		static void FillChamferedLoop(ref Frame2 loop, double width, double height, double widthExtra, double heightExtra, double cornerRadius, double spacing, int cornerSteps)
		{
			// Example: (97.8 / 2 − 10) / 7.5 = 5.19, giving 10 steps. The side spans 75, from
			// −37.5 to 37.5.
			int longCount = (int)(Math.Floor(((width + widthExtra) / 2 - cornerRadius) / spacing) * 2);
			int shortCount = (int)(Math.Floor(((height + heightExtra) / 2 - cornerRadius) / spacing) * 2);

			loop.Links = new List<Link>();

			// The quarter turn is split into cornerSteps + 1 parts, and stations sit at part
			// centres: cornerSteps 7 gives π/16 parts with stations at π/32, 3π/32, … 15π/32.
			double cornerStep = Math.PI / 2 / (cornerSteps + 1);
			// Placing stations at cornerRadius / cos(half a part) makes each chord between
			// neighbours touch the circle of cornerRadius at its midpoint.
			double arcRadius = cornerRadius / Math.Cos(cornerStep / 2);

			double half, start, pointX, pointY, directionX, directionY;

			Vector3D point = new Vector3D();
			Vector3 direction = new Vector3();
			Link station = new Link();

			TagKind kind = TagKind.Long;

			for (int y = 0; y < 8; y++)
			{
				if (y == 0 || y == 4)
				{
					kind = TagKind.Long;

					for (int z = 0; z <= longCount; z++)
					{
						loop.Annotations.Add(kind);
						if (y == 0)
						{
							start = longCount * spacing / -2;
							pointX = (height + heightExtra) / 2;
							pointY = start + spacing * z;
							directionX = 1;
							directionY = 0;
						}
						else
						{
							start = longCount * spacing / 2;
							pointX = -((height + heightExtra) / 2);
							pointY = start - spacing * z;
							directionX = -1;
							directionY = 0;
						}

						point = GeometryFactory.CreatePoint(pointX, pointY, 0);
						direction = GeometryFactory.CreateVector(directionX, directionY, 0);
						station = CreateStation(point, direction);
						loop.Links.Add(station);
					}
				}
				else
				{
					if (y == 2 || y == 6)
					{
						kind = TagKind.Short;

						half = shortCount * spacing / 2;

						for (int z = 0; z <= shortCount; z++)
						{
							loop.Annotations.Add(kind);
							if (y == 2)
							{
								pointX = half - spacing * z;
								pointY = (width + widthExtra) / 2;
								directionX = 0;
								directionY = 1;
							}
							else
							{
								pointX = -half + spacing * z;
								pointY = -((width + widthExtra) / 2);
								directionX = 0;
								directionY = -1;
							}

							point = GeometryFactory.CreatePoint(pointX, pointY, 0);
							direction = GeometryFactory.CreateVector(directionX, directionY, 0);
							station = CreateStation(point, direction);

							loop.Links.Add(station);
						}
					}
					else
					{
						kind = TagKind.Corner;

						double centerX = (height + heightExtra) / 2 - cornerRadius;
						double centerY = (width + widthExtra) / 2 - cornerRadius;
						double startAngle = 0;

						if (y == 3)
						{
							centerX = -centerX;
							startAngle = Math.PI / 2;
						}

						if (y == 5)
						{
							centerY = -centerY;
							centerX = -centerX;
							startAngle = Math.PI;
						}

						if (y == 7)
						{
							centerY = -1 * centerY;
							startAngle = Math.PI / 2 * 3;
						}

						for (int z = 0; z <= cornerSteps; z++)
						{
							loop.Annotations.Add(kind);
							if (z == 0)
							{
								pointX = centerX + arcRadius * Math.Cos(startAngle + cornerStep / 2);
								pointY = centerY + arcRadius * Math.Sin(startAngle + cornerStep / 2);
								directionX = arcRadius * Math.Cos(startAngle + cornerStep / 2);
								directionY = arcRadius * Math.Sin(startAngle + cornerStep / 2);
							}
							else
							{
								pointX = centerX + arcRadius * Math.Cos(startAngle + (cornerStep * z + cornerStep / 2));
								pointY = centerY + arcRadius * Math.Sin(startAngle + (cornerStep * z + cornerStep / 2));
								directionX = arcRadius * Math.Cos(startAngle + (cornerStep * z + cornerStep / 2));
								directionY = arcRadius * Math.Sin(startAngle + (cornerStep * z + cornerStep / 2));
							}

							point = GeometryFactory.CreatePoint(pointX, pointY, 0);
							direction = GeometryFactory.CreateVector(directionX, directionY, 0);
							station = CreateStation(point, direction);
							loop.Links.Add(station);
						}
					}
				}
			}
		}

		/// <summary>
		/// Control points are made first, from start's X and Z. Profile points are then traced from
		/// the controls, the link is taken from the first two points, and Offset is a polyline
		/// through the points. Every point has Y = 0, so a fresh section is a profile in the XZ
		/// plane.
		/// </summary>
		public static Record CreateSection(Profile spec, Vector3D start)
		{
			if (spec == null)//itsnull
			{
				Logger.Log(StringTable.SectionSpecNull());
				return null;
			}

			if (start == null)//itsnull
			{
				Logger.Log(StringTable.SectionStartNull());
				return null;
			}

			Record section = new Record();
			AddControlPoints(ref section, spec, start.X, start.Z);
			AddProfilePoints(ref section, spec);

			section.Link = CreateSectionLink(section.Points);
			section.Offset = GeometryFactory.CreatePointChain(section.Points);

			return section;
		}

		/// <summary>
		/// Scales about pivot, turns about the vertical axis through pivot by x, then moves by
		/// target − pivot, so pivot ends on target. Any null argument is logged and the input
		/// section is returned unchanged, even if that section is null.
		/// </summary>
		public static Record CreateSectionAt(Record section, Vector3 scale, Vector3D pivot, Vector3D target, double x)
		{
			if (section == null)//itsnull
			{
				Logger.Log(StringTable.SectionNull());
				return section;
			}

			if (scale == null)//itsnull
			{
				Logger.Log(StringTable.SectionScaleNull());
				return section;
			}

			if (pivot == null)//itsnull
			{
				Logger.Log(StringTable.SectionPivotNull());
				return section;
			}

			if (target == null)//itsnull
			{
				Logger.Log(StringTable.SectionTargetNull());
				return section;
			}

			Record copy = Cloner.DeepClone(section);

			Matrix4x4 scaling = GeometryFactory.ScalingMatrixAt(pivot, scale);
			Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(pivot, Vector3.UnitZ, x);
			Matrix4x4 translation = GeometryFactory.TranslationMatrix(target - pivot);

			TransformSection(ref copy, scaling);
			TransformSection(ref copy, rotation);
			TransformSection(ref copy, translation);

			return copy;
		}

		/// <summary>
		/// Negates Y on every point and control, then rebuilds the polyline corners and the link
		/// from the new points. Location is left as it was.
		/// </summary>
		static Record MirrorSection(Record section)
		{
			Record mirrored = Cloner.DeepClone(section);
			double pointX, pointY, pointZ;

			for (int i = 0; i < mirrored.Points.Count; i++)
			{
				pointX = mirrored.Points[i].X;
				pointY = -mirrored.Points[i].Y;
				pointZ = mirrored.Points[i].Z;

				mirrored.Points[i] = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
			}

			for (int i = 0; i < mirrored.Controls.Count; i++)
			{
				pointX = mirrored.Controls[i].X;
				pointY = -mirrored.Controls[i].Y;
				pointZ = mirrored.Controls[i].Z;

				mirrored.Controls[i] = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
			}

			mirrored.Offset.Corners = mirrored.Points;

			mirrored.Link = CreateSectionLink(mirrored.Points);

			return mirrored;
		}

		/// <summary>
		/// Makes Precision controls. The first is at (Latitude + startX, 0, Longitude + startZ).
		/// Each later one steps Altitude in X and rises by Heading + Altitude × (previous Z +
		/// Heading) / previous X. Example: previous (10, 0, 2), Altitude 0.8 and Heading 0.09 give
		/// (10.8, 0, 2.2572). When the gap is enabled, indexes Count and Count + 1 follow their own
		/// formulas.
		/// </summary>
		static void AddControlPoints(ref Record section, Profile spec, double startX, double startZ)
		{
			for (int i = 0; i < spec.Precision; i++)
			{
				double pointX = 0;
				double pointY = 0;
				double pointZ = 0;

				if (spec.Finish.Enabled && i == spec.Finish.Count)
				{
					double offsetX = spec.Illumination.Offset - spec.Illumination.Maximum;
					double offsetZ = spec.Illumination.Spread - spec.Illumination.Minimum;

					double baseX = section.Controls[i - 1].X - offsetX;
					double baseZ = section.Controls[i - 1].Z + offsetZ;

					pointX = baseX + spec.Illumination.Offset + spec.Finish.Weight + spec.Illumination.Deviation;
					// The gap control is first pulled back by (Offset − Maximum) in X and lifted
					// by (Spread − Minimum) in Z. It then moves forward by Offset + Weight +
					// Deviation, and its rise follows the same slope rule using the adjusted base.
					pointZ = baseZ + spec.Heading + spec.Altitude * ((baseZ + spec.Heading) / baseX);
				}
				else if (spec.Finish.Enabled && i == spec.Finish.Count + 1)
				{
					// The control after the gap steps 3 × Altitude + Weight − Maximum in X instead
					// of the usual Altitude.
					double gapSpan = 2 * spec.Altitude + spec.Finish.Weight + spec.Altitude - spec.Illumination.Maximum;

					pointX = section.Controls[i - 1].X + gapSpan;
					pointZ = section.Controls[i - 1].Z + spec.Heading + gapSpan * ((section.Controls[i - 1].Z + spec.Heading) / section.Controls[i - 1].X);
				}
				else
				{
					if (i == 0)
					{
						pointX = spec.Latitude + startX;
						pointZ = spec.Longitude + startZ;
					}
					else
					{
						pointX = section.Controls[i - 1].X + spec.Altitude;
						pointZ = section.Controls[i - 1].Z + spec.Heading + spec.Altitude * ((section.Controls[i - 1].Z + spec.Heading) / section.Controls[i - 1].X);
					}
				}

				// A positive Depth snaps Z to its multiples with Math.Round, which rounds ties to
				// even by default: Depth 0.25 turns 2.2572 into 2.25.
				if (spec.Depth > 0) pointZ = Math.Round(pointZ / spec.Depth) * spec.Depth;

				Vector3D control = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
				section.Controls.Add(control);
			}
		}

		/// <summary>
		/// Each ordinary control adds two points at Z = control Z − Minimum: one at control X −
		/// Altitude + Maximum and one at control X + Maximum. Example: control (10, 0, 2), Altitude
		/// 0.8, Maximum 0.5 and Minimum 0.3 give (9.7, 0, 1.7) and (10.5, 0, 1.7). Each gap control
		/// adds four points, so an enabled gap gives 2·Precision + 4 points.
		/// </summary>
		static void AddProfilePoints(ref Record section, Profile spec)
		{
			double pointX = 0;
			double pointY = 0;
			double pointZ = 0;

			Vector3D point;

			for (int i = 0; i < section.Controls.Count; i++)
			{
				// The gap branch starts from pointX left by the previous control's points and only
				// adds to it, so it must follow at least one ordinary control.
				if (spec.Finish.Enabled && i == spec.Finish.Count)
				{
					pointZ = section.Controls[i - 1].Z - spec.Illumination.Minimum + 0.1;
					point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
					section.Points.Add(point);

					pointX += spec.Finish.Weight;
					point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
					section.Points.Add(point);

					pointZ = section.Controls[i].Z - spec.Illumination.Mean;
					point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
					section.Points.Add(point);

					pointX += 3 * spec.Altitude;
					point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
					section.Points.Add(point);
				}
				else
				{
					if (spec.Finish.Enabled && i == spec.Finish.Count + 1)
					{
						pointZ = section.Controls[i].Z - spec.Illumination.Minimum + spec.Radius;
						point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
						section.Points.Add(point);

						pointX += spec.Finish.Weight;
						point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
						section.Points.Add(point);

						pointZ = section.Controls[i].Z - spec.Illumination.Minimum;
						point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
						section.Points.Add(point);

						pointX = section.Controls[i].X + spec.Illumination.Maximum;
						point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
						section.Points.Add(point);
					}
					else
					{
						for (int y = 0; y < 2; y++)
						{
							if (y == 0)
							{
								pointZ = section.Controls[i].Z - spec.Illumination.Minimum;
								pointX = section.Controls[i].X - spec.Altitude + spec.Illumination.Maximum;
							}
							else
							{
								pointX = section.Controls[i].X + spec.Illumination.Maximum;
							}
							point = GeometryFactory.CreatePoint(pointX, pointY, pointZ);
							section.Points.Add(point);
						}
					}
				}
			}
		}


		/// <summary>
		/// The link sits on the first point and faces toward the second, with the facing's Z
		/// dropped by CreateStation. A section needs at least two points.
		/// </summary>
		static Link CreateSectionLink(List<Vector3D> points)
		{
			Link link = CreateStation(points[0], points[1] - points[0]);
			return link;
		}

		/// <summary>
		/// Points, controls and Location are all moved by the matrix. The polyline corners and the
		/// link are then rebuilt from the moved points, so the link's facing follows any rotation.
		/// </summary>
		static void TransformSection(ref Record section, Matrix4x4 matrix)
		{
			if (section == null)//itsnull
			{
				Logger.Log(StringTable.SectionNull());
				return;
			}

			if (matrix == null)//itsnull
			{
				Logger.Log(StringTable.SectionMatrixNull());
				return;
			}

			section.Points = section.Points.Select(point => GeometryExtensions2.TransformBy(point, matrix)).ToList();
			section.Controls = section.Controls.Select(point => GeometryExtensions2.TransformBy(point, matrix)).ToList();

			section.Offset.Corners = section.Points;

			section.Location = GeometryExtensions2.TransformBy(section.Location, matrix);
			section.Link = CreateSectionLink(section.Points);
		}

		/// <summary>
		/// Clearance is hidden by default. Rows is where BuildMeshWithGap starts skipping faces
		/// when the gap is off, and Opacity is both the width of that opening and the bay Height
		/// passed in CreateStages.
		/// </summary>
		public static DisplayOptions CreateDefaultClearanceSettings(double x = 1)
		{
			return new DisplayOptions()
			{
				Visible = false,
				Rows = 10,
				Opacity = 1.2 * x,
			};
		}

		/// <summary>
		/// Same fields as CreateDefaultClearanceSettings, set directly and without scaling.
		/// </summary>
		public static DisplayOptions CreateClearanceSettings(bool x = false, int y = 10, double z = 1.2)
		{
			return new DisplayOptions()
			{
				Visible = x,
				Rows = y,
				Opacity = z,
			};
		}

	#endregion Main Class

		/// <summary>
		/// Casts an integer to TagLevel, but any y above the name count minus 2 becomes 0: with six
		/// names, 5 and up map to 0. Negative values are cast as given.
		/// </summary>
		public static TagLevel ToLayoutKind(int y)
		{
			int z = Enum.GetNames(typeof(TagLevel)).Length;
			if (y > z - 2) y = 0;

			return (TagLevel)y;
		}
	}
}
