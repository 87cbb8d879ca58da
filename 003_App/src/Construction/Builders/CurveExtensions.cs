/*
 * Geometry helpers for a construction model. They offset the styled polylines of a path
 * collection, offset a multi-curve path by per-curve distances and rejoin the pieces, set a
 * spacing-derived Ratio factor on a network segment, and move waypoints, segments, networks and
 * plan groups by a transform. ResolvePath offsets each curve on its own and then walks
 * neighbouring pairs through JoinCurves, which trims or extends two segments or arcs to a common
 * point by way of ExtendCurve. ConstrainToLength depends on OffsetPolyline, and the Segment,
 * Network and PlanGroup overloads of ApplyOffset hand each element to that element's own
 * ApplyOffset. Problems are reported through Diagnostics.Logger and usually end with a null
 * result, though a few paths hand back their input unchanged instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Construction.Builders {
    /// <summary>
    /// Every member is a static extension method and the class declares no fields, so nothing
    /// carries over from one call to the next.
    /// </summary>
    public static class CurveExtensions {
        
        /// <summary>
        /// Uses the gap between length and the collection's measured extent as an x-offset, applied
        /// through OffsetPolyline against the anchor of the collection's Origin attribute. Items
        /// are changed in place and the same collection object is returned. Example: length 10 and
        /// a measured extent of 7 give dif 3, so every styled item is rebuilt with a 3-unit shift.
        /// </summary>
        public static Routing.PathCollection ConstrainToLength(this Routing.PathCollection collection, double length) {
            // A null collection, null Items or a NaN length return null without logging anything.
            if (((collection == null) 
                        || ((collection.Items == null) 
                        || double.IsNaN(length)))) {
                return null;
            }
            // Only the first Origin attribute is used. With none, the collection Id goes into the
            // logged message and null is returned.
            System.Collections.Generic.List<App.Core.AttributeInfo> attributes = Diagnostics2.Cloner.GetAttributes(collection, typeof(Parameters.Origin));
            if ((attributes.Count <= 0)) {
                Diagnostics.Logger.LogError(string.Format(Contouring.Text.StringTable.MissingOriginFormat(), ((object)(collection.Id))));
                return null;
            }
            Parameters.Origin map = ((Parameters.Origin)(attributes[0]));
            double height = SpatialExtensions.MeasureExtent(collection);
            // An extent already longer than length is logged as an error but is not a null result:
            // the collection comes back untouched. Equal values pass, giving dif 0 and a zero
            // shift.
            if ((height > length)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.ExtentExceedsLength());
                return collection;
            }
            double dif = (length - height);
            Geometry.Model.Curve3 anchor = map.Anchor;
            foreach (Charting.Layout.PlacementInfo pieEditorPie in collection.Items) {
                // Items without a Style are skipped. The others have their Style replaced, not
                // edited, by the OffsetPolyline result, which is null when anchor is null.
                if ((pieEditorPie.Style != null)) {
                    App.Contracts.Config2 newPoly = pieEditorPie.Style.OffsetPolyline(anchor, dif);
                    pieEditorPie.Style = newPoly;
                }
            }
            return collection;
        }
        
        /// <summary>
        /// 多段线扩展
        /// </summary>
        public static App.Contracts.Config2 OffsetPolyline(this App.Contracts.Config2 polyline, Geometry.Model.Curve3 boundary, double distance) {
            // Moves the polyline's curves by distance along x relative to boundary. Curves that
            // DispatchContainsPair reports against boundary are translated whole. Curves that
            // cross it are replaced by a straight segment with one end moved. All other curves are
            // kept as they are. A null polyline or boundary, or a NaN distance, returns null.
            if (((polyline == null) 
                        || ((boundary == null) 
                        || double.IsNaN(distance)))) {
                return null;
            }
            // Works on a copy of the curve list, so polyline.Curves is not touched while the
            // result is gathered.
            System.Collections.Generic.List<Geometry.Model.Curve3> curves = new System.Collections.Generic.List<Geometry.Model.Curve3>(polyline.Curves);
            // The shift has only an x component, so every move in this method is horizontal; a
            // negative distance moves toward -x.
            Geometry.Model.Vector shift = Geometry.CurveFactory.CreateVector(distance, 0, 0);
            System.Collections.Generic.List<Geometry.Model.Curve3> ls = new System.Collections.Generic.List<Geometry.Model.Curve3>();
            foreach (Geometry.Model.Curve3 lw in curves) {
                // Crossings are found up front with a fixed 1e-06 tolerance but are only consulted
                // when the containment test fails.
                System.Collections.Generic.List<Geometry.Model.Point2> pts = Geometry.GeometryExtensions3.IntersectSegments(lw, boundary, 1e-06);
                Geometry.Model.Curve3 moved = lw;
                if (Geometry.GeometryExtensions3.DispatchContainsPair(boundary, lw, true)) {
                    moved = Geometry.CurveExtensions2.TranslateDynamic(lw, shift);
                }
                else if ((pts.Count >= 1)) {
                    // A crossing open curve aborts the whole call: the error is logged and the
                    // original polyline is returned, and the curves already moved in ls are
                    // discarded.
                    if (!Geometry.GeometryExtensions3.DynamicIsClosed(lw)) {
                        Diagnostics.Logger.LogError(Contouring.Text.StringTable.OpenCurveIntersection());
                        return polyline;
                    }
                    else {
                        // For a crossing closed curve only its two end points matter. The one with
                        // the larger X (the last point on ties) is shifted, and the curve becomes
                        // a straight segment from the other point. Example: first point (0,0),
                        // last (5,0), distance 3 give a segment from (0,0) to (8,0).
                        Geometry.Model.Point2 pt = Geometry.GeometryExtensions3.GetLastPoint(lw);
                        Geometry.Model.Point2 pt2 = Geometry.GeometryExtensions3.GetFirstPoint(lw);
                        if ((pt.X >= pt2.X)) {
                            Geometry.Model.Point2 pt3 = Geometry.CurveExtensions2.Translate(pt, shift);
                            moved = Geometry.CurveFactory.CreateSegment(pt2, pt3);
                        }
                        else {
                            // Here the first point has the larger X, so it is the one shifted. The
                            // segment still runs from the first point's position to the last's,
                            // which keeps the curve's direction.
                            moved = Geometry.CurveFactory.CreateSegment(Geometry.CurveExtensions2.Translate(pt2, shift), pt);
                        }
                    }
                }
                // Each input curve yields exactly one entry, so ls keeps the input order and
                // count.
                ls.Add(moved);
            }
            // The rebuilt list goes to ComputeSectionProperties with false, and its result is what
            // the caller receives in place of the old polyline.
            return Chains.SectionFactory.ComputeSectionProperties(ls, false);
        }
        
        /// <summary>
        /// Offsets a planar path curve by curve, each by its own entry in distances. It then trims
        /// or extends neighbours so they meet again and merges the pieces into one path when it
        /// can; a closed path also joins its last curve to its first. Problems that prevent an
        /// offset return null, while problems found in the finished result are only logged and the
        /// result is still returned.
        /// </summary>
        public static Geometry.Model.Path2 ResolvePath(this Geometry.Model.Path2 path, System.Collections.Generic.List<double> distances, Geometry.Model.Vector normal = null, bool extendTangent = false, double tolerance = 1e-06) {
            // A null path or one shorter than tolerance returns null with no log entry.
            if (((path == null) 
                        || (Geometry.GeometryExtensions3.GetLength(path) < tolerance))) {
                return null;
            }
            System.Collections.Generic.List<Geometry.Model.Curve3> pls = Geometry.GeometryExtensions3.GetCurves(path);
            // distances is matched to curves by index, so it must hold exactly one value per
            // curve. A null list is not checked and throws at this comparison.
            if ((pls.Count != distances.Count)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.OffsetCountMismatch());
                return null;
            }
            if (pls.Any(p => ((p) as Geometry.Model.Ray) != null)) {
                Geometry.CurveExtensions2.OffsetPath(path, distances[0]);
                return null;
            }
            // Non-planar and self-intersecting inputs are rejected before any offsetting, each
            // with its own logged message.
            if (!Geometry.GeometryExtensions3.IsPlanar(path, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text672());
                return null;
            }
            if (Geometry.GeometryExtensions3.SelfIntersects(path, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text766());
                return null;
            }
            // Closedness decides two things below: whether a missing normal can be derived, and
            // whether the last curve is joined back to the first.
            bool cls = Geometry.GeometryExtensions3.IsClosed2(path, tolerance);
            // Without a normal from the caller, only a closed path can supply one through
            // ContourNormal; an open path with no normal is an error.
            if ((normal == null)) {
                if (!cls) {
                    Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text767());
                    return null;
                }
                normal = Geometry.GeometryExtensions3.ContourNormal(path);
            }
            Geometry.CurveExtensions2.Normalize(normal);
            System.Collections.Generic.List<Geometry.Model.Curve3> ls = new System.Collections.Generic.List<Geometry.Model.Curve3>();
            // Each curve is offset independently. A curve whose offset comes back null is left
            // out, so after this loop ls may be shorter than pls and its indexes no longer line up
            // with distances.
            for (int i = 0; (i < pls.Count); i++) {
                if ((Geometry.CurveExtensions2.OffsetVertex(pls[i], distances[i], normal, false, tolerance) != null)) {
                    ls.Add(Geometry.CurveExtensions2.OffsetVertex(pls[i], distances[i], normal, false, tolerance));
                }
            }
            // Set when a neighbour pair could not be joined even after dropping one curve. It only
            // leads to a warning after the loop.
            bool lines = false;
            // ls is edited while this loop runs: a joined pair is replaced by the joined curves,
            // and i is moved so the next pass starts from the last curve just inserted.
            for (int i = 0; (i < ls.Count); i++) {
                int next;
                // On the last curve an open path stops, while a closed path pairs it with index 0.
                if ((i == (ls.Count - 1))) {
                    if (!cls) {
                        break;
                    }
                    next = 0;
                }
                else {
                    next = (i + 1);
                }
                // Every join keeps the start of ls[i] and the end of ls[next] and moves the facing
                // ends to a common point (firstForward true, secondForward false).
                Geometry.Model.Path2 pl = JoinCurves(ls[i], ls[next], extendTangent, true, false, tolerance);
                if (pl == null) {
                    // A pair that cannot be joined loses its second curve, and ls[i] is retried
                    // against the curve after it. Removing index 0 shifts every curve down one
                    // place, so i is decremented to keep pointing at the same curve.
                    ls.RemoveAt(next);
                    if ((next == 0)) {
                        i = (i - 1);
                    }
                    // If the dropped curve was the last one, wrap to the first so a closed outline
                    // is still joined end to start; an open path ends its joins there.
                    if ((next == ls.Count)) {
                        if (!cls) {
                            break;
                        }
                        next = 0;
                    }
                    // Only one retry is made. If it also fails, the pair stays unjoined and lines
                    // is set below.
                    pl = JoinCurves(ls[i], ls[next], extendTangent, true, false, tolerance);
                }
                if (pl != null) {
                    // Ordinary case: ls[i] and ls[next] sit side by side, so both are replaced at
                    // index i by the joined curves.
                    if ((next != 0)) {
                        ls.RemoveRange(i, 2);
                        ls.InsertRange(i, pl.Curves);
                    }
                    else {
                        // Wrap-around case, with i the last index. Removing ls[i] and then ls[0]
                        // shifts the list down by one, so i - 1 equals the new count and the
                        // joined curves are appended at the end. Example: with five curves and i =
                        // 4, three remain after both removals and the join goes in at index 3.
                        ls.RemoveAt(i);
                        ls.RemoveAt(0);
                        ls.InsertRange((i - 1), pl.Curves);
                    }
                    // Puts i one before the last inserted curve so the loop's i++ lands on it.
                    // Example: a two-curve join leaves i unchanged, so the next pass starts at i +
                    // 1, the trimmed former ls[next]; a three-curve join gives i + 1, then i + 2.
                    // After a wrap-around join this reaches ls.Count and ends the loop.
                    i = ((i + pl.Curves.Count) 
                                - 2);
                }
                else {
                    lines = true;
                }
            }
            Diagnostics2.Logger.Flush();
            if (lines) {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text769());
            }
            // Reached when every offset was null or dropped. An empty result is an error and
            // returns null.
            if ((ls.Count == 0)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text768());
                return null;
            }
            // If the curves chain into a single path, that path is the result. Otherwise the
            // unmerged curves are wrapped in a new Path2 in their current order and a warning is
            // logged.
            System.Collections.Generic.List<Geometry.Model.Path2> currms = Geometry.GeometryExtensions2.MergeChains(ls, tolerance);
            Geometry.Model.Path2 r;
            if ((currms.Count == 1)) {
                r = currms[0];
            }
            else {
                r = new Geometry.Model.Path2();
                r.Curves = ls;
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text770());
            }
            // These final checks only warn: a result that crosses itself or crosses the original
            // path is still returned.
            if ((Geometry.GeometryExtensions3.SelfIntersects(r, tolerance) 
                        || (Geometry.GeometryExtensions3.IntersectSplines(r, path, tolerance).Count != 0))) {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text773());
            }
            // In the same way, a closed input whose result does not close is logged as an error,
            // yet r is still returned.
            if ((cls 
                        && !Geometry.GeometryExtensions3.IsClosed2(r, tolerance))) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text774());
            }
            return r;
        }

        /// <summary>
        /// 延伸指定长度
        /// </summary>
        private static System.Collections.Generic.List<Geometry.Model.Curve3> ExtendCurve(this Geometry.Model.Curve3 curve, Geometry.Model.Point2 md, Geometry.Model.Point2 to, bool extendTangent, double tolerance) {
            // Reshapes curve to start at md and end at to. Each end moves by the straight distance
            // between its current end point and the target, and the sign is flipped when the
            // target lies on the curve. Example: for a segment from (0,0) to (4,0), to = (6,0)
            // gives dv2 = 2, while to = (3,0) gives dv2 = -1.
            double dv = Geometry.GeometryExtensions3.Distance(md, Geometry.GeometryExtensions3.GetFirstPoint(curve));
            double dv2 = Geometry.GeometryExtensions3.Distance(to, Geometry.GeometryExtensions3.GetLastPoint(curve));
            if (Geometry.GeometryExtensions3.IsOnCurve(md, curve, tolerance)) {
                dv = -dv;
            }
            if (Geometry.GeometryExtensions3.IsOnCurve(to, curve, tolerance)) {
                dv2 = -dv2;
            }
            List<Geometry.Model.Curve3> li = new List<Geometry.Model.Curve3>();
            // Without extendTangent, an arc is lengthened along its own circle, so the straight
            // distances are turned into arc lengths. A chord c on radius R spans 2*asin(c/(2R))
            // radians, and R times that angle is the arc length. Example: R = 1 and c = 1 give
            // 2*asin(0.5) = pi/3, about 1.047. Asin keeps the sign, so negative values stay
            // negative; a chord longer than 2R makes asin return NaN.
            if (!extendTangent) {
                if (((curve) as Geometry.Model.Circle) != null) {
                    li.Add(Geometry.CurveExtensions2.Extend(((curve) as Geometry.Model.Circle)
                                    , (2 * (System.Math.Asin((dv 
                                                        / (2 * ((curve) as Geometry.Model.Circle).Radius))) 
                                                    * ((curve) as Geometry.Model.Circle).Radius))
                                    , (2 * (System.Math.Asin((dv2 
                                                        / (2 * ((curve) as Geometry.Model.Circle).Radius))) 
                                                    * ((curve) as Geometry.Model.Circle).Radius))
                                    , false, tolerance));
                }
                else {
                    // Segment distances are already straight lengths and go to Extend unchanged.
                    li.Add(Geometry.CurveExtensions2.Extend(((curve) as Geometry.Model.Segment), dv, dv2, false, tolerance));
                }
            }
            else if (((curve) as Geometry.Model.Circle) != null) {
                if (((dv >= 0) 
                            && (dv2 >= 0))) {
                    li.Add(Geometry.CurveExtensions2.Extend((curve as Geometry.Model.Circle), dv, dv2, true, tolerance));
                }
                else if (((dv >= 0) 
                            && (dv2 < 0))) {
                    li.Add(Geometry.CurveExtensions2.Extend((curve as Geometry.Model.Circle)
                                    , dv
                                    , (2 * (System.Math.Asin((dv2 
                                                        / (2 
                                                            * ((curve) as Geometry.Model.Circle).Radius))) 
                                                * ((curve) as Geometry.Model.Circle).Radius))
                                    , true, tolerance));
                }
                else if (((dv < 0) 
                            && (dv2 >= 0))) {
                    li.Add(Geometry.CurveExtensions2.Extend((curve as Geometry.Model.Circle)
                                    , (2 * (System.Math.Asin((dv 
                                                        / (2 
                                                            * ((curve) as Geometry.Model.Circle).Radius))) 
                                                * ((curve) as Geometry.Model.Circle).Radius)), dv2, true, tolerance));
                }
                else {
                    li.Add(Geometry.CurveExtensions2.Extend((curve as Geometry.Model.Circle), (2 * (System.Math.Asin((dv 
                                                        / (2 * ((curve) as Geometry.Model.Circle).Radius))) 
                                                    * ((curve) as Geometry.Model.Circle).Radius))
                                    , (2 * (System.Math.Asin((dv2 / (2 * ((curve) as Geometry.Model.Circle).Radius))) 
                                                    * ((curve) as Geometry.Model.Circle).Radius))
                                    , true, tolerance));
                }
            }
            else {
                // Segments differ between the two modes only in the flag passed to Extend.
                li.Add(Geometry.CurveExtensions2.Extend(((curve) as Geometry.Model.Segment), dv, dv2, true, tolerance));
            }
            // Extend may hand back a Path2. That entry is replaced in place by its curves, so
            // callers receive a flat list.
            for (int i = 0; (i < li.Count); i++) {
                if (((li[i]) as Geometry.Model.Path2) != null) {
                    Geometry.Model.Path2 path = ((Geometry.Model.Path2)(li[i]));
                    li.RemoveAt(i);
                    li.InsertRange(i, path.Curves);
                }
            }
            return li;
        }


        /// <summary>
        /// 把曲线连起来
        /// </summary>
        private static Geometry.Model.Path2 JoinCurves(this Geometry.Model.Curve3 first, Geometry.Model.Curve3 second
                , bool extendTangent, bool firstForward, bool secondForward, double tolerance = 1e-06) {
            // Joins first and second end to end at a common point and returns a Path2 whose curves
            // run from first into second. Only Segment and Circle are accepted; anything else logs
            // an error and returns null. firstForward true keeps first's start and moves its end
            // to the joint, while false keeps its end and moves its start; secondForward does the
            // same for second. Reversals afterwards turn both pieces into one chain through the
            // joint.
            if (((!(((first) as Geometry.Model.Segment) != null) 
                            && !(((first) as Geometry.Model.Circle) != null)) 
                        || (!(((second) as Geometry.Model.Segment) != null) 
                        && !(((second) as Geometry.Model.Circle) != null)))) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text776());
                return null;
            }
            // Curves that already chain within tolerance are returned as merged, with no trimming
            // or extension.
            System.Collections.Generic.List<Geometry.Model.Path2> li = Geometry.GeometryExtensions2.MergeChains(new System.Collections.Generic.List<Geometry.Model.Curve3>()
                    {
                        first, 
                        second
                    }, tolerance).ToList();
            if ((li.Count == 1)) {
                return li[0];
            }
            System.Collections.Generic.List<Geometry.Model.Curve3> li2 = new System.Collections.Generic.List<Geometry.Model.Curve3>();
            bool pr = firstForward;
            bool pr2 = secondForward;
            // The joint is chosen in this order: an actual crossing of the two curves; for two
            // segments, the crossing of their lines; otherwise, points found from the helper
            // shapes built below.
            System.Collections.Generic.List<Geometry.Model.Point2> tmpPts = Geometry.GeometryExtensions3.IntersectSegments(first, second, tolerance);
            // More than two crossings only log an error. No curves are added, and an empty Path2
            // is returned.
            if ((tmpPts.Count > 2)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text777());
            }
            else if (((tmpPts.Count == 2) 
                        || (tmpPts.Count == 1))) {
                Geometry.Model.Point2 mc1 = tmpPts[0];
                // With two crossings, the one nearer first's kept end is used: its start when
                // firstForward, else its end. Squared distance gives the same order as distance
                // without taking a square root.
                if ((tmpPts.Count == 2)) {
                    double d1 = double.MaxValue;
                    if (pr) {
                        foreach (Geometry.Model.Point2 mc2 in tmpPts) {
                            double dv = Geometry.GeometryExtensions3.SquaredDistance(mc2, Geometry.GeometryExtensions3.GetFirstPoint(first));
                            if ((d1 > dv)) {
                                mc1 = mc2;
                                d1 = dv;
                            }
                        }
                    }
                    else {
                        foreach (Geometry.Model.Point2 mc2 in tmpPts) {
                            double dv = Geometry.GeometryExtensions3.SquaredDistance(mc2, Geometry.GeometryExtensions3.GetLastPoint(first));
                            if ((d1 > dv)) {
                                mc1 = mc2;
                                d1 = dv;
                            }
                        }
                    }
                }
                else {
                    mc1 = tmpPts[0];
                }
                // In each branch ExtendCurve takes both curves to the joint from their kept ends.
                // Pieces built in the wrong direction are reversed so the output runs through
                // first and then second. Example: with both flags true, second is built from its
                // start to the joint and then reversed.
                if ((pr && pr2)) {
                    li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), mc1, extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), mc1, extendTangent, tolerance));
                    li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                }
                else if ((pr && !pr2)) {
                    li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), mc1, extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, mc1, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                }
                else if ((!pr && pr2)) {
                    li2.AddRange(ExtendCurve(first, mc1, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), mc1, extendTangent, tolerance));
                    li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                    li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                }
                else {
                    li2.AddRange(ExtendCurve(first, mc1, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, mc1, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                    li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                }
            }
            else if (((((first) as Geometry.Model.Segment) != null) 
                        && (((second) as Geometry.Model.Segment) != null))) {
                Geometry.Model.Segment s1 = (first as Geometry.Model.Segment);
                Geometry.Model.Segment s2 = (second as Geometry.Model.Segment);
                Geometry.Model.Point2 ptx = Geometry.GeometryExtensions3.LineIntersection(s1, s2, true, tolerance, 1e-06);
                // These are the distances from each segment's end points to the other segment's
                // line. Along a segment this distance changes linearly, so the end nearer the
                // other line is the one on ptx's side.
                double ds1 = Geometry.GeometryExtensions3.Distance(Geometry.GeometryExtensions3.GetFirstPoint(first), s2, true);
                double de1 = Geometry.GeometryExtensions3.Distance(Geometry.GeometryExtensions3.GetLastPoint(first), s2, true);
                double ds2 = Geometry.GeometryExtensions3.Distance(Geometry.GeometryExtensions3.GetFirstPoint(second), s1, true);
                double de2 = Geometry.GeometryExtensions3.Distance(Geometry.GeometryExtensions3.GetLastPoint(second), s1, true);
                bool wrongSide;
                // wrongSide holds when, for either curve, ptx lies beyond the end meant to stay
                // fixed and is not on the curve itself. Such pairs log a warning and return null.
                // Example: first runs from (0,0) to (2,0) with firstForward, and second lies on
                // the line x = -1. Then ds1 = 1 < de1 = 3 and ptx (-1,0) is off first, so the join
                // is refused.
                if ((pr && pr2)) {
                    wrongSide = ((((ds1 < de1) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, first, 1e-06))) 
                                || (((ds2 < de2) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, second, 1e-06))));
                }
                else if ((pr && !pr2)) {
                    wrongSide = ((((ds1 < de1) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, first, 1e-06))) 
                                || (((ds2 > de2) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, second, 1e-06))));
                }
                else if ((!pr && pr2)) {
                    wrongSide = ((((ds1 > de1) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, first, 1e-06))) 
                                || (((ds2 < de2) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, second, 1e-06))));
                }
                else {
                    wrongSide = ((((ds1 > de1) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, first, 1e-06))) 
                                || (((ds2 > de2) && !Geometry.GeometryExtensions3.IsOnCurve(ptx, second, 1e-06))));
                }
                if (wrongSide) {
                    Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text778());
                    return null;
                }
                if ((pr && pr2)) {
                    li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), ptx, extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), ptx, extendTangent, tolerance));
                    li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                }
                else if ((pr && !pr2)) {
                    li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), ptx, extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, ptx, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                }
                else if ((!pr && pr2)) {
                    li2.AddRange(ExtendCurve(first, ptx, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), ptx, extendTangent, tolerance));
                    li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                    li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                }
                else {
                    li2.AddRange(ExtendCurve(first, ptx, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, ptx, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                    li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                }
            }
            else {
                // When an arc is involved and nothing crosses, helper shapes are intersected
                // instead: a Ray built from each arc's center, normal and radius, and a copy of
                // each segment with Flipped set.
                if (!extendTangent) {
                    Geometry.Model.Path2 pl1 = new Geometry.Model.Path2();
                    Geometry.Model.Path2 pl2 = new Geometry.Model.Path2();
                    if (((first) as Geometry.Model.Circle) != null) {
                        pl1.Curves.Add(new Geometry.Model.Ray()
                                {
                                    Center = Geometry.GeometryExtensions3.ArcCenter((first as Geometry.Model.Circle), 1e-06), 
                                    Normal = Geometry.GeometryExtensions3.ArcNormal((first as Geometry.Model.Circle), 1e-06), 
                                    Length = (first as Geometry.Model.Circle).Radius
                                });
                    }
                    else {
                        pl1.Curves.Add(new Geometry.Model.Segment()
                                {
                                    Start = (first as Geometry.Model.Segment).Start, 
                                    End = (first as Geometry.Model.Segment).End, 
                                    Flipped = true
                                });
                    }
                    if (((second) as Geometry.Model.Circle) != null) {
                        pl2.Curves.Add(new Geometry.Model.Ray()
                                {
                                    Center = Geometry.GeometryExtensions3.ArcCenter((second as Geometry.Model.Circle), 1e-06), 
                                    Normal = Geometry.GeometryExtensions3.ArcNormal((second as Geometry.Model.Circle), 1e-06), 
                                    Length = (second as Geometry.Model.Circle).Radius
                                });
                    }
                    else {
                        pl2.Curves.Add(new Geometry.Model.Segment()
                                {
                                    Start = (second as Geometry.Model.Segment).Start, 
                                    End = (second as Geometry.Model.Segment).End, 
                                    Flipped = true
                                });
                    }
                    System.Collections.Generic.List<Geometry.Model.Point2> mcs = Geometry.GeometryExtensions3.IntersectSplines(pl1, pl2, tolerance);
                    // No intersection between the helper shapes means no joint; this is logged as
                    // an error and null is returned.
                    if ((mcs.Count == 0)) {
                        Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text779());
                        return null;
                    }
                    if ((pr && pr2)) {
                        // The candidate nearest first's moving end is taken: its end point when
                        // firstForward, its start point otherwise.
                        Geometry.Model.Point2 mc = Geometry.GeometryExtensions3.ClosestPoint(mcs, Geometry.GeometryExtensions3.GetLastPoint(first));
                        li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), mc, extendTangent, tolerance));
                        li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), mc, extendTangent, tolerance));
                        li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                    }
                    else if ((pr && !pr2)) {
                        Geometry.Model.Point2 mc = Geometry.GeometryExtensions3.ClosestPoint(mcs, Geometry.GeometryExtensions3.GetLastPoint(first));
                        li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), mc, extendTangent, tolerance));
                        li2.AddRange(ExtendCurve(second, mc, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                    }
                    else if ((!pr && pr2)) {
                        Geometry.Model.Point2 mc = Geometry.GeometryExtensions3.ClosestPoint(mcs, Geometry.GeometryExtensions3.GetFirstPoint(first));
                        li2.AddRange(ExtendCurve(first, mc, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                        li2.AddRange(ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), mc, extendTangent, tolerance));
                        li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                        li2[1] = Geometry.CurveExtensions2.ReverseCurve(li2[1]);
                    }
                    else {
                        Geometry.Model.Point2 mc = Geometry.GeometryExtensions3.ClosestPoint(mcs, Geometry.GeometryExtensions3.GetFirstPoint(first));
                        li2.AddRange(ExtendCurve(first, mc, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance));
                        li2.AddRange(ExtendCurve(second, mc, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                        li2[0] = Geometry.CurveExtensions2.ReverseCurve(li2[0]);
                    }
                }
                else if ((pr && pr2)) {
                    // With extendTangent, each curve's moving end gets a straight segment along
                    // its tangent there, built from the tangent scaled by 1/tolerance (a factor of
                    // 1e6 at the default). The curve-plus-segment paths are then intersected, and
                    // the point nearest first's moving end is the joint. Start-side segments use
                    // the reversed start tangent and are placed before the curve.
                    Geometry.Model.Segment ll2 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetLastPoint(first), (Geometry.GeometryExtensions3.DynamicTangent(first) / tolerance));
                    ll2.Flipped = false;
                    Geometry.Model.Path2 pl = new Geometry.Model.Path2();
                    pl.Curves.Add(first);
                    pl.Curves.Add(ll2);
                    Geometry.Model.Segment ll3 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetLastPoint(second), (Geometry.GeometryExtensions3.DynamicTangent(second) / tolerance));
                    ll3.Flipped = false;
                    Geometry.Model.Path2 pl2 = new Geometry.Model.Path2()
                            {
                                Curves =
                                        {
                                            second,
                                            ll3
                                        }
                            };
                    System.Collections.Generic.List<Geometry.Model.Point2> mc = Geometry.GeometryExtensions3.IntersectSplines(pl, pl2, tolerance);
                    Geometry.Model.Point2 ptc;
                    if ((mc.Count > 0)) {
                        ptc = Geometry.GeometryExtensions3.ClosestPoint(mc, Geometry.GeometryExtensions3.GetLastPoint(first));
                    }
                    else {
                        // If the tangent extensions never meet, a warning is logged and null is
                        // returned, so ResolvePath treats the pair as unjoinable.
                        Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text780());
                        return null;
                    }
                    Geometry.Model.Path2 pl3 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), ptc, extendTangent, tolerance).ToList()
                            };
                    Geometry.Model.Path2 pl4 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), ptc, extendTangent, tolerance).ToList()
                            };
                    // Reversing the second path makes the pieces run from first's start, through
                    // the joint, to second's start.
                    pl4 = Geometry.CurveExtensions2.ReversePath(pl4);
                    li2.AddRange(pl3.Curves);
                    li2.AddRange(pl4.Curves);
                }
                else if ((pr && !pr2)) {
                    Geometry.Model.Segment ll2 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetLastPoint(first), (Geometry.GeometryExtensions3.DynamicTangent(first) / tolerance));
                    ll2.Flipped = false;
                    Geometry.Model.Path2 pl = new Geometry.Model.Path2();
                    pl.Curves.Add(first);
                    pl.Curves.Add(ll2);
                    Geometry.Model.Segment ll3 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetFirstPoint(second), (Geometry.CurveExtensions2.Reverse(Geometry.GeometryExtensions3.GetStartTangent(second)) 
                                        / tolerance));
                    ll3.Flipped = false;
                    Geometry.Model.Path2 pl2 = new Geometry.Model.Path2()
                            {
                                Curves =
                                        {
                                            ll3,
                                            second
                                        }
                            };
                    System.Collections.Generic.List<Geometry.Model.Point2> mc = Geometry.GeometryExtensions3.IntersectSegments(pl, pl2, tolerance);
                    Geometry.Model.Point2 ptc;
                    if ((mc.Count > 0)) {
                        ptc = Geometry.GeometryExtensions3.ClosestPoint(mc, Geometry.GeometryExtensions3.GetLastPoint(first));
                    }
                    else {
                        Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text780());
                        return null;
                    }
                    li2.AddRange(ExtendCurve(first, Geometry.GeometryExtensions3.GetFirstPoint(first), ptc, extendTangent, tolerance));
                    li2.AddRange(ExtendCurve(second, ptc, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance));
                }
                else if ((!pr && pr2)) {
                    Geometry.Model.Segment ll2 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetFirstPoint(first), (Geometry.CurveExtensions2.Reverse(Geometry.GeometryExtensions3.GetStartTangent(first)) 
                                        / tolerance));
                    ll2.Flipped = false;
                    Geometry.Model.Path2 pl = new Geometry.Model.Path2();
                    pl.Curves.Add(ll2);
                    pl.Curves.Add(first);
                    Geometry.Model.Segment ll3 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetLastPoint(second), (Geometry.GeometryExtensions3.DynamicTangent(second) / tolerance));
                    ll3.Flipped = false;
                    Geometry.Model.Path2 pl2 = new Geometry.Model.Path2()
                            {
                                Curves =
                                        {
                                            second,
                                            ll3
                                        }
                            };
                    System.Collections.Generic.List<Geometry.Model.Point2> mc = Geometry.GeometryExtensions3.IntersectSegments(pl, pl2, tolerance);
                    Geometry.Model.Point2 ptc;
                    if ((mc.Count > 0)) {
                        ptc = Geometry.GeometryExtensions3.ClosestPoint(mc, Geometry.GeometryExtensions3.GetFirstPoint(first));
                    }
                    else {
                        Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text780());
                        return null;
                    }
                    Geometry.Model.Path2 pl3 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(first, ptc, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance).ToList()
                            };
                    Geometry.Model.Path2 pl4 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(second, Geometry.GeometryExtensions3.GetFirstPoint(second), ptc, extendTangent, tolerance).ToList()
                            };
                    // Both pieces were built toward the moving ends, so both are reversed to run
                    // from first's end, through the joint, to second's start.
                    pl3 = Geometry.CurveExtensions2.ReversePath(pl3);
                    pl4 = Geometry.CurveExtensions2.ReversePath(pl4);
                    li2.AddRange(pl3.Curves);
                    li2.AddRange(pl4.Curves);
                }
                else {
                    Geometry.Model.Segment ll2 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetFirstPoint(first), (Geometry.CurveExtensions2.Reverse(Geometry.GeometryExtensions3.GetStartTangent(first)) 
                                        / tolerance));
                    ll2.Flipped = false;
                    Geometry.Model.Path2 pl = new Geometry.Model.Path2();
                    pl.Curves.Add(ll2);
                    pl.Curves.Add(first);
                    Geometry.Model.Segment ll3 = Geometry.CurveFactory.CreateSegment(Geometry.GeometryExtensions3.GetFirstPoint(second), (Geometry.CurveExtensions2.Reverse(Geometry.GeometryExtensions3.GetStartTangent(second)) 
                                        / tolerance));
                    ll3.Flipped = false;
                    Geometry.Model.Path2 pl2 = new Geometry.Model.Path2()
                            {
                                Curves =
                                        {
                                            ll3,
                                            second
                                        }
                            };
                    System.Collections.Generic.List<Geometry.Model.Point2> mc = Geometry.GeometryExtensions3.IntersectSegments(pl, pl2, tolerance);
                    Geometry.Model.Point2 ptc;
                    if ((mc.Count > 0)) {
                        ptc = Geometry.GeometryExtensions3.ClosestPoint(mc, Geometry.GeometryExtensions3.GetFirstPoint(first));
                    }
                    else {
                        Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text780());
                        return null;
                    }
                    Geometry.Model.Path2 pl3 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(first, ptc, Geometry.GeometryExtensions3.GetLastPoint(first), extendTangent, tolerance).ToList()
                            };
                    Geometry.Model.Path2 pl4 = new Geometry.Model.Path2()
                            {
                                Curves = ExtendCurve(second, ptc, Geometry.GeometryExtensions3.GetLastPoint(second), extendTangent, tolerance).ToList()
                            };
                    pl3 = Geometry.CurveExtensions2.ReversePath(pl3);
                    li2.AddRange(pl3.Curves);
                    li2.AddRange(pl4.Curves);
                }
            }
            // Runs backwards so that splicing a Path2's curves into li2 never shifts entries still
            // to be checked.
            for (int i = (li2.Count - 1); (i >= 0); i = (i - 1)) {
                if (((li2[i]) as Geometry.Model.Path2) != null) {
                    Geometry.Model.Path2 path = ((Geometry.Model.Path2)(li2[i]));
                    li2.RemoveAt(i);
                    li2.InsertRange(i, path.Curves);
                }
            }
            Geometry.Model.Path2 r = new Geometry.Model.Path2()
                    {
                        Curves = li2
                    };
            return r;
        }
        
        /// <summary>
        /// Stores on segment a Ratio factor computed as the network's factor + 0.5*weight(network
        /// extent) - 0.5*weight(segment extent) - spacing. Example: a network factor of 2, weights
        /// 4 and 1, and spacing 0.5 give 2 + 2 - 0.5 - 0.5 = 3.
        /// </summary>
        public static void ApplySpacing(this Networks.Segment segment, Networks.Network network, double spacing) {
            // A null network or segment, or a NaN or negative spacing, logs an error and changes
            // nothing; spacing 0 is allowed.
            if (((network == null) 
                        || ((segment == null) 
                        || (double.IsNaN(spacing) 
                        || (spacing < 0))))) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidSpacingArguments());
                return;
            }
            double z1 = GeometryExtensions.FlowCalculations.ToWeight(network.Extent);
            double z2 = GeometryExtensions.FlowCalculations.ToWeight(segment.Extent);
            // A network without a Ratio attribute counts as factor 0.
            double tkh = 0;
            Parameters.Ratio map = Diagnostics2.Cloner.GetAttribute<Parameters.Ratio>(network, null);
            if ((map != null)) {
                tkh = map.Factor;
            }
            double th2 = (((tkh + (0.5 
                                * z1)) 
                        - (0.5 * z2)) 
                        - spacing);
            Parameters.Ratio map2 = Diagnostics2.Cloner.GetAttribute<Parameters.Ratio>(segment, null);
            // An existing Ratio on the segment is overwritten; a new Ratio is added to its
            // Components only when it has none.
            if ((map2 == null)) {
                Parameters.Ratio m = new Parameters.Ratio()
                        {
                            Factor = th2
                        };
                segment.Components.Add(m);
            }
            else {
                map2.Factor = th2;
            }
        }
        /// <summary>
        /// Returns a transformed deep clone of waypoint; the method assigns only to members of the
        /// clone. An invalid transform logs an error and returns null.
        /// </summary>
        public static Networks.Waypoint ApplyOffset(this Networks.Waypoint waypoint, Geometry.Model.Transform2 transform, double tolerance = 1e-06) {
            if (!Geometry.GeometryExtensions3.IsValidTransform(transform, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransform());
                return null;
            }
            Networks.Waypoint c2 = Diagnostics2.Cloner.DeepClone<Networks.Waypoint>(waypoint);
            c2.Position = Geometry.CurveExtensions2.ApplyTransform(c2.Position, transform);
            // When the position is a Segment, each path item is re-anchored. Its Offset becomes a
            // point on the old segment through ComputeOffsetPoint, that point is transformed, and
            // ComputeRate turns it back into an Offset against the moved segment.
            if (waypoint.Path != null) {
                if (((waypoint.Position) as Geometry.Model.Segment) != null) {
                    Geometry.Model.Segment sh = ((Geometry.Model.Segment)(waypoint.Position));
                    Geometry.Model.Segment nsh = ((Geometry.Model.Segment)(c2.Position));
                    // The path is cloned first. Its Items list is then replaced by lpp, which is
                    // built from fresh clones of the source items.
                    c2.Path = Diagnostics2.Cloner.DeepClone<Routing.PathCollection>(waypoint.Path);
                    System.Collections.Generic.List<Charting.Layout.PlacementInfo> lpp = new System.Collections.Generic.List<Charting.Layout.PlacementInfo>();
                    foreach (Charting.Layout.PlacementInfo pie in waypoint.Path.Items) {
                        Charting.Layout.PlacementInfo npp = Diagnostics2.Cloner.DeepClone<Charting.Layout.PlacementInfo>(pie);
                        Geometry.Model.Vector newP = Geometry.CurveExtensions2.TransformVector(Geometry.GeometryExtensions3.ComputeOffsetPoint(sh, pie.Offset), transform);
                        npp.Offset = Chains.ChainClustering.ComputeRate(newP, nsh);
                        lpp.Add(npp);
                    }
                    c2.Path.Items = lpp;
                }
                else if (!Geometry.GeometryExtensions3.IsDegenerate(waypoint.Position, tolerance)) {
                    Diagnostics.Logger.LogWarning(string.Format(Contouring.Text.StringTable.UnsupportedPositionFormat(), ((object)(waypoint.Id))));
                }
            }
            return c2;
        }
        
        /// <summary>
        /// Clones the segment and replaces its Nodes with the results of each node's own
        /// ApplyOffset, keeping node order. The transform is checked here before any cloning.
        /// </summary>
        public static Networks.Segment ApplyOffset(this Networks.Segment segment, Geometry.Model.Transform2 transform, double tolerance = 1e-06) {
            if (!Geometry.GeometryExtensions3.IsValidTransform(transform, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransform());
                return null;
            }
            Networks.Segment c2 = Diagnostics2.Cloner.DeepClone<Networks.Segment>(segment);
            c2.Nodes = c2.Nodes.Select(p => p.ApplyOffset(transform, tolerance)).ToList();
            return c2;
        }
        
        /// <summary>
        /// Same pattern one level up: Junctions and Links are each run through their elements'
        /// ApplyOffset, and the mapped lists replace those on the clone.
        /// </summary>
        public static Networks.Network ApplyOffset(this Networks.Network network, Geometry.Model.Transform2 transform, double tolerance = 1e-06) {
            if (!Geometry.GeometryExtensions3.IsValidTransform(transform, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransform());
                return null;
            }
            Networks.Network c2 = Diagnostics2.Cloner.DeepClone<Networks.Network>(network);
            c2.Junctions = c2.Junctions.Select(p => p.ApplyOffset(transform, tolerance)).ToList();
            c2.Links = c2.Links.Select(p => p.ApplyOffset(transform, tolerance)).ToList();
            return c2;
        }
        
        /// <summary>
        /// PlanGroup follows the same pattern for Waypoints and Segments. Its own transform check
        /// stops an invalid transform before anything is cloned.
        /// </summary>
        public static Networks.PlanGroup ApplyOffset(this Networks.PlanGroup group, Geometry.Model.Transform2 transform, double tolerance = 1e-06) {
            if (!Geometry.GeometryExtensions3.IsValidTransform(transform, tolerance)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransform());
                return null;
            }
            Networks.PlanGroup c2 = Diagnostics2.Cloner.DeepClone<Networks.PlanGroup>(group);
            c2.Waypoints = c2.Waypoints.Select(p => p.ApplyOffset(transform, tolerance)).ToList();
            c2.Segments = c2.Segments.Select(p => p.ApplyOffset(transform, tolerance)).ToList();
            return c2;
        }
    }
}
