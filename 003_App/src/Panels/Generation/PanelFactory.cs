/*
 * Builds panel-strip geometry around a closed loop. A Config2 picks a loop pattern whose Fill
 * method lays out anchors (points with outward directions) and one TurnKind connector per anchor.
 * CompleteScene then adds the outline, the midpoint pins, the interleaved ridges and, when a
 * displacement outline is set, the pin nearest it. Profiles become stepped Blocks through
 * CreateSegment and are chained into a Group whose Overflow holds one positioned joint copy per
 * profile. BuildSheet makes one Region per profile row, builds one template strip per edge kind
 * from that row's block, meshes the templates and fills them with region models, and PlaceStrips
 * copies the templates onto the loop. Most builders mutate the Layout2, Block, Scene or Sheet
 * passed by ref, so each step relies on fields an earlier step filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Models4;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using ModelFactory.Core;
using Models2;

namespace Panels.Generation {
	public static partial class PanelFactory {
		/// <summary>
		/// Builds a closed 60 by 90 rectangle centred on the origin with every coordinate
		/// multiplied by e; the first corner is repeated at the end so the polyline closes. For
		/// example, e = 2 gives corners at (±60, ±90).
		/// </summary>
		public static Placement CreatePlacement(double e = 1d) {
			Point2 f = CurveFactory.CreatePoint(30d * e, 45d * e, 0d);
			Point2 g = CurveFactory.CreatePoint(30d * e, -45d * e, 0d);
			Point2 h = CurveFactory.CreatePoint(-30d * e, -45d * e, 0d);
			Point2 i = CurveFactory.CreatePoint(-30d * e, 45d * e, 0d);
			return new Placement {
				Offset = CurveFactory.CreatePolyline(new List<Point2> { f, g, h, i, f })
			};
		}

		/// <summary>
		/// Same closed rectangle, but with the width along X given by e and the height along Y
		/// given by f; the defaults 60 and 90 match the scale-1 result of the single-argument
		/// overload.
		/// </summary>
		public static Placement CreatePlacement(double e = 60d, double f = 90d) {
			Point2 g = CurveFactory.CreatePoint(e / 2d, f / 2d, 0d);
			Point2 h = CurveFactory.CreatePoint(e / 2d, -f / 2d, 0d);
			Point2 i = CurveFactory.CreatePoint(-e / 2d, -f / 2d, 0d);
			Point2 j = CurveFactory.CreatePoint(-e / 2d, f / 2d, 0d);
			return new Placement {
				Offset = CurveFactory.CreatePolyline(new List<Point2> { g, h, i, j, g })
			};
		}

		/// <summary>
		/// Wraps an existing outline and bounds point without copying them. A null outline, or one
		/// that is not closed within 1e-06, is logged and yields null, so callers must check the
		/// result.
		/// </summary>
		public static Placement CreatePlacement(Polyline e, Point2 f) {
			if (e == null) {
				Logger.LogError(StringTable.OutlineNullMessage());
				return null;
			}
			if (!GeometryExtensions3.IsClosed2(e, 1e-06)) {
				Logger.LogError(StringTable.OutlineOpenMessage());
				return null;
			}
			return new Placement {
				Offset = e,
				Bounds = f
			};
		}

		/// <summary>
		/// Builds an anchor from copies of the point and the direction, with the direction
		/// flattened onto the XY plane; a null direction is logged and returns null.
		/// </summary>
		public static Anchor CreateNode(Point2 e, Vector f) {
			if (f == null) {
				Logger.LogError(StringTable.DirectionNullMessage());
				return null;
			}
			// Z is cleared on the caller's vector before it is copied, so the passed-in vector is
			// changed as well.
			if (f.Z != 0d) f.Z = 0d;
			return new Anchor {
				Center = Cloner.Copy(e),
				Dimensions = Cloner.Copy(f)
			};
		}

		/// <summary>
		/// Default profile with every length multiplied by e while Segments stays 25. Tilt 0 turns
		/// off the Z snapping in AddBoundaries, and the display, marker and retry parts are built
		/// at the same scale.
		/// </summary>
		public static Profile CreateProfile(double e = 1d) => new Profile {
			Width = 5d * e,
			Height = 1d * e,
			Depth = 0.8 * e,
			Length = 0.09 * e,
			Radius = 0.4 * e,
			Segments = 25,
			Angle = 1.1 * e,
			Tilt = 0d,
			Toggle = CreateDisplay(e),
			Marker = ModelFactory2.CreateScaledProfile(e),
			Status = CreateRetryPolicy(e)
		};

		/// <summary>
		/// Explicit profile in which any null marker, display or retry argument is replaced by its
		/// scale-1 default. The segment default here is 20, while the scaled overload uses 25.
		/// </summary>
		public static Profile CreateProfile(double e = 5d, double f = 1d, double g = 0.8, double h = 0.09, double i = 0.4, int j = 20, double k = 1.1, double l = 0d, RangeModel m = null, Display n = null, RetryPolicy o = null) {
			if (m == null) m = ModelFactory2.CreateScaledProfile(1d);
			if (n == null) n = CreateDisplay(1d);
			if (o == null) o = CreateRetryPolicy(1d);
			return new Profile {
				Width = e,
				Height = f,
				Depth = g,
				Length = h,
				Radius = i,
				Segments = j,
				Angle = k,
				Tilt = l,
				Marker = m,
				Toggle = n,
				Status = o
			};
		}

		/// <summary>
		/// Creates a strip from start anchor e to end anchor g, with f as the middle anchor. Only e
		/// and g are null-checked because Rotation is the line between their centres. Scale (i)
		/// later sets the cell length in BuildPanelModels.
		/// </summary>
		public static Layout2 CreateStrip(Anchor e, Anchor f, Anchor g, EdgeKind h, double i, double j) {
			if (e == null) {
				Logger.LogError(StringTable.StartAnchorNullMessage());
				return null;
			}
			if (g == null) {
				Logger.LogError(StringTable.EndAnchorNullMessage());
				return null;
			}
			return new Layout2 {
				Header = e,
				Footer = f,
				Sidebar = g,
				Scale = i,
				Orientation = h,
				Spacing = j,
				Rotation = CurveFactory.CreateLine(e.Center, g.Center)
			};
		}

		/// <summary>
		/// Appends three joint copies of block f, placed at the header, footer and sidebar centres
		/// in that order. Each copy is scaled about g's centre, turned by the angle between g's
		/// direction and the target anchor's direction, and then moved onto that anchor. BuildMesh
		/// and BuildPanelModels treat the first and last entries as the strip ends, so this order
		/// matters.
		/// </summary>
		static void AddStraightJoints(ref Layout2 e, Block f, Anchor g) {
			Point2 h = g.Center;
			Vector i = GetScaleVector(f.Pivot.Dimensions, e.Header, e.Footer);
			double j = GeometryExtensions3.DihedralAngle(g.Dimensions, e.Header.Dimensions, Line2.ZAxis);
			Block k = CreateJointSegment(f, i, h, e.Header.Center, j);
			e.Blocks.Add(k);
			i = GetScaleVector(f.Pivot.Dimensions, e.Footer, e.Footer);
			j = GeometryExtensions3.DihedralAngle(g.Dimensions, e.Footer.Dimensions, Line2.ZAxis);
			Block l = CreateJointSegment(f, i, h, e.Footer.Center, j);
			e.Blocks.Add(l);
			i = GetScaleVector(f.Pivot.Dimensions, e.Sidebar, e.Footer);
			j = GeometryExtensions3.DihedralAngle(g.Dimensions, e.Sidebar.Dimensions, Line2.ZAxis);
			Block m = CreateJointSegment(f, i, h, e.Sidebar.Center, j);
			e.Blocks.Add(m);
		}

		/// <summary>
		/// Corner variant with only two joint copies, at the header and the sidebar, so the mesh
		/// spans a single band between them. Each copy's stretch comes from the angle between the
		/// strip end's direction and the neighbouring pin (h before, i after).
		/// </summary>
		static void AddCornerJoints(ref Layout2 e, Block f, Anchor g, Anchor h, Anchor i) {
			Point2 j = g.Center;
			Vector k = GetScaleVector(f.Pivot.Dimensions, e.Header, h);
			double l = GeometryExtensions3.DihedralAngle(g.Dimensions, e.Header.Dimensions, Line2.ZAxis);
			Block m = CreateJointSegment(f, k, j, e.Header.Center, l);
			e.Blocks.Add(m);
			k = GetScaleVector(f.Pivot.Dimensions, e.Sidebar, i);
			l = GeometryExtensions3.DihedralAngle(g.Dimensions, e.Sidebar.Dimensions, Line2.ZAxis);
			Block n = CreateJointSegment(f, k, j, e.Sidebar.Center, l);
			e.Blocks.Add(n);
		}

		/// <summary>
		/// Fills Curve with region models spaced along the strip. For each boundary index p, the
		/// distance r between that boundary on the first and last block is cut into h = floor(r /
		/// Scale) equal cells of length r / h, and a model goes at each cell centre. For example, r
		/// = 10 and Scale = 3 give three cells of 3.33 with centres at 1.67, 5 and 8.33. When r
		/// &lt; Scale, h is 0 and p adds nothing.
		/// </summary>
		static void BuildPanelModels(ref Layout2 e) {
			e.Curve = new ModelList();
			int f = e.Blocks[0].Boundaries.Count;
			double g = e.Scale;
			int h = 0;
			double i = 0d;
			int j = e.Blocks.Count - 1;
			// The travel direction is taken from boundary 0 of the first and last blocks and
			// reused for every p; l is its horizontal perpendicular, which is passed to every
			// model.
			Vector k = e.Blocks[j].Boundaries[0] - e.Blocks[0].Boundaries[0];
			k = CurveExtensions2.Normalize(k);
			Vector l = GeometryExtensions3.CrossProduct(Vector.UnitZ, k);
			for (int p = 0; p < f; p++) {
				double r = GeometryExtensions3.Distance(e.Blocks[0].Boundaries[p], e.Blocks[j].Boundaries[p]);
				h = (int)Math.Floor(r / g);
				i = r / h;
				for (int q = 0; q < h; q++) {
					double m = e.Blocks[0].Boundaries[p].X + k.X * q * i + k.X * 0.5 * i;
					double n = e.Blocks[0].Boundaries[p].Y + k.Y * q * i + k.Y * 0.5 * i;
					double o = e.Blocks[0].Boundaries[p].Z;
					e.Curve.Models.Add(ModelFactory2.BuildRegionModel(CurveFactory.CreatePoint(m, n, o), l, null, 0.11, 0.078));
				}
			}
		}

		/// <summary>
		/// Returns the scale vector for joint copies: the normalized direction e stretched by 1 /
		/// cos of the angle between f's and g's directions, plus a Z factor of 1. For example, a
		/// unit X direction with anchors 60 degrees apart gives (2, 0, 1), and identical anchors
		/// give (1, 0, 1).
		/// </summary>
		static Vector GetScaleVector(Vector e, Anchor f, Anchor g) {
			e = CurveExtensions2.Normalize(e);
			double h = GeometryExtensions3.ArcAngle(f.Dimensions, g.Dimensions);
			double i = 1d / Math.Cos(h);
			return e * i + Vector.UnitZ;
		}

		/// <summary>
		/// Returns a copy mirrored across the X axis, with Y negated on the anchor centres, the
		/// directions and every block. Mirroring reverses the travel direction, so the block list
		/// is reversed and the header and sidebar are swapped to keep the first block at the header
		/// end; the footer keeps its place.
		/// </summary>
		static Layout2 MirrorStrip(Layout2 e, EdgeKind f) {
			Layout2 g = Cloner.DeepCopy(e);
			g.Orientation = f;
			List<Block> h = new List<Block>();
			g.Header.Center.Y = -g.Header.Center.Y;
			g.Header.Dimensions.Y = -g.Header.Dimensions.Y;
			g.Footer.Center.Y = -g.Footer.Center.Y;
			g.Footer.Dimensions.Y = -g.Footer.Dimensions.Y;
			g.Sidebar.Center.Y = -g.Sidebar.Center.Y;
			g.Sidebar.Dimensions.Y = -g.Sidebar.Dimensions.Y;
			foreach (Block m in g.Blocks) {
				Block l = MirrorBlock(m);
				h.Add(l);
			}
			h.Reverse();
			g.Blocks = h;
			Anchor i = Cloner.DeepCopy(g.Header), j = Cloner.DeepCopy(g.Sidebar);
			g.Header = j;
			g.Sidebar = i;
			return g;
		}

		/// <summary>
		/// Meshes the strip as quads between consecutive blocks. Extent points are flattened block
		/// by block with a stride equal to block 0's extent count, so every block must have that
		/// many. For example, two blocks with 4 extents give vertices 0 to 7 and faces (0,1,5,4),
		/// (1,2,6,5) and (2,3,7,6).
		/// </summary>
		static void BuildMesh(ref Layout2 e) {
			List<Point2> f = new List<Point2>();
			int g = e.Blocks[0].Extents.Count;
			for (int i = 0; i < e.Blocks.Count; i++) {
				for (int j = 0; j < e.Blocks[i].Extents.Count; j++) f.Add(e.Blocks[i].Extents[j]);
			}
			List<Face2> h = new List<Face2>();
			for (int k = 0; k < e.Blocks.Count - 1; k++) {
				int l = k * g;
				int m = (k + 1) * g;
				for (int n = 0; n < e.Blocks[k].Extents.Count - 1; n++) h.Add(CurveFactory.CreateFace(l + n, l + n + 1, m + n + 1, m + n));
			}
			e.Margin = CurveFactory.CreateMesh(f, h);
		}

		/// <summary>
		/// Meshes the strip with a gap. Block 1's extents are added twice, shifted to either side
		/// of the strip, so the vertex list has one row more than there are blocks. Faces joining
		/// those two copies are dropped over a run of positions, which leaves the opening. With
		/// both the display and retry flags off, the plain mesh is built instead.
		/// </summary>
		static void BuildMeshWithOpening(ref Layout2 e, Profile f) {
			bool g = f.Toggle.Visible;
			bool h = f.Status.Enabled;
			int i = f.Toggle.Priority;
			int j = f.Status.Retries;
			double k = f.Toggle.Opacity;
			if (!g && !h) {
				BuildMesh(ref e);
				return;
			}
			// The opening starts at Priority unless the retry policy is enabled; in that case
			// Retries replaces it whether or not the display flag is set.
			if (g & h) i = j;
			if (h) i = j;
			// The offset across the strip is the horizontal perpendicular of the footer's
			// direction, scaled to length Opacity / 2 on the negative side. m is the same offset
			// reversed, so the two copies end up Opacity apart.
			Vector l = GeometryExtensions3.CrossProduct(Vector.UnitZ, e.Footer.Dimensions);
			l = CurveExtensions2.Normalize(l);
			l = l * -k / 2d;
			Vector m = Cloner.DeepCopy(l);
			m = CurveExtensions2.Reverse(m);
			List<Point2> n = new List<Point2>();
			List<Point2> o = new List<Point2>();
			for (int s = 0; s < e.Blocks.Count; s++) {
				// Extents are copied before shifting so that the block's own points stay where
				// they are.
				n = e.Blocks[s].Extents.Select(c => Cloner.Copy(c)).ToList();
				if (s == 1) {
					for (int t = 0; t < n.Count; t++) n[t] = n[t] + l;
					o.AddRange(n);
					n = e.Blocks[s].Extents.Select(c => Cloner.Copy(c)).ToList();
					for (int u = 0; u < n.Count; u++) n[u] = n[u] + m;
				}
				o.AddRange(n);
			}
			int p = e.Blocks[0].Extents.Count;
			int q = 0;
			List<Face2> r = new List<Face2>();
			// The loop runs through the last block because the duplicated row makes Count + 1
			// rows, so every v has a row after it.
			for (int v = 0; v < e.Blocks.Count; v++) {
				int x = v * p;
				int y = (v + 1) * p;
				for (int z = 0; z < e.Blocks[v].Extents.Count - 1; z++) {
					// Row 1 holds the faces between the two shifted copies. q counts pairs of
					// positions there starting at 1, so q = z / 2 + 1, and faces with q from i to
					// i + 8 are skipped. For example, i = 10 drops z = 18 to 35, which is 18
					// faces.
					if (v == 1 && z % 2 == 0) q++;
					if (v != 1 || q < i || q > i + 8) r.Add(CurveFactory.CreateFace(x + z, x + z + 1, y + z + 1, y + z));
				}
			}
			e.Margin = CurveFactory.CreateMesh(o, r);
		}

		/// <summary>
		/// Returns a moved copy of the strip. It is first rotated by h about base point f around Z,
		/// which keeps f fixed, and then translated by g − f so that f lands on g.
		/// </summary>
		static Layout2 PlaceStrip(Layout2 e, Point2 f, Point2 g, double h) {
			Layout2 i = Cloner.DeepCopy(e);
			Transform2 j = CurveFactory.CreateRotation(f, Vector.UnitZ, h);
			Transform2 k = CurveFactory.CreateTranslation(g - f);
			TransformStrip(ref i, j);
			TransformStrip(ref i, k);
			return i;
		}

		/// <summary>
		/// Moves the strip's region-model end points, margin mesh and rotation line, leaving the
		/// blocks where they are. Curve and Margin must already be built, which is why placement
		/// runs after BuildSheet.
		/// </summary>
		static void TransformStrip(ref Layout2 e, Transform2 f) {
			e.Curve.Models.ForEach(c => c.Header.Shape.Start = CurveExtensions2.TransformBy(c.Header.Shape.Start, f));
			e.Curve.Models.ForEach(c => c.Header.Shape.End = CurveExtensions2.TransformBy(c.Header.Shape.End, f));
			e.Margin = CurveExtensions2.TransformBy(e.Margin, f);
			e.Rotation = CurveExtensions2.TransformBy(e.Rotation, f);
		}

		/// <summary>
		/// Default pattern configuration scaled by e, with Steps 7 and the Rounded pattern; its
		/// frame is the scaled rectangle from CreatePlacement(e).
		/// </summary>
		public static Config2 CreateConfig(double e = 1d) => new Config2 {
			MinX = 7.5 * e,
			MaxX = 10d * e,
			MinY = 6.7 * e,
			MaxY = 7.8 * e,
			MinZ = 240d * e,
			MaxZ = 200d * e,
			Pitch = 100d * e,
			Steps = 7,
			Mode = PatternKind.Rounded,
			Gain = 0.5 * e,
			Frame = CreatePlacement(e),
			Bias = 90d * e,
			Threshold = 60d * e
		};

		/// <summary>
		/// Explicit configuration in which a null placement is replaced by the 60 by 90 rectangle.
		/// Threshold defaults to 45 here, while the scaled overload gives 60 at scale 1.
		/// </summary>
		public static Config2 CreateConfig(double e = 7.5, double f = 10d, double g = 6.7, double h = 7.8, double i = 240d, double j = 200d, double k = 100d, int l = 7, PatternKind m = PatternKind.Rounded, double n = 0.5, Placement o = null, double p = 90d, double q = 45d) {
			if (o == null) o = CreatePlacement(1d);
			return new Config2 {
				MinX = e,
				MaxX = f,
				MinY = g,
				MaxY = h,
				MinZ = i,
				MaxZ = j,
				Pitch = k,
				Steps = l,
				Mode = m,
				Gain = n,
				Frame = o,
				Bias = p,
				Threshold = q
			};
		}

		/// <summary>
		/// Maps an integer to a pattern kind, sending every value above the member count minus 2 to
		/// 0, so the last member cannot be reached this way. For example, with six names, 5 and
		/// above become 0 while 4 passes through; negative values are left unchanged.
		/// </summary>
		public static PatternKind ToPatternKind(int e) {
			int f = Enum.GetNames(typeof(PatternKind)).Length;
			if (e > f - 2) e = 0;
			return (PatternKind)e;
		}

		/// <summary>
		/// Default retry policy: disabled, Retries 10, and Multiplier scaled by e. When the policy
		/// is enabled, Retries is the segment index where AddBoundaries and AddExtents insert their
		/// special steps and where the mesh opening starts.
		/// </summary>
		public static RetryPolicy CreateRetryPolicy(double e = 1d) => new RetryPolicy {
			Enabled = false,
			Retries = 10,
			Multiplier = 0.15 * e
		};

		public static RetryPolicy CreateRetryPolicy(bool e = false, int f = 10, double g = 0.15) => new RetryPolicy {
			Enabled = e,
			Retries = f,
			Multiplier = g
		};

		/// <summary>
		/// Builds a group whose joint copies aim at an anchor facing +X, at x = Width −
		/// Marker.Scale and height Height − Marker.Offset of the first profile. The list needs at
		/// least one profile, and it is deep-copied because FillGroup rewrites the first profile's
		/// Width.
		/// </summary>
		public static Group CreateGroup(List<Profile> e) {
			if (e == null) {
				Logger.LogError(StringTable.ProfilesNullMessage());
				return null;
			}
			Group f = new Group();
			double g = e[0].Width - e[0].Marker.Scale;
			Point2 j = CurveFactory.CreatePoint(g, 0d, e[0].Height - e[0].Marker.Offset);
			Vector h = Vector.UnitX;
			Anchor i = CreateNode(j, h);
			FillGroup(ref f, Cloner.DeepCopy(e), g, i);
			return f;
		}

		/// <summary>
		/// Uses the scene's Ratio and Tail, which only FindNearestPin sets; CompleteScene runs that
		/// search only when the scene has a displacement polyline.
		/// </summary>
		public static Group CreateGroup(List<Profile> e, Scene f) {
			if (e == null) {
				Logger.LogError(StringTable.ProfilesNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.GroupSceneNullMessage());
				return null;
			}
			Group g = new Group();
			FillGroup(ref g, Cloner.DeepCopy(e), f.Ratio, f.Tail);
			return g;
		}

		/// <summary>
		/// Aims the joint copies at anchor g, taking the length as the horizontal distance from f
		/// to g's centre, since Z is cleared before measuring.
		/// </summary>
		public static Group CreateGroup(List<Profile> e, Point2 f, Anchor g) {
			if (e == null) {
				Logger.LogError(StringTable.ProfilesNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.PointNullMessage());
				return null;
			}
			if (g == null) {
				Logger.LogError(StringTable.AnchorNullMessage());
				return null;
			}
			Group h = new Group();
			Vector j = g.Center - f;
			j.Z = 0d;
			FillGroup(ref h, Cloner.DeepCopy(e), GeometryExtensions3.Length(j), g);
			return h;
		}

		/// <summary>
		/// Chains one block per profile, each starting at the last extent of the previous block, or
		/// at the origin for the first. The first profile's Width is set to g + Depth − Scale,
		/// which puts boundary 0 at that X; AddExtents then places the first extent at X − Depth +
		/// Scale, which is exactly g. Every block also yields a joint copy in Overflow, turned to
		/// h's heading and moved from the group anchor onto h's centre.
		/// </summary>
		static void FillGroup(ref Group e, List<Profile> f, double g, Anchor h) {
			Point2 i = new Point2();
			for (int j = 0; j < f.Count; j++) {
				if (j == 0) f[j].Width = g + f[j].Depth - f[j].Marker.Scale;
				Block k = CreateSegment(f[j], i);
				e.Blocks.Add(k);
				if (j == 0) {
					// The group anchor is the first block's pivot object itself, so clearing Z
					// here also clears it on that pivot.
					e.Anchor = e.Blocks[0].Pivot;
					e.Anchor.Center.Z = 0d;
				}
				Point2 l = e.Anchor.Center, m = h.Center;
				double n = Math.Atan2(h.Dimensions.Y, h.Dimensions.X);
				// Passing the same pivot twice gives a zero angle, so the stretch factor is 1.
				Vector o = GetScaleVector(k.Pivot.Dimensions, k.Pivot, k.Pivot);
				e.Overflow.Add(CreateJointSegment(k, o, l, m, n));
				i = k.Extents[k.Extents.Count - 1];
			}
		}

		/// <summary>
		/// Builds the template strips with the configuration's pattern, then places copies around
		/// the scene. Profiles are not null-checked here, and AddStrips reads one profile per group
		/// row.
		/// </summary>
		public static Sheet CreateSheet(Scene e, Group f, Config2 g, List<Profile> h) {
			if (e == null) {
				Logger.LogError(StringTable.SheetSceneNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.GroupNullMessage());
				return null;
			}
			if (g == null) {
				Logger.LogError(StringTable.ConfigNullMessage());
				return null;
			}
			Sheet i = BuildSheet(e, f, h, g.Mode);
			PlaceStrips(ref i, e, g.Mode);
			return i;
		}

		/// <summary>
		/// Builds a Free-pattern sheet over a scene made from the anchors, with no displacement
		/// outline. The strips stay where they were built: each is added to its region's Footers
		/// and its models to Curves, without PlaceStrips.
		/// </summary>
		public static Sheet CreateSheet(List<Anchor> e, Group f, List<Profile> g) {
			if (e == null) {
				Logger.LogError(StringTable.AnchorsNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.GroupNullMessage());
				return null;
			}
			if (g == null) {
				Logger.LogError(StringTable.SheetProfilesNullMessage());
				return null;
			}
			Scene i = CreateScene(e, null);
			Sheet h = BuildSheet(i, f, g, PatternKind.Free);
			h.Regions.ForEach(c => c.Panels.ForEach(d => {
				c.Footers.Add(d);
				h.Curves.Add(d.Curve);
			}));
			return h;
		}

		/// <summary>
		/// Same as the anchor overload but on an existing scene. Its connectors are not read,
		/// because the Free pattern makes one strip per consecutive anchor pair.
		/// </summary>
		public static Sheet CreateSheet(Scene e, Group f, List<Profile> g) {
			if (e == null) {
				Logger.LogError(StringTable.SheetSceneNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.GroupNullMessage());
				return null;
			}
			if (g == null) {
				Logger.LogError(StringTable.SheetProfilesNullMessage());
				return null;
			}
			Sheet h = BuildSheet(e, f, g, PatternKind.Free);
			h.Regions.ForEach(c => c.Panels.ForEach(d => {
				c.Footers.Add(d);
				h.Curves.Add(d.Curve);
			}));
			return h;
		}

		/// <summary>
		/// Sets one row per Overflow entry, and FillGroup adds one entry per profile. Strips must
		/// exist before meshing, and both the meshes and the models need the joint blocks, hence
		/// this order.
		/// </summary>
		static Sheet BuildSheet(Scene e, Group f, List<Profile> g, PatternKind h) {
			Sheet i = new Sheet();
			i.Rows = f.Overflow.Count;
			AddStrips(ref i, f, e, h, g);
			BuildMeshes(ref i, g);
			BuildAllPanelModels(ref i);
			return i;
		}

		/// <summary>
		/// For each row, builds one strip per edge kind from the scene's anchors n and n + 1, with
		/// pin n (the point between them) as the middle. Scale is the row profile's Radius and
		/// Spacing its Toggle.Opacity. Corner-transition strips use pins n − 1 and n + 1, so their
		/// key must leave a pin on both sides.
		/// </summary>
		static void AddStrips(ref Sheet e, Group f, Scene g, PatternKind h, List<Profile> i) {
			Block j;
			for (int k = 0; k < e.Rows; k++) {
				j = f.Blocks[k];
				e.Regions.Add(new Region());
				foreach (KeyValuePair<int, EdgeKind> m in GetEdgeKinds(g, h)) {
					int n = m.Key;
					EdgeKind o = m.Value;
					Layout2 p = CreateStrip(g.Anchors[n], g.Pins[n], g.Anchors[n + 1], o, i[k].Radius, i[k].Toggle.Opacity);
					e.Regions[k].Panels.Add(p);
					if (p.Orientation == EdgeKind.SideAToCorner || p.Orientation == EdgeKind.CornerToSideB) AddCornerJoints(ref p, j, f.Anchor, g.Pins[n - 1], g.Pins[n + 1]);
					else AddStraightJoints(ref p, j, f.Anchor);
				}
				// Rounded and corner patterns build the mirrored kinds from the strips built
				// above, so CornerStart, SideAToCorner and CornerToSideB must exist or Find
				// returns null.
				if (h == PatternKind.Rounded || h == PatternKind.Corner) AddMirroredStrips(ref e, k, f);
			}
		}

		/// <summary>
		/// The local is passed by ref, but BuildPanelModels only sets members of the object, so the
		/// strip held in the list is updated.
		/// </summary>
		static void BuildAllPanelModels(ref Sheet e) {
			for (int f = 0; f < e.Rows; f++) {
				for (int g = 0; g < e.Regions[f].Panels.Count; g++) {
					Layout2 h = e.Regions[f].Panels[g];
					BuildPanelModels(ref h);
				}
			}
		}

		/// <summary>
		/// Adds the three kinds that are derived rather than built: Corner as a plain copy of
		/// CornerStart, and CornerToSideA and SideBToCorner as Y-mirrors of SideAToCorner and
		/// CornerToSideB.
		/// </summary>
		static void AddMirroredStrips(ref Sheet e, int f, Group g) {
			Layout2 h = Cloner.DeepCopy(e.Regions[f].Panels.Find(c => c.Orientation == EdgeKind.CornerStart));
			h.Orientation = EdgeKind.Corner;
			e.Regions[f].Panels.Add(h);
			Layout2 i = MirrorStrip(e.Regions[f].Panels.Find(c => c.Orientation == EdgeKind.SideAToCorner), EdgeKind.CornerToSideA);
			e.Regions[f].Panels.Add(i);
			Layout2 j = MirrorStrip(e.Regions[f].Panels.Find(c => c.Orientation == EdgeKind.CornerToSideB), EdgeKind.SideBToCorner);
			e.Regions[f].Panels.Add(j);
		}

		/// <summary>
		/// Chooses which edges become template strips, keyed by the index of each edge's first
		/// anchor. Rounded and Corner take the first index for each pairing of an anchor's
		/// connector with the next one's, wrapping to 0. Rectangular keeps only SideA and SideB,
		/// Circular gives one SideA, Free gives every edge, and other patterns give none. For
		/// example, connectors SideA, SideA, Corner, Corner, SideB give 0 SideA, 1 SideAToCorner, 2
		/// CornerStart and 3 CornerToSideB.
		/// </summary>
		static Dictionary<int, EdgeKind> GetEdgeKinds(Scene e, PatternKind f) {
			Dictionary<int, EdgeKind> g = new Dictionary<int, EdgeKind>();
			TurnKind h, i;
			if (f == PatternKind.Rounded || f == PatternKind.Corner) {
				for (int j = 0; j < e.Anchors.Count; j++) {
					h = e.Connectors[j];
					if (j == e.Anchors.Count - 1) i = e.Connectors[0];
					else i = e.Connectors[j + 1];
					if (!g.ContainsValue(EdgeKind.SideA) && h == TurnKind.SideA && i == TurnKind.SideA) g.Add(j, EdgeKind.SideA);
					if (!g.ContainsValue(EdgeKind.SideB) && h == TurnKind.SideB && i == TurnKind.SideB) g.Add(j, EdgeKind.SideB);
					if (!g.ContainsValue(EdgeKind.CornerStart) && h == TurnKind.Corner && i == TurnKind.Corner) g.Add(j, EdgeKind.CornerStart);
					if (!g.ContainsValue(EdgeKind.SideAToCorner) && h == TurnKind.SideA && i == TurnKind.Corner) g.Add(j, EdgeKind.SideAToCorner);
					if (!g.ContainsValue(EdgeKind.CornerToSideB) && h == TurnKind.Corner && i == TurnKind.SideB) g.Add(j, EdgeKind.CornerToSideB);
				}
			}
			if (f == PatternKind.Rectangular) {
				for (int k = 0; k < e.Anchors.Count; k++) {
					h = e.Connectors[k];
					if (k == e.Anchors.Count - 1) i = e.Connectors[0];
					else i = e.Connectors[k + 1];
					if (!g.ContainsValue(EdgeKind.SideA) && h == TurnKind.SideA && i == TurnKind.SideA) g.Add(k, EdgeKind.SideA);
					if (!g.ContainsValue(EdgeKind.SideB) && h == TurnKind.SideB && i == TurnKind.SideB) g.Add(k, EdgeKind.SideB);
				}
			}
			// Circular loops always give SideA at key 0.
			if (f == PatternKind.Circular) g.Add(0, EdgeKind.SideA);
			if (f == PatternKind.Free) {
				for (int l = 0; l < e.Anchors.Count - 1; l++) g.Add(l, EdgeKind.Free);
			}
			// Sorting by kind makes the strips get built in the enum's order rather than in loop
			// order.
			return g.OrderBy(c => c.Value).ToDictionary(c => c.Key, c => c.Value);
		}

		/// <summary>
		/// SideA, CornerStart, SideB and Free strips get an opening mesh using the row's profile;
		/// every other kind, including the mirrored ones, gets a plain mesh. Only the strip
		/// object's Margin is set, so the listed strip is updated.
		/// </summary>
		static void BuildMeshes(ref Sheet e, List<Profile> f) {
			for (int g = 0; g < e.Rows; g++) {
				for (int h = 0; h < e.Regions[g].Panels.Count; h++) {
					EdgeKind i = e.Regions[g].Panels[h].Orientation;
					Layout2 j = e.Regions[g].Panels[h];
					switch (i) {
						case EdgeKind.SideA:
						case EdgeKind.CornerStart:
						case EdgeKind.SideB:
						case EdgeKind.Free:
							BuildMeshWithOpening(ref j, f[g]);
							break;
						default:
							BuildMesh(ref j);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Places copies of each row's templates along the loop. For each anchor, the kind comes
		/// from its connector and the next one's, and k tracks the position within a run of Corner
		/// connectors, starting at −1 and reset after any other kind. Each copy is turned so its
		/// header direction meets the anchor's direction, then moved so its header centre lands on
		/// the anchor centre. Rectangular loops skip anchors where the connector changes.
		/// </summary>
		static void PlaceStrips(ref Sheet e, Scene f, PatternKind g) {
			for (int h = 0; h < e.Rows; h++) {
				TurnKind i, j;
				int k = -1;
				for (int l = 0; l < f.Anchors.Count; l++) {
					i = f.Connectors[l];
					if (l == f.Anchors.Count - 1) j = f.Connectors[0];
					else j = f.Connectors[l + 1];
					if (g != PatternKind.Rectangular || i == j) {
						EdgeKind q = GetEdgeKind(i, j, g, k);
						if (i == TurnKind.Corner) k++;
						else k = -1;
						Layout2 p = Cloner.DeepCopy(e.Regions[h].Panels.Find(c => c.Orientation == q));
						double m = GeometryExtensions3.DihedralAngle(p.Header.Dimensions, f.Anchors[l].Dimensions, Line2.ZAxis);
						Layout2 n = PlaceStrip(p, p.Header.Center, f.Anchors[l].Center, m);
						e.Regions[h].Footers.Add(n);
						e.Curves.Add(n.Curve);
					}
				}
			}
		}

		/// <summary>
		/// Picks the template kind for one anchor. The checks run in order and later ones win, so a
		/// Corner anchor followed by a side becomes a transition even when h is even. Inside a run
		/// of corners, C# gives −1 % 2 = −1, so the first corner is Corner, the second CornerStart,
		/// the third Corner and so on. Rectangular gives SideB for SideB connectors, and any other
		/// case keeps SideA.
		/// </summary>
		static EdgeKind GetEdgeKind(TurnKind e, TurnKind f, PatternKind g, int h) {
			EdgeKind i = EdgeKind.SideA;
			if (g == PatternKind.Rounded || g == PatternKind.Corner) {
				if (e == TurnKind.SideA && f == TurnKind.SideA) i = EdgeKind.SideA;
				if (e == TurnKind.SideB && f == TurnKind.SideB) i = EdgeKind.SideB;
				if (e == TurnKind.Corner && f == TurnKind.Corner) i = EdgeKind.Corner;
				if (e == TurnKind.Corner && h % 2 == 0) i = EdgeKind.CornerStart;
				if (e == TurnKind.SideA && f == TurnKind.Corner) i = EdgeKind.SideAToCorner;
				if (e == TurnKind.Corner && f == TurnKind.SideB) i = EdgeKind.CornerToSideB;
				if (e == TurnKind.SideB && f == TurnKind.Corner) i = EdgeKind.SideBToCorner;
				if (e == TurnKind.Corner && f == TurnKind.SideA) i = EdgeKind.CornerToSideA;
			}
			if (g == PatternKind.Rectangular && e == TurnKind.SideB) i = EdgeKind.SideB;
			return i;
		}

		/// <summary>
		/// Uses the given list as the scene's anchors without copying it and marks each anchor with
		/// a Custom connector; a null outline skips the nearest-pin search.
		/// </summary>
		public static Scene CreateScene(List<Anchor> e, Polyline f) {
			if (e == null) {
				Logger.LogError(StringTable.SceneAnchorsNullMessage());
				return null;
			}
			Scene g = new Scene {
				Anchors = e,
				Displacement = f
			};
			g.Anchors.ForEach(c => g.Connectors.Add(TurnKind.Custom));
			CompleteScene(ref g);
			return g;
		}

		/// <summary>
		/// Lays out anchors for the configured pattern, then takes the configuration's frame as the
		/// origin and its outline as the displacement for the nearest-pin search. Kinds without a
		/// case keep the new empty scene.
		/// </summary>
		public static Scene CreateScene(Config2 e) {
			if (e == null) {
				Logger.LogError(StringTable.PatternConfigNullMessage());
				return null;
			}
			Scene f = new Scene();
			switch (e.Mode) {
				case PatternKind.Circular:
					f = CreateCircularLoop(e);
					break;
				case PatternKind.Rectangular:
					f = CreateRectangularLoop(e);
					break;
				case PatternKind.Corner:
					f = CreateCornerLoop(e);
					break;
				case PatternKind.Rounded:
					f = CreateRoundedLoop(e);
					break;
				case PatternKind.Unsupported:
					f = CreateUnsupportedLoop(e);
					break;
			}
			f.Origin = e.Frame;
			f.Displacement = f.Origin.Offset;
			CompleteScene(ref f);
			return f;
		}

		/// <summary>
		/// Derives the scene's secondary data from its anchors: an outline through their centres,
		/// one pin between each consecutive pair, and Ridges as anchor, pin, anchor and so on. The
		/// anchors must be set first, and there must be at least one.
		/// </summary>
		static void CompleteScene(ref Scene e) {
			e.Outline = CreateOutline(e.Anchors);
			e.Pins = GetMidpoints(e.Anchors);
			e.Ridges = Interleave(e.Anchors, e.Pins);
			if (e.Displacement != null) FindNearestPin(ref e);
		}

		/// <summary>
		/// Returns one pin per consecutive anchor pair, Count − 1 in all, with no pin from the last
		/// anchor back to the first. Each pin sits at the midpoint of the two centres at Z 0 and
		/// takes the mean of their directions; for example, (1, 0) and (0, 1) give (0.5, 0.5).
		/// </summary>
		static List<Anchor> GetMidpoints(List<Anchor> e) {
			List<Anchor> f = new List<Anchor>();
			Vector k, o;
			double g, h, i, j;
			for (int l = 0; l < e.Count - 1; l++) {
				k = e[l].Dimensions;
				CurveExtensions2.Normalize(k);
				o = e[l + 1].Dimensions;
				CurveExtensions2.Normalize(o);
				g = e[l + 1].Center.X - e[l].Center.X;
				h = e[l + 1].Center.Y - e[l].Center.Y;
				i = (o.X + k.X) / 2d;
				j = (o.Y + k.Y) / 2d;
				Point2 m = CurveFactory.CreatePoint(e[l].Center.X + g / 2d, e[l].Center.Y + h / 2d, 0d);
				Vector n = CurveFactory.CreateVector(i, j, 0d);
				f.Add(CreateNode(m, n));
			}
			return f;
		}

		/// <summary>
		/// Alternates anchors and pins and ends with the last anchor, giving 2n − 1 entries for n
		/// anchors; there must be at least n − 1 pins.
		/// </summary>
		static List<Anchor> Interleave(List<Anchor> e, List<Anchor> f) {
			List<Anchor> g = new List<Anchor>();
			for (int h = 0; h < e.Count - 1; h++) {
				g.Add(e[h]);
				g.Add(f[h]);
			}
			g.Add(e[e.Count - 1]);
			return g;
		}

		/// <summary>
		/// Finds the pin whose centre lies closest to the displacement polyline. Extent gets the
		/// closest point on the polyline, Ratio the distance and Tail the pin; the strict
		/// comparison keeps the earliest pin on ties.
		/// </summary>
		static void FindNearestPin(ref Scene e) {
			double f = double.PositiveInfinity;
			int h = 0;
			Point2 i = new Point2();
			for (int j = 0; j < e.Pins.Count; j++) {
				Point2 k = GeometryExtensions3.ClosestPoint(e.Displacement, e.Pins[j].Center);
				double l = GeometryExtensions3.Distance(k, e.Pins[j].Center);
				if (l < f) {
					i = k;
					f = l;
					h = j;
				}
			}
			e.Extent = i;
			e.Ratio = f;
			e.Tail = e.Pins[h];
		}

		static Polyline CreateOutline(List<Anchor> e) => CurveFactory.CreatePolyline(e.Select(c => c.Center).ToList());

		public static Scene CreateCircularLoop(Config2 e) {
			if (e == null) {
				Logger.LogError(StringTable.PatternConfigNullMessage());
				return null;
			}
			Scene f = new Scene();
			FillCircular(ref f, e.Pitch, e.MinX);
			return f;
		}

		/// <summary>
		/// Splits a circle of radius f into h = floor(2πf / g) equal steps of 2π / h and places h +
		/// 1 anchors, the last one back at angle 2π over the first. For example, Pitch 100 and MinX
		/// 7.5 give 83 steps and 84 anchors. Directions point outward with length f, and every
		/// connector is SideA.
		/// </summary>
		static void FillCircular(ref Scene e, double f, double g) {
			e.Anchors = new List<Anchor>();
			int h = (int)Math.Floor(Math.PI * f * 2d / g);
			double i = 6.283185307179586 / h;
			bool j = false;
			e.Anchors = CreateArcNodes(0d, 0d, i, 0d, f, h, j, 1d);
			TurnKind k = TurnKind.SideA;
			for (int l = 0; l < e.Anchors.Count; l++) e.Connectors.Add(k);
		}

		public static Scene CreateRoundedLoop(Config2 e) {
			if (e == null) {
				Logger.LogError(StringTable.RoundedConfigNullMessage());
				return null;
			}
			Scene f = new Scene();
			FillRounded(ref f, e.Bias, e.Threshold, e.MinY, e.MinZ, e.MaxY, e.MaxZ, e.MaxX, e.Steps, e.MinX, e.Gain);
			return f;
		}

		/// <summary>
		/// Builds a rounded rectangle from eight arcs laid counter-clockwise from the right side.
		/// Side arcs have radius i and centres (±q, 0), end arcs have radius k and centres (0, ±t),
		/// and corner arcs have radius l, centred at u and its mirrors. Side and end arcs step by
		/// the angle spanning a chord of n; each corner arc is split into m steps plus a margin of
		/// o steps at each end. Connectors are SideA on the sides, SideB on the ends and Corner on
		/// the corners.
		/// </summary>
		static void FillRounded(ref Scene e, double f, double g, double h, double i, double j, double k, double l, int m, double n, double o) {
			e.Anchors = new List<Anchor>();
			double q = g / 2d + h - i;
			double r = 0d;
			double s = 0d;
			double t = f / 2d + j - k;
			// u lies at distance i − l from the side centre and k − l from the end centre, so a
			// circle of radius l there touches both arcs from inside.
			Point2 u = IntersectCircles(q, r, i - l, s, t, k - l);
			double v = u.X;
			double x = u.Y;
			// y is the full angle of a side arc: twice the angle of u as seen from the side
			// centre, because the arc is symmetric about the X axis. ab is the same measure for
			// the end arcs about the Y axis.
			double y = 2d * Math.Atan(x / (v - q));
			// This is the angle whose chord at radius i is n; for example, n = 7.5 and i = 240
			// give about 0.03125 rad. aa is how many whole steps fit in y.
			double z = 2d * Math.Asin(n / 2d / i);
			int aa = (int)Math.Floor(y / z);
			double ab = 2d * Math.Atan(v / (x - t));
			double ac = 2d * Math.Asin(n / 2d / k);
			int af = (int)Math.Floor(ab / ac);
			Vector ag = CurveFactory.CreateVector(v, x - t, 0d);
			// The corner step divides the angle between the directions from the two centres toward
			// u among Steps steps plus Gain at each end.
			double ah = GeometryExtensions3.ArcAngle(CurveFactory.CreateVector(v - q, x, 0d), ag) / (m + 2d * o);
			double ai = 1d;
			double aj = 1d;
			double ak = 1d;
			int al = 1;
			bool am = false;
			TurnKind an = TurnKind.SideA;
			for (int ap = 0; ap < 8; ap++) {
				switch (ap) {
					case 0:
						v = q;
						x = 0d;
						ai = z;
						al = aa;
						// A start angle of −count × step / 2 spreads the right side's anchors
						// symmetrically about angle 0.
						aj = al * ai / -2d;
						ak = i;
						am = false;
						an = TurnKind.SideA;
						break;
					case 1:
						v = u.X;
						x = u.Y;
						ai = ah;
						// The corner arc starts at y / 2, where the side arc's span ends, because
						// the two touching circles share their normal at u's direction.
						aj = y / 2d;
						ak = l;
						al = m;
						am = true;
						an = TurnKind.Corner;
						break;
					case 2:
						v = 0d;
						x = t;
						ai = ac;
						al = af;
						aj = Math.PI / 2d - al * ai / 2d;
						ak = k;
						am = false;
						an = TurnKind.SideB;
						break;
					case 3:
						v = -u.X;
						x = u.Y;
						ai = ah;
						aj = Math.PI / 2d + ab / 2d;
						ak = l;
						al = m;
						am = true;
						an = TurnKind.Corner;
						break;
					case 4:
						v = -q;
						x = 0d;
						ai = z;
						al = aa;
						aj = Math.PI - al * ai / 2d;
						ak = i;
						am = false;
						an = TurnKind.SideA;
						break;
					case 5:
						v = -u.X;
						x = -u.Y;
						ai = ah;
						aj = Math.PI + y / 2d;
						ak = l;
						al = m;
						am = true;
						an = TurnKind.Corner;
						break;
					case 6:
						v = 0d;
						x = -t;
						ai = ac;
						al = af;
						aj = 3d * Math.PI / 2d - al * ai / 2d;
						ak = k;
						am = false;
						an = TurnKind.SideB;
						break;
					case 7:
						v = u.X;
						x = -u.Y;
						ai = ah;
						aj = 3d * Math.PI / 2d + ab / 2d;
						ak = l;
						al = m;
						am = true;
						an = TurnKind.Corner;
						break;
				}
				List<Anchor> aq = CreateArcNodes(v, x, ai, aj, ak, al, am, o);
				for (int ar = 0; ar < aq.Count; ar++) {
					e.Anchors.Add(aq[ar]);
					e.Connectors.Add(an);
				}
			}
		}

		/// <summary>
		/// Places j + 1 anchors on a circle of radius i around (e, f), at angles h + g·r for r = 0
		/// to j; when k is set, every angle is shifted by g·l. Directions point outward with length
		/// i. For example, centre (0, 0), step π/2, start 0, radius 1 and j = 4 give angles 0, π/2,
		/// π, 3π/2 and 2π, the last coinciding with the first.
		/// </summary>
		static List<Anchor> CreateArcNodes(double e, double f, double g, double h, double i, int j, bool k, double l) {
			List<Anchor> m = new List<Anchor>();
			for (int r = 0; r <= j; r++) {
				double n, o, p, q;
				if (k) {
					double u = g * l;
					if (r == 0) {
						n = e + i * Math.Cos(h + u);
						o = f + i * Math.Sin(h + u);
						p = i * Math.Cos(h + u);
						q = i * Math.Sin(h + u);
					}
					else {
						n = e + i * Math.Cos(h + (g * r + u));
						o = f + i * Math.Sin(h + (g * r + u));
						p = i * Math.Cos(h + (g * r + u));
						q = i * Math.Sin(h + (g * r + u));
					}
				}
				else {
					n = e + i * Math.Cos(h + g * r);
					o = f + i * Math.Sin(h + g * r);
					p = i * Math.Cos(h + g * r);
					q = i * Math.Sin(h + g * r);
				}
				Point2 v = CurveFactory.CreatePoint(n, o, 0d);
				Vector s = CurveFactory.CreateVector(p, q, 0d);
				Anchor t = CreateNode(v, s);
				m.Add(t);
			}
			return m;
		}

		/// <summary>
		/// Returns an intersection of the circle at (e, f) with radius g and the circle at (h, i)
		/// with radius j. m is the distance from the first centre along the centre line, p is the
		/// half chord, and the point lies left of the line from the first centre to the second. For
		/// example, (0, 0) with r 5 and (6, 0) with r 5 give m = 3, p = 4 and the point (3, 4).
		/// </summary>
		static Point2 IntersectCircles(double e, double f, double g, double h, double i, double j) {
			Point2 k = new Point2();
			double l = Math.Sqrt((h - e) * (h - e) + (i - f) * (i - f));
			// Equal radii about the same centre leave the point at its default value, and circles
			// that do not meet make the square root NaN.
			if (g != j || l != 0d) {
				double m = (g * g - j * j + l * l) / (2d * l);
				double n, o;
				double p = Math.Sqrt(g * g - m * m);
				double q = m / l;
				n = e + q * (h - e);
				o = f + q * (i - f);
				k.X = n - p * (i - f) / l;
				k.Y = o + p * (h - e) / l;
			}
			return k;
		}

		public static Scene CreateRectangularLoop(Config2 e) {
			if (e == null) {
				Logger.LogError(StringTable.RectangularConfigNullMessage());
				return null;
			}
			Scene f = new Scene();
			FillRectangular(ref f, e.Bias, e.Threshold, e.MaxY, e.MinX, e.MinY);
			return f;
		}

		/// <summary>
		/// Lays four straight sides counter-clockwise from the right one: SideA sides at X = ±(g +
		/// j) / 2 and SideB sides at Y = ±(f + h) / 2. Each side gets the largest even number of
		/// equal segments no shorter than i, with an anchor at every segment end, so each corner
		/// point appears once per side. Directions are outward unit normals. For example, f = 90, h
		/// = 7.8 and i = 7.5 give 12 segments of 8.15.
		/// </summary>
		static void FillRectangular(ref Scene e, double f, double g, double h, double i, double j) {
			int k = (int)(Math.Floor((f + h) / 2d / i) * 2d);
			int l = (int)(Math.Floor((g + j) / 2d / i) * 2d);
			e.Anchors = new List<Anchor>();
			double m, n, o, p, q, r;
			Vector t = new Vector();
			Anchor u = new Anchor();
			TurnKind v = TurnKind.SideA;
			for (int x = 0; x < 4; x++) if (x % 2 == 0) {
					v = TurnKind.SideA;
					m = (f + h) / k;
					for (int y = 0; y <= k; y++) {
						e.Connectors.Add(v);
						if (x == 0) {
							double aa = k * m / -2d;
							o = (g + j) / 2d;
							p = aa + m * y;
							q = 1d;
							r = 0d;
						}
						else {
							double ab = k * m / 2d;
							o = -((g + j) / 2d);
							p = ab - m * y;
							q = -1d;
							r = 0d;
						}
						Point2 ac = CurveFactory.CreatePoint(o, p, 0d);
						t = CurveFactory.CreateVector(q, r, 0d);
						u = CreateNode(ac, t);
						e.Anchors.Add(u);
					}
				}
				else {
					v = TurnKind.SideB;
					m = (g + j) / l;
					n = l * m / 2d;
					for (int z = 0; z <= l; z++) {
						e.Connectors.Add(v);
						if (x == 1) {
							o = n - m * z;
							p = (f + h) / 2d;
							q = 0d;
							r = 1d;
						}
						else {
							o = -n + m * z;
							p = -((f + h) / 2d);
							q = 0d;
							r = -1d;
						}
						Point2 ag = CurveFactory.CreatePoint(o, p, 0d);
						t = CurveFactory.CreateVector(q, r, 0d);
						u = CreateNode(ag, t);
						e.Anchors.Add(u);
					}
				}
		}

		public static Scene CreateCornerLoop(Config2 e) {
			if (e == null) {
				Logger.LogError(StringTable.CornerConfigNullMessage());
				return null;
			}
			Scene f = new Scene();
			FillCorner(ref f, e.Bias, e.Threshold, e.MaxY, e.MinY, e.MaxX, e.MinX, e.Steps);
			return f;
		}

		/// <summary>
		/// Like the rectangular layout, but with rounded corners of radius j. Sides are shortened
		/// by j at each end and use the fixed spacing k, centred on the side. Sections 1, 3, 5 and
		/// 7 each add l + 1 Corner anchors, and the sections run counter-clockwise from the right
		/// side.
		/// </summary>
		static void FillCorner(ref Scene e, double f, double g, double h, double i, double j, double k, int l) {
			int m = (int)(Math.Floor(((f + h) / 2d - j) / k) * 2d);
			int n = (int)(Math.Floor(((g + i) / 2d - j) / k) * 2d);
			e.Anchors = new List<Anchor>();
			// The quarter turn is cut into l + 1 sectors of width o, with anchors at the sector
			// midpoints at radius p = j / cos(o / 2). That makes the line between neighbouring
			// anchors touch the circle of radius j; for example, Steps 7 gives o = π/16.
			double o = 1.5707963267948966 / (l + 1);
			double p = j / Math.Cos(o / 2d);
			Vector x = new Vector();
			Anchor z = new Anchor();
			double q, r, s, t, u;
			TurnKind aa = TurnKind.SideA;
			for (int ag = 0; ag < 8; ag++) if (ag == 0 || ag == 4) {
						aa = TurnKind.SideA;
						for (int ah = 0; ah <= m; ah++) {
							e.Connectors.Add(aa);
							if (ag == 0) {
								double ak = m * k / -2d;
								r = (g + i) / 2d;
								s = ak + k * ah;
								t = 1d;
								u = 0d;
							}
							else {
								double al = m * k / 2d;
								r = -((g + i) / 2d);
								s = al - k * ah;
								t = -1d;
								u = 0d;
							}
							Point2 am = CurveFactory.CreatePoint(r, s, 0d);
							x = CurveFactory.CreateVector(t, u, 0d);
							z = CreateNode(am, x);
							e.Anchors.Add(z);
						}
					}
					else if (ag == 2 || ag == 6) {
						aa = TurnKind.SideB;
						q = n * k / 2d;
						for (int ai = 0; ai <= n; ai++) {
							e.Connectors.Add(aa);
							if (ag == 2) {
								r = q - k * ai;
								s = (f + h) / 2d;
								t = 0d;
								u = 1d;
							}
							else {
								r = -q + k * ai;
								s = -((f + h) / 2d);
								t = 0d;
								u = -1d;
							}
							Point2 an = CurveFactory.CreatePoint(r, s, 0d);
							x = CurveFactory.CreateVector(t, u, 0d);
							z = CreateNode(an, x);
							e.Anchors.Add(z);
						}
					}
					else {
						aa = TurnKind.Corner;
						// The corner centre is inset by j from both side lines. Sections 3, 5 and
						// 7 flip its signs and start a further quarter turn each, giving the
						// upper-left, lower-left and lower-right corners.
						double af = (g + i) / 2d - j;
						double ag2 = (f + h) / 2d - j;
						double ah2 = 0d;
						if (ag == 3) {
							af = -af;
							ah2 = Math.PI / 2d;
						}
						if (ag == 5) {
							ag2 = -ag2;
							af = -af;
							ah2 = Math.PI;
						}
						if (ag == 7) {
							ag2 = -1d * ag2;
							ah2 = 3d * Math.PI / 2d;
						}
						for (int ai2 = 0; ai2 <= l; ai2++) {
							e.Connectors.Add(aa);
							if (ai2 == 0) {
								r = af + p * Math.Cos(ah2 + o / 2d);
								s = ag2 + p * Math.Sin(ah2 + o / 2d);
								t = p * Math.Cos(ah2 + o / 2d);
								u = p * Math.Sin(ah2 + o / 2d);
							}
							else {
								r = af + p * Math.Cos(ah2 + (o * ai2 + o / 2d));
								s = ag2 + p * Math.Sin(ah2 + (o * ai2 + o / 2d));
								t = p * Math.Cos(ah2 + (o * ai2 + o / 2d));
								u = p * Math.Sin(ah2 + (o * ai2 + o / 2d));
							}
							Point2 an2 = CurveFactory.CreatePoint(r, s, 0d);
							x = CurveFactory.CreateVector(t, u, 0d);
							z = CreateNode(an2, x);
							e.Anchors.Add(z);
						}
					}
		}

		/// <summary>
		/// Builds a stepped block from a profile, starting at f's X and Z; its Y is not used.
		/// Boundaries come first because the extents are derived from them, then the pivot from the
		/// first two extents and a polyline through all extents.
		/// </summary>
		public static Block CreateSegment(Profile e, Point2 f) {
			if (e == null) {
				Logger.LogError(StringTable.ProfileNullMessage());
				return null;
			}
			if (f == null) {
				Logger.LogError(StringTable.SegmentOriginNullMessage());
				return null;
			}
			Block g = new Block();
			AddBoundaries(ref g, e, f.X, f.Z);
			AddExtents(ref g, e);
			g.Pivot = GetPivot(g.Extents);
			g.Translation = CurveFactory.CreatePolyline(g.Extents);
			return g;
		}

		/// <summary>
		/// Returns a copy of block e scaled by f about g, turned by angle i around Z about g, then
		/// moved by h − g. Scaling and turning about g keep g fixed, so the translation lands it
		/// exactly on h. On a null argument it logs and returns e itself rather than a copy.
		/// </summary>
		public static Block CreateJointSegment(Block e, Vector f, Point2 g, Point2 h, double i) {
			if (e == null) {
				Logger.LogError(StringTable.BlockNullMessage());
				return e;
			}
			if (f == null) {
				Logger.LogError(StringTable.ScaleVectorNullMessage());
				return e;
			}
			if (g == null) {
				Logger.LogError(StringTable.BasePointNullMessage());
				return e;
			}
			if (h == null) {
				Logger.LogError(StringTable.TargetPointNullMessage());
				return e;
			}
			Block j = Cloner.DeepCopy(e);
			Transform2 k = CurveFactory.CreateScaling(g, f);
			Transform2 l = CurveFactory.CreateRotation(g, Vector.UnitZ, i);
			Transform2 m = CurveFactory.CreateTranslation(h - g);
			TransformBlock(ref j, k);
			TransformBlock(ref j, l);
			TransformBlock(ref j, m);
			return j;
		}

		/// <summary>
		/// Copy with Y negated on every extent and boundary; the polyline is pointed at the
		/// mirrored extents and the pivot is recomputed from them.
		/// </summary>
		static Block MirrorBlock(Block e) {
			Block f = Cloner.DeepCopy(e);
			double g, h, i;
			for (int j = 0; j < f.Extents.Count; j++) {
				g = f.Extents[j].X;
				h = -f.Extents[j].Y;
				i = f.Extents[j].Z;
				f.Extents[j] = CurveFactory.CreatePoint(g, h, i);
			}
			for (int k = 0; k < f.Boundaries.Count; k++) {
				g = f.Boundaries[k].X;
				h = -f.Boundaries[k].Y;
				i = f.Boundaries[k].Z;
				f.Boundaries[k] = CurveFactory.CreatePoint(g, h, i);
			}
			f.Translation.Points = f.Extents;
			f.Pivot = GetPivot(f.Extents);
			return f;
		}

		/// <summary>
		/// Adds Segments boundary points with Y 0. The first sits at (Width + g, Height + h); each
		/// later point moves Depth in X and rises by Length plus Depth times (previous Z + Length)
		/// / previous X. For example, Width 5, Height 1, Depth 0.8 and Length 0.09 from the origin
		/// give (5, 0, 1) and then (5.8, 0, 1.2644). An enabled retry policy needs Retries ≥ 1,
		/// because its row reads the previous boundary.
		/// </summary>
		static void AddBoundaries(ref Block e, Profile f, double g, double h) {
			double i, j;
			for (int k = 0; k < f.Segments; k++) {
				double l = 0d;
				double m = 0d;
				double n = 0d;
				Point2 o;
				// In the retry row, X is the previous X less (Upper − Scale), plus Upper,
				// Multiplier and Ceiling. Z starts from the previous Z raised by Lower − Offset
				// and then follows the slope rule.
				if (f.Status.Enabled && k == f.Status.Retries) {
					double p = f.Marker.Upper - f.Marker.Scale;
					double q = f.Marker.Lower - f.Marker.Offset;
					i = e.Boundaries[k - 1].X - p;
					j = e.Boundaries[k - 1].Z + q;
					l = i + f.Marker.Upper + f.Status.Multiplier + f.Marker.Ceiling;
					n = j + f.Length + f.Depth * ((j + f.Length) / i);
				}
				else if (f.Status.Enabled && k == f.Status.Retries + 1) {
					// The row after the retry row advances X by 3·Depth + Multiplier − Scale and
					// rises by the slope rule over that step.
					double r = 2d * f.Depth + f.Status.Multiplier + f.Depth - f.Marker.Scale;
					l = e.Boundaries[k - 1].X + r;
					n = e.Boundaries[k - 1].Z + f.Length + r * ((e.Boundaries[k - 1].Z + f.Length) / e.Boundaries[k - 1].X);
				}
				else if (k == 0) {
					l = f.Width + g;
					n = f.Height + h;
				}
				else {
					l = e.Boundaries[k - 1].X + f.Depth;
					n = e.Boundaries[k - 1].Z + f.Length + f.Depth * ((e.Boundaries[k - 1].Z + f.Length) / e.Boundaries[k - 1].X);
				}
				// A positive Tilt snaps Z to the nearest multiple of Tilt; for example, Tilt 0.25
				// turns 1.2644 into 1.25. Math.Round sends exact halves to the even multiple.
				if (f.Tilt > 0d) n = Math.Round(n / f.Tilt) * f.Tilt;
				o = CurveFactory.CreatePoint(l, m, n);
				e.Boundaries.Add(o);
			}
		}

		/// <summary>
		/// Turns each boundary into two extent points at Z − Offset, one at X − Depth + Scale and
		/// one at X + Scale, giving a stepped outline; the running X in g carries over between
		/// rows. For example, boundary (5, 0, 1) gives X values 4.2 + Scale and 5 + Scale. The
		/// retry row and the row after it add four points each instead.
		/// </summary>
		static void AddExtents(ref Block e, Profile f) {
			double g = 0d;
			double h = 0d;
			double i = 0d;
			Point2 j;
			// The retry row starts at the running X, 0.1 above the previous boundary's Z − Offset.
			// It steps Multiplier along X, drops to this boundary's Z − Floor, and runs 3·Depth
			// further.
			for (int k = 0; k < e.Boundaries.Count; k++) if (f.Status.Enabled && k == f.Status.Retries) {
						i = e.Boundaries[k - 1].Z - f.Marker.Offset + 0.1;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						g += f.Status.Multiplier;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						i = e.Boundaries[k].Z - f.Marker.Floor;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						g += 3d * f.Depth;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
					}
					else if (f.Status.Enabled && k == f.Status.Retries + 1) {
						// The row after rises Angle above this boundary's Z − Offset, steps
						// Multiplier, drops to Z − Offset, and jumps to the boundary's X + Scale,
						// rejoining the normal pattern.
						i = e.Boundaries[k].Z - f.Marker.Offset + f.Angle;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						g += f.Status.Multiplier;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						i = e.Boundaries[k].Z - f.Marker.Offset;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
						g = e.Boundaries[k].X + f.Marker.Scale;
						j = CurveFactory.CreatePoint(g, h, i);
						e.Extents.Add(j);
					}
					else {
						for (int l = 0; l < 2; l++) {
							if (l == 0) {
								i = e.Boundaries[k].Z - f.Marker.Offset;
								g = e.Boundaries[k].X - f.Depth + f.Marker.Scale;
							}
							else g = e.Boundaries[k].X + f.Marker.Scale;
							j = CurveFactory.CreatePoint(g, h, i);
							e.Extents.Add(j);
						}
					}
		}

		/// <summary>
		/// The pivot sits at the first extent and points toward the second, flattened to XY by
		/// CreateNode; it needs at least two extents.
		/// </summary>
		static Anchor GetPivot(List<Point2> e) => CreateNode(e[0], e[1] - e[0]);

		/// <summary>
		/// Applies f to the extents and boundaries as new lists, points the polyline at the new
		/// extents list, and recomputes the pivot so it follows the moved points. Null arguments
		/// are logged and leave the block unchanged.
		/// </summary>
		static void TransformBlock(ref Block e, Transform2 f) {
			if (e == null) {
				Logger.LogError(StringTable.BlockNullMessage());
				return;
			}
			if (f == null) {
				Logger.LogError(StringTable.TransformNullMessage());
				return;
			}
			e.Extents = e.Extents.Select(c => CurveExtensions2.TransformBy(c, f)).ToList();
			e.Boundaries = e.Boundaries.Select(c => CurveExtensions2.TransformBy(c, f)).ToList();
			e.Translation.Points = e.Extents;
			e.Envelope = CurveExtensions2.TransformBy(e.Envelope, f);
			e.Pivot = GetPivot(e.Extents);
		}

		/// <summary>
		/// Default display: hidden, Priority 10, and Opacity 1.2 scaled by e. Opacity serves as the
		/// strip Spacing and the opening width, and Priority as the opening start when the retry
		/// policy is off.
		/// </summary>
		public static Display CreateDisplay(double e = 1d) => new Display {
			Visible = false,
			Priority = 10,
			Opacity = 1.2 * e
		};

		public static Display CreateDisplay(bool e = false, int f = 10, double g = 1.2) => new Display {
			Visible = e,
			Priority = f,
			Opacity = g
		};
	}
}
