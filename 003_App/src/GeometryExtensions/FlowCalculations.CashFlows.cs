/*
 * Extension methods that turn geometry bodies, leaves and filters into polylines, positions,
 * surfaces and stacked shapes, and compare bodies for equivalence. Positions start at the
 * CompositeBody overload of xcacddcd8938209c9 and go through ToPosition. ToPosition uses dynamic
 * dispatch to reach the overload for each leaf's or filter's runtime type, and ends at the
 * EntryList overload, which builds one holding per entry. BuildTree chains BuildTransform,
 * BuildBaseTransform and BuildNodes to place style curves along a body's curve. Many methods log
 * an error and return null, zero or an empty list on missing input instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Charting.Panels;
using Geometry.Model;
using Charting.Filters;
using Geometry;
using App.Portfolio;
using Contouring.Text;
using Aggregation;
using Portfolio2;
using Charting.Layout;
using App.Core;
using ObjectComparison;
using Chains;
using Diagnostics2;


namespace GeometryExtensions {
		
	public static partial class FlowCalculations {

		public static List<Polyline> ToCashFlows(this CompositeBody k) {
			if  (k == null) {
				Logger.LogError(StringTable.NullCompositeMessage());
				return [];
			}
			// Each resolved boundary element is cast with as, so an element that is not a Polyline
			// becomes a null entry in the list rather than being dropped.
			var lt1_ = GeometryExtensions3.ResolveElements(k.Boundary)
				.Select((x) => (x as Polyline)!)
				.ToList();
			return lt1_;
		}
		public static List<Polyline> ToCashFlows(this Leaf k) {
			if  (k == null) {
				Logger.LogError(StringTable.NullLeafMessage());
				return [];
			}
			// Same resolution and cast as the CompositeBody overload, applied to the leaf's
			// Outline.
			var lt1_ = GeometryExtensions3.ResolveElements(k.Outline)
				.Select((x) => (x as Polyline)!)
				.ToList();
			return lt1_;
		}

		public static List<ItemGroup> ToInstruments(this List<IResettable> k) {
			// Reassigning k only replaces the local reference, so the caller's variable still
			// points to its own list. Each item kept by the type filter is cast to ItemGroup
			// below.
			k = Cloner.FilterByType(k, typeof(ItemGroup));
			var lt1_ = new List<ItemGroup>();
			foreach (var item in k)
				lt1_.Add((item as ItemGroup)!);
			return lt1_;
		}
		public static double ComputeValue(this LegLinks k) {
			// Delegates to the linked leg only when ReportIfNull returns false for k; otherwise
			// the value is 0.
			if (!ReportIfNull(k, StringTable.GetString1(), StringTable.ValueContextName()))
				return k.LinkedLeg.ComputeValue();
			return 0;
		}
		public static double ComputeValue(this DetailedElement k) {
			if (ReportIfNull(k, StringTable.GetString1(), StringTable.ValueContextName()))
				return 0;
			// Only elements whose last namespace segment matches the supported name are valued;
			// any other element logs an error and gives 0.
			if (k.GetLastNamespaceSegment() == StringTable.SupportedNamespaceName())
				return Math.Max(5 * k.BaseValue, 0.09) + k.BaseValue + k.ComputeRate();
			Logger.LogError(StringTable.UnsupportedElementMessage());
			return 0;
		}

		/// <summary>
		/// Builds one combined position for a composite: each leaf contributes its own position,
		/// and the filter is positioned over the part of the perimeter the leaves do not cover.
		/// Boundary and Filter must both be set.
		/// </summary>
		public static Portfolio3? xcacddcd8938209c9(this CompositeBody k) {
			if (k == null) {
				Logger.LogError(StringTable.NullCompositePositionMessage());
				return null;
			}
			if (k.Boundary == null) {
				Logger.LogError(StringTable.MissingBoundaryMessage());
				return null;
			}
			if (k.Filter == null) {
				Logger.LogError(StringTable.MissingFilterMessage());
				return null;
			}
			double l = 0;
			var lt_ = new List<Portfolio3>();
			foreach (var x in k.Leaves) {
				var x1 = x.ToPosition();
				// A single leaf that cannot be positioned makes the whole composite result null,
				// discarding positions already collected.
				if (x1 == null) return null;
				lt_.Add(x1);
				l += NodeAccess.GetLength(x);
			}

			// The filter gets the leftover length: a perimeter of 10 with leaves of length 3 and 2
			// positions the filter over 5.
			lt_.Add(k.Filter.ToPosition(GeometryExtensions3.Perimeter(k.Boundary, 1e-6) - l));

			return Aggregator.CombineRecords(lt_, null);
		}
		/// <summary>
		/// Returns an empty position for any OriginOnly, including null, without logging.
		/// </summary>
		public static Portfolio3? xcacddcd8938209c9(this OriginOnly k) => new Portfolio3();
		public static Portfolio3? xcacddcd8938209c9(this OriginFilter k) {
			if (k == null) {
				Logger.LogError(StringTable.NullTargetMessage());
				return null;
			}
			if (k.Origin == null) {
				Logger.LogError(StringTable.MissingOriginMessage());
				return null;
			}
			// The filter is positioned through ToPosition with a length, and the only
			// xcacddcd8938209c9 overload taking a length is the EntryList one, which the dynamic
			// call must find.
			if (!(k.Filter is EntryList)) {
				Logger.LogError(StringTable.InvalidFilterMessage());
				return null;
			}
			// The full perimeter of Origin, at tolerance 1e-6, is the length handed to the filter.
			var x = k.Filter.ToPosition(
					GeometryExtensions3.Perimeter(k.Origin, 1e-6)
					);

			return x;
		}
		public static Portfolio3? xcacddcd8938209c9(this FilteredTarget k) {
			if (k == null) {
				Logger.LogError(StringTable.NullTargetMessage());
				return null;
			}
			if (k.Target == null) {
				Logger.LogError(StringTable.MissingOriginMessage());
				return null;
			}
			// Same EntryList requirement as the OriginFilter overload; the length here is the
			// Target's perimeter.
			if (!(k.Filter is EntryList)) {
				Logger.LogError(StringTable.InvalidFilterMessage());
				return null;
			}
			var x = k.Filter.ToPosition(
					GeometryExtensions3.Perimeter(k.Target, 1e-6)
					);
			return x;
		}

		/// <summary>
		/// Spreads a length l over the entries, turning each entry into one holding whose bands
		/// scale with l. Returns null, without logging, when k is null.
		/// </summary>
		public static Portfolio3? xcacddcd8938209c9(this EntryList k, double l) {
			if (k == null) return null;
			var lt_ = new Portfolio3();

			foreach (var x in k.Entries) {
				// With l = 5, Weight 0.4 and Point.Factor 2, the bands are upper 2, middle 5 and
				// lower 4.
				var y = new OscillatorSettings {
					Source = x.Point,
					UpperBand = l * x.Weight,
					MiddleBand = l,
					LowerBand = x.Point.Factor * l * x.Weight,
					Period = 1
				};
				lt_.Holdings.Add(y);
			}
			return lt_;
		}

		public static Portfolio3? ToPosition(this Leaf k) {
			// Dynamic dispatch picks the xcacddcd8938209c9 overload matching k's runtime type; if
			// none matches, the runtime binder throws instead of returning null.
			return xcacddcd8938209c9((dynamic)k);
		}
		public static Portfolio3? ToPosition(this Label2 k, double l) {
			// Same run-time dispatch, forwarding the length l; the filter branches above reach
			// their EntryList positions through here.
			return xcacddcd8938209c9((dynamic)k, l);
		}
		public static Curve3? GetRate(this BodyBase k) {
			return k?.Curve;
		}
		public static Surface? GetSchedule(this CompositeBody k) {
			// A surface exists only when the Boundary is a Group with a BaseCurve; otherwise the
			// result is null.
			Curve3? s = (k?.Boundary as Group)?.BaseCurve;
			if (s == null) return null;
			// Leaves without a curve are skipped; the remaining curves are combined with the base
			// curve at tolerance 1e-6.
			return CurveFactory.CreateSurface(s,
				k?.Leaves
					?.Select(x => x.Curve)
					.Where(x => x != null)
					.ToList()!,
				1e-6
					);
		}
		public static Shape? GetBoundary(this OwnedFilter k) {
			return k?.Owner;
		}
		public static Shape? GetCompositeBoundary(this ItemHolder k) {
			
			var lt1_ = new List<Shape>();

			// A missing holder or item shape only raises a warning; the combined shape is built
			// from whatever was found, possibly nothing.
			var lt_ = k.Holder.GetBoundary();
			if (lt_ != null) lt1_.Add(lt_);
			else Logger.LogWarning(StringTable.MissingHolderShapeMessage());

			foreach (var x in k.Items.Select(y => y.GetRate()).ToList())
				if (x != null) lt1_.Add(x);
				else Logger.LogWarning(StringTable.MissingItemShapeMessage());
			return CurveFactory.Combine(lt1_);
		}

		public static Shape? BuildTree(this BodyBase k) {
			if (k == null) {
				Logger.LogError(StringTable.NullBodyMessage());
				return null;
			}
			if (k.Curve == null) {
				Logger.LogError(StringTable.MissingCurveMessage());
				return null;
			}
			// Accepts a Segment directly, or reduces a Polyline to the straight segment from its
			// first to its last point.
			var l1 = k.Curve as Segment;
			if (l1 == null) {
				var l2 = k.Curve as Polyline;
				if (l2 != null)
					l1 = new Segment {
						Start = l2.Points.First(),
						End = l2.Points.Last()
					};
				// Warns when the curve is neither kind, or is a polyline with more than two
				// points, because the interior points are lost in the reduction.
				if (l2 == null || (l2 != null && l2.Points.Count() > 2))
					Logger.LogWarning(StringTable.UnsupportedCurvePrefix() + k.Curve.GetType().Name + StringTable.GetString96());
			}
			if (l1 == null)
				return null;
			// l keeps its length for use as the node offset, while the transform below receives
			// its normalized form.
			var l = CurveFactory.DirectionBetween(l1.Start, l1.End);
			var l4 = GeometryExtensions3.ComputeOffsetPoint(l1, 0);

			// Placement style curves are required; without a PlacementInfo definition or without
			// curves nothing is built.
			if (!(k.Definition is PlacementInfo l5)) {
				Logger.LogError(StringTable.MissingPlacementMessage());
				return null;
			}
			var l3 = l5.Style.Curves.ToList();
			if ((l3 == null) || (!l3.Any())) {
				Logger.LogError(StringTable.EmptyStyleCurvesPrefix() + k.GetType().Name + StringTable.GetString96());
				return null;
			}
			// The transform moves the style curves onto the segment's start, oriented by the
			// direction and the offset point l4.
			var m = BuildTransform(l1.Start, CurveExtensions2.Normalize(l), l4);

			return l3.BuildNodes(m, l);
		}
		/// <summary>
		/// Stacks one layer per filter entry along Z, each as thick as the entry's weight. When l
		/// is false, the stack is moved down so its top sits at Z = 0, and the layer order is
		/// reversed.
		/// </summary>
		public static Shape? BuildBranches(this ItemGroup k, bool l = false) {
			if (k == null) {
				Logger.LogError(StringTable.NullGroupMessage());
				return null;
			}
			List<WeightedPoint> laa = (k.Filter as EntryList).Entries;
			var lt_ = new List<Shape>();

			double l2 = 0;
			// l2 is the running height: weights 2 and 3 put the first layer from Z 0 to 2 and the
			// second from Z 2 to 5.
			foreach (WeightedPoint ph in laa) {
				var l3 = k.Origin;
				var l4 = l3.CollectSegments();
				var r2 = ph.Weight;
				var rm = new Vector { Z = l2 };
				var rM = new Vector { Z = r2 };
				var l7t = new List<OffsetCurve>();
				foreach (var ll4 in l4) {
					var y = CurveExtensions2.TranslateDynamic(ll4, rm);
					var x = CurveFactory.CreateOffset(y, rM, true);
					l7t.Add(x);
				}
				// A single segment needs only its offset. Otherwise, copies of the origin at the
				// bottom and top of the layer close it around the offset sides.
				if (l7t.Count() == 1)
					lt_.Add(l7t[0]);
				else {
					lt_.Add(CurveExtensions2.TranslateDynamic(k.Origin, rm));
					lt_.AddRange(l7t);
					lt_.Add(CurveExtensions2.TranslateDynamic(k.Origin, new Vector { Z = l2 + r2 }));
				}
				l2 += ph.Weight;
			}
			if (l) return new Face3 {
				Shapes = lt_
			};

			// Shifts by the total height, for example -5 for weights 2 and 3, so the stack spans Z
			// -5 to 0.
			var ralL = new Vector { Z = -l2 };

			var ltn = new List<Shape>();

			foreach (var x1 in lt_)
				ltn.Add(CurveExtensions2.TranslateDynamic(x1, ralL));

			ltn.Reverse();
			return new Face3 {
				Shapes = ltn
			};
		}
		/// <summary>
		/// Merges the style curves into chains at tolerance 1e-6, transforms each chain with l and
		/// wraps it with offset m as an OffsetCurve.
		/// </summary>
		static Face3 BuildNodes(this List<Curve3> k, Transform2 l, Vector m) {
			var lt_ = new List<Shape>();

			var l5 = GeometryExtensions2.MergeChains(k, 1e-6);

			for (int i = 0; i < l5.Count; i++) {
				Curve3 l2 = l5[i];
				l2 = (CurveExtensions2.ApplyTransform(l2, l) as Curve3)!;
				lt_.Add(new OffsetCurve {
					Curve = l2,
					Offset = m
				});
			}

			return new Face3 {
				Shapes = lt_
			};
		}

		/// <summary>
		/// The rotation columns are the direction l, the cross product of m and l, and m; dotting
		/// with the unit axes just reads off their X, Y and Z components. The result is the
		/// translation to k times this rotation times the base transform.
		/// </summary>
		static Transform2 BuildTransform(Point2 k, Vector l, Vector m) {
			var r = k - Point2.Origin;
			var r1 = Vector.UnitX;
			var r2 = Vector.UnitY;
			var r3 = Vector.UnitZ;

			var a3 = l;

			var a13 = m;
			var a23 = GeometryExtensions3.CrossProduct(a13, a3);
			var m1 = new Transform2();

			m1.Values[0, 0] = GeometryExtensions3.DotProduct(r1, a3);
			m1.Values[0, 1] = GeometryExtensions3.DotProduct(r1, a23);
			m1.Values[0, 2] = GeometryExtensions3.DotProduct(r1, a13);

			m1.Values[1, 0] = GeometryExtensions3.DotProduct(r2, a3);
			m1.Values[1, 1] = GeometryExtensions3.DotProduct(r2, a23);
			m1.Values[1, 2] = GeometryExtensions3.DotProduct(r2, a13);

			m1.Values[2, 0] = GeometryExtensions3.DotProduct(r3, a3);
			m1.Values[2, 1] = GeometryExtensions3.DotProduct(r3, a23);
			m1.Values[2, 2] = GeometryExtensions3.DotProduct(r3, a13);

			// Sets the homogeneous entry; every other entry not assigned above keeps what a new
			// Transform2 holds.
			m1.Values[3, 3] = 1;

			var mm = CurveFactory.Translation(r) * m1 * BuildBaseTransform();

			return mm;
		}

		/// <summary>
		/// A fixed axis permutation with rows (0, 0, 1), (1, 0, 0) and (0, 1, 0), so a column
		/// vector (x, y, z) becomes (z, x, y).
		/// </summary>
		static Transform2 BuildBaseTransform() {
			var r1 = Vector.UnitX;
			var r2 = Vector.UnitY;
			var r3 = Vector.UnitZ;
			var rs1 = Vector.UnitZ;
			var rk1 = Vector.UnitX;
			var rk2 = Vector.UnitY;

			var m = new Transform2();
			m.Values[0, 0] = GeometryExtensions3.DotProduct(rs1, r1);
			m.Values[0, 1] = GeometryExtensions3.DotProduct(rs1, r2);
			m.Values[0, 2] = GeometryExtensions3.DotProduct(rs1, r3);
			m.Values[1, 0] = GeometryExtensions3.DotProduct(rk1, r1);
			m.Values[1, 1] = GeometryExtensions3.DotProduct(rk1, r2);
			m.Values[1, 2] = GeometryExtensions3.DotProduct(rk1, r3);
			m.Values[2, 0] = GeometryExtensions3.DotProduct(rk2, r1);
			m.Values[2, 1] = GeometryExtensions3.DotProduct(rk2, r2);
			m.Values[2, 2] = GeometryExtensions3.DotProduct(rk2, r3);
			m.Values[3, 3] = 1;
			return m;
		}

		/// <summary>
		/// Equal only when both bodies have the same runtime type, closed curves of length at least
		/// 1e-6 with matching extents, ToJgResult values within an angle of 1e-6, and equivalent
		/// definitions.
		/// </summary>
		public static bool IsEquivalent(this BodyBase k, BodyBase l) {
			if (k == null || l == null) return false;

			if (k.GetType() != l.GetType()) return false;

			if (k.Curve == null || GeometryExtensions3.Length(k.Curve) < 1e-6
				|| l.Curve == null || GeometryExtensions3.Length(l.Curve) < 1e-6)
				return false;

			if (!GeometryExtensions3.DynamicIsClosed(k.Curve, 1e-6) || !GeometryExtensions3.DynamicIsClosed(l.Curve, 1e-6)) {
				Logger.LogWarning(StringTable.OpenCurveMessage());
				return false;
			}

			// Only a CompareWithTolerance result of exactly 1 passes.
			if (GeometryExtensions3.CompareWithTolerance(GeometryExtensions3.GetExtent(k.Curve), GeometryExtensions3.GetExtent(l.Curve), 1e-6) != 1)
				return false;

			var r1 = ToJgResult(k);
			var r2 = ToJgResult(l);
			if (GeometryExtensions3.ArcAngle(r1, r2) > 1e-6)
				return false;



			// Definitions match when they are the same reference, or when both are non-null with
			// the same TypeKey and a difference map that is null or empty.
			if (l.Definition == k.Definition) return true;
			if (k.Definition == null || l.Definition == null) return false;
			if (k.Definition.TypeKey != l.Definition.TypeKey) return false;

			var res = ComparisonExtensions.GetDifferenceMap(k.Definition, l.Definition, new QueryConfig());
			if (res == null) return true;
			return !res.Any();
		}

		/// <summary>
		/// Compares runtime type, Mode and Filter only; leaves and boundary are not examined.
		/// </summary>
		public static bool IsEquivalent(this CompositeBody k, CompositeBody l) {
			if (k == null || l == null) return false;
			if (k.GetType() != l.GetType()) return false;
			if (k.Mode != l.Mode) return false;

			if (l.Filter == k.Filter) return true;
			if (k.Filter == null || l.Filter == null) return false;
			if (k.Filter.TypeKey != l.Filter.TypeKey) return false;

			var res = ComparisonExtensions.GetDifferenceMap(k.Filter, l.Filter, new QueryConfig());
			if (res == null) return true;
			return !res.Any();
		}
		public static bool IsEquivalent(this Leaf k, Leaf l) {
			if (k == null || l == null) return false;
			// Leaves are equivalent by runtime type alone.
			return k.GetType() == l.GetType();
		}
		public static bool IsEquivalent(this OwnedFilter k, OwnedFilter l) {
			// Continues only while ReportIfNull returns false for both filters. The inner Filter
			// values then follow the same reference, TypeKey and difference-map rules as the body
			// comparisons.
			if (ReportIfNull(k, StringTable.GetString1(), StringTable.FilterContextName()) || ReportIfNull(l, StringTable.GetString1(), StringTable.FilterContextName())) return false;
			if (k.Filter == l.Filter) return true;
			if (ReportIfNull(k.Filter, StringTable.GetString1(), StringTable.FilterContextName()) || ReportIfNull(l.Filter, StringTable.GetString1(), StringTable.FilterContextName())) return false;
			if (k.Filter.TypeKey != l.Filter.TypeKey) return false;

			var res = ComparisonExtensions.GetDifferenceMap(k.Filter, l.Filter, new QueryConfig());
			if (res == null) return true;
			return !res.Any();
		}

		public static double GetAmount(this Leaf k) {
			if (k == null) {
				Logger.LogError(StringTable.NullLeafAmountMessage());
				return 0;
			}
			// Dynamic dispatch selects the xbfe2eca401797325 overload for k's runtime type.
			return xbfe2eca401797325((dynamic)k);
		}
		public static double xbfe2eca401797325(this FilteredTarget k) {
			if (k == null) {
				Logger.LogError(StringTable.NullTargetAmountMessage());
				return 0;
			}
			// The amount is the vertical extent of the Target's bounding box.
			return GeometryExtensions3.GetVerticalDelta(GeometryExtensions3.GetBoundingBox(k.Target));
		}


	}
}
