/*
 * Extension methods for editing curves: they move the start of a closed rational spline, close
 * open loops, turn arcs, circles, segments and composite curves into point lists, drop duplicate
 * line segments, rework spline end knots, and lengthen or trim lines, arcs, polylines and
 * composite curves by distance. Spline work turns points and weights into homogeneous (x·w, y·w,
 * z·w, w) arrays and runs them with the knot list through ExtendSplineLists and ResampleCore
 * before turning them back. Entry points that take the base Curve2 cast to dynamic, so the
 * overload for the runtime type is chosen, and a private Curve2 overload catches the rest by
 * logging an error and returning null. Point tolerances are compared as squared distances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        #region 閉じた形の始点の移動
        /// <summary>
        /// Rotates a closed spline so it starts at a new parameter. It splits the knot vector
        /// there, walks the split control points from that span round to the start, adds one period
        /// to the knots that wrap, then closes the curve again. A null curve gives null. The input
        /// is returned as it is when the parameter is not strictly inside the range, or when a
        /// curve that is not open has ends farther apart than the join radius.
        /// </summary>
        public static ParametricCurve ShiftClosedPath(this ParametricCurve 対象の曲線, double 新しい始点のパラメータ, bool パラメータを補間 = true, double 結合半径 = 1e-06)
        {
            if (対象の曲線 == null) return null;

            // This value serves as the degree: it is the insertion count passed to ResampleCore,
            // the FindInterval offset and the number of trailing knots.
            int 次数 = GeometryExtensions3.GetSpanCount(対象の曲線);
            if (パラメータを補間)
                新しい始点のパラメータ = CurveConversions.Interpolate(新しい始点のパラメータ, 対象の曲線.Parameters, 次数);
            double[] パラメータ範囲 = GeometryExtensions3.EndValues(対象の曲線.Parameters, 次数);

            // Splitting exactly at an end would leave nothing to rotate, so end values count as
            // out of range.
            if (新しい始点のパラメータ <= パラメータ範囲[0] || 新しい始点のパラメータ >= パラメータ範囲[1])
                return 対象の曲線;

            bool 開いているか = GeometryExtensions3.IsOpenChain(対象の曲線);
            if (!開いているか
                &&
                GeometryExtensions3.DistanceSquared(対象の曲線.Points.First(), 対象の曲線.Points.Last()) > 結合半径 * 結合半径)
            {
                Logger.Info(StringTable.GetCachedText805());
                return 対象の曲線;
            }

            // Points become weighted homogeneous coordinates so that splitting stays exact for
            // rational curves; the division by the weight in the loop below undoes this.
            List<double[]> 制御点 = 対象の曲線.Points.Zip(対象の曲線.Weights, (点, 重み) => new double[] { 点.X * 重み, 点.Y * 重み, 点.Z * 重み, 重み }).ToList();
            List<double> ノット = 対象の曲線.Parameters;

            // For open chains ExtendSplineLists reworks both lists first, and the period below is
            // then read from the reworked knots.
            if (開いているか)
            {
                var 延長結果 = ExtendSplineLists(制御点, ノット, 次数);
                制御点 = 延長結果.First;
                ノット = 延長結果.Second;
            }

            var 分割結果 = ResampleCore(次数, ノット, 制御点, 新しい始点のパラメータ, 次数);
            List<double[]> 分割後の制御点 = 分割結果.Second;
            List<double> 分割後のノット = 分割結果.First;
            var 点群 = new List<Vector3D>();
            var 重み群 = new List<double>();
            var 新しいノット = new List<double>();
            // This is the first control point that follows the new start, found from the knot span
            // that holds the parameter.
            int 開始位置 = GeometryExtensions3.FindInterval(分割後のノット, 次数, 新しい始点のパラメータ) - 次数 + 1;
            double 周期 = ノット[ノット.Count - 次数];

            // The final split control point is skipped because the loop closes itself. With 10
            // split points and a start index of 4, the indexes run 4..9 and then 10, 11 and 12,
            // which wrap to 1, 2 and 3 with one period added to their knots.
            for (int i = 0; i < 分割後の制御点.Count - 1; i++)
            {
                double 加算するパラメータ = 0d;
                int index = i + 開始位置;
                if (index > 分割後の制御点.Count - 1)
                {
                    index %= 分割後の制御点.Count - 1;
                    加算するパラメータ = 周期;
                }

                double[] 同次座標 = 分割後の制御点[index];
                double 重み = 同次座標[3];
                点群.Add(new Vector3D { X = 同次座標[0] / 重み, Y = 同次座標[1] / 重み, Z = 同次座標[2] / 重み });
                重み群.Add(重み);
                新しいノット.Add(分割後のノット[index] + 加算するパラメータ);
            }

            // The first point and weight are repeated so the result ends where it starts.
            点群.Add(点群[0]);
            重み群.Add(重み群[0]);

            // The knot list gets degree-many extra entries, each one period past its counterpart
            // at the front.
            for (int i = 0; i < 次数; i++)
            {
                新しいノット.Add(新しいノット[i] + 周期);
            }

            return new ParametricCurve
            {
                Points = 点群,
                Parameters = 新しいノット,
                Weights = 重み群
            };
        }
        #endregion

        #region 線形状の整理
        public static Polyline Smooth(this Polyline 線形状, double 微小距離の閾値 = 1e-06, double 連結距離の閾値 = 1e-06)
        {
            // Collinear vertices are removed first, so the short-edge pass sees the reduced corner
            // list; the first threshold goes to the collinear step and the join threshold to both
            // arguments of the short-edge step.
            return RemoveShortEdges(RemoveCollinearVertices(線形状, 微小距離の閾値, 微小距離の閾値, 連結距離の閾値), 連結距離の閾値, 連結距離の閾値);
        }
        #endregion

        #region 始点と終点を閉じる
        public static Polyline CloseLoop(this Polyline 面形状, double 微小距離の閾値 = 1e-06)
        {
            // Null, empty or already closed shapes are returned as the same instance.
            if (面形状 == null || 面形状.Corners.Count == 0 || GeometryExtensions3.IsClosed2(面形状, 微小距離の閾値))
                return 面形状;

            // The first corner is added to a copy, so the input polyline keeps its corners.
            var 始点終点一致の線 = 面形状.Corners.ToList();
            始点終点一致の線.Add(始点終点一致の線[0]);
            return GeometryFactory.CreatePointChain(始点終点一致の線);
        }

        /// <summary>
        /// Bridges every gap between consecutive curves with a straight segment, including the gap
        /// from the last curve back to the first, so inner gaps are closed too.
        /// </summary>
        public static CompositeCurve CloseLoop(this CompositeCurve 面形状, double 微小距離の閾値 = 1e-06)
        {
            if (面形状 == null || 面形状.Curves.Count == 0 || GeometryExtensions3.IsClosed2(面形状, 微小距離の閾値))
                return 面形状;

            var 始点終点一致の線 = new List<Curve2>();
            var value = 微小距離の閾値 * 微小距離の閾値;
            for (int i = 0; i < 面形状.Curves.Count; i++)
            {
                始点終点一致の線.Add(面形状.Curves[i]);
                var 面形状i = GeometryExtensions3.EndPoint(面形状.Curves[i]);
                // The modulo pairs the last curve with the first one.
                var 面形状i1 = GeometryExtensions3.GetValue(面形状.Curves[(i + 1) % 面形状.Curves.Count]);

                if (GeometryExtensions3.DistanceSquared(面形状i, 面形状i1) > value)
                    始点終点一致の線.Add(new LineSegment { First = 面形状i, Second = 面形状i1 });
            }
            return new CompositeCurve { Curves = 始点終点一致の線 };
        }
        #endregion

        #region 線素群への変換
        public static Polyline Discretize(this CircularArc 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return new Polyline { Corners = ToPoints(対象の1次要素, 長さ未満の細分化, 最大分割数) };
        }

        public static Polyline Discretize(this Circle 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return new Polyline { Corners = ToPoints(対象の1次要素, 長さ未満の細分化, 最大分割数) };
        }

        public static Polyline Discretize(this LineSegment 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return new Polyline { Corners = ToPoints(対象の1次要素, 長さ未満の細分化, 最大分割数) };
        }

        public static Polyline Discretize(this Polyline 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            // Only the corners are copied; the step and the count limit have no effect here.
            return new Polyline { Corners = 対象の1次要素.Corners.ToList() };
        }

        public static Polyline Discretize(this CompositeCurve 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            // The first point is added once, and each curve then skips its own first point, so
            // shared joints are not doubled.
            var 含まれる線素群 = new List<Vector3D> { GeometryExtensions3.FirstAvailableValue(対象の1次要素) };
            foreach (Curve2 曲線 in GeometryExtensions3.FlattenInstruments(対象の1次要素))
                含まれる線素群.AddRange(ToPointsDynamic(曲線, 長さ未満の細分化, 最大分割数).Skip(1));
            return new Polyline { Corners = 含まれる線素群 };
        }

        public static Polyline DiscretizeDynamic(this Curve2 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            // The dynamic cast picks the overload for the runtime type; a type without a matching
            // overload falls to the private Curve2 version below.
            return Discretize((dynamic)対象の1次要素, 長さ未満の細分化, 最大分割数);
        }

        /// <summary>
        /// This catch-all logs the type name and returns null, so callers of DiscretizeDynamic must
        /// handle null.
        /// </summary>
        private static Polyline Discretize(this Curve2 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            Logger.Error(StringTable.GetCachedText806() + 対象の1次要素.GetType().Name + StringTable.Text166());
            return null;
        }

        private static List<Vector3D> ToPoints(this CircularArc 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            var 個数 = CountArcSamples(対象の1次要素, 長さ未満の細分化, 最大分割数);
            // Samples fall at parameters 1/n, 2/n, … n/n after the start point, which gives n+1
            // points.
            var add = 1d / 個数;
            var ii = add;
            var 含まれる線素群 = new List<Vector3D> { GeometryExtensions3.PresentValue(対象の1次要素) };

            for (int i = 0; i < 個数; i++)
            {
                含まれる線素群.Add(GeometryExtensions3.PointAt(対象の1次要素, ii));
                ii += add;
            }

            return 含まれる線素群;
        }

        private static int CountArcSamples(this CircularArc 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            var 円周 = GeometryExtensions3.ArcSweep(対象の1次要素);

            // The step is at least half the sweep divided by the count limit and at most π/4. For
            // a sweep of π, a limit of 100 and a step of 0.1: the lower bound is about 0.0157, so
            // 0.1 is used and ceil(1.5708 / 0.1) = 16.
            var 微小角度 = Math.Min(Math.PI / 4, Math.Max(円周 * 0.5 / 最大分割数, 長さ未満の細分化));
            return Convert.ToInt32(Math.Ceiling(円周 * 0.5 / 微小角度));
        }

        private static List<Vector3D> ToPoints(this Circle 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            var 個数 = CountCircleSamples(対象の1次要素, 長さ未満の細分化, 最大分割数);
            var add = 1d / 個数;
            var ii = add;
            var 含まれる線素群 = new List<Vector3D> { GeometryExtensions3.AnnuityValue(対象の1次要素) };

            for (int i = 0; i < 個数; i++)
            {
                含まれる線素群.Add(GeometryExtensions3.PointAt(対象の1次要素, ii));
                ii += add;
            }

            return 含まれる線素群;
        }

        private static int CountCircleSamples(this Circle 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            // The same rule as for arcs, using π in place of half the sweep. A limit of 100 and a
            // step of 0.1 give ceil(31.4159) = 32. The π/4 cap makes the count at least 4.
            var 微小角度 = Math.Min(Math.PI / 4, Math.Max(Math.PI / 最大分割数, 長さ未満の細分化));
            return Convert.ToInt32(Math.Ceiling(Math.PI / 微小角度));
        }

        private static List<Vector3D> ToPoints(this LineSegment 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return new List<Vector3D> { 対象の1次要素.First, 対象の1次要素.Second };
        }

        private static List<Vector3D> ToPoints(this Polyline 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return 対象の1次要素.Corners.ToList();
        }

        private static List<Vector3D> ToPointsDynamic(this Curve2 対象の1次要素, double 長さ未満の細分化, int 最大分割数 = 100)
        {
            return ToPoints((dynamic)対象の1次要素, 長さ未満の細分化, 最大分割数);
        }
        #endregion

        #region 重複する線分の除去
        public static List<LineSegment> RemoveOverlaps(this List<LineSegment> 線分群, double 微小距離の閾値 = 1e-06)
        {
            var value = 微小距離の閾値 * 微小距離の閾値;

            // The list is changed in place and returned. Both loops run backwards, so RemoveAt(j)
            // only shifts entries that were already compared, and the earliest copy of each
            // segment is kept.
            for (int i = 線分群.Count - 2; i >= 0; i--)
            {
                for (int j = 線分群.Count - 1; j > i; j--)
                {
                    var 基準 = 線分群[i];
                    var 比較 = 線分群[j];
                    bool 同じ向きで重複 = GeometryExtensions3.DistanceSquared(基準.First, 比較.First) <= value && GeometryExtensions3.DistanceSquared(基準.Second, 比較.Second) <= value;
                    bool 逆向きで重複 = GeometryExtensions3.DistanceSquared(基準.First, 比較.Second) <= value && GeometryExtensions3.DistanceSquared(基準.Second, 比較.First) <= value;
                    // A later segment with the same ends in either direction counts as a
                    // duplicate. For [A, B, reversed A] the result is [A, B].
                    if (同じ向きで重複 || 逆向きで重複)
                        線分群.RemoveAt(j);
                }
            }
            return 線分群;
        }
        #endregion

        #region スプラインの端部の延長
        public static ParametricCurve ExtendSpline(this ParametricCurve 対象の曲線)
        {
            var 同次座標 = CurveConversions.ToArrays(対象の曲線.Points, 対象の曲線.Weights);
            List<double[]> 制御点 = 同次座標.First;
            List<double> ノット = 対象の曲線.Parameters;
            int 次数 = GeometryExtensions3.GetSpanCount(対象の曲線);
            var 延長結果 = ExtendSplineLists(制御点, ノット, 次数);
            var 点と重み = CurveConversions.ToPointsAndWeights(延長結果.First, 同次座標.Second);
            return new ParametricCurve { Points = 点と重み.First, Parameters = 延長結果.Second, Weights = 点と重み.Second };
        }

        private static PairHolder<List<double[]>, List<double>> ExtendSplineLists(List<double[]> 制御点, List<double> ノット, int 次数)
        {
            double[] 端の値 = GeometryExtensions3.EndValues(ノット, 次数);
            // If each end value already occurs at least degree times, the same list instances are
            // returned without change.
            if (GeometryExtensions3.CountValuesEqualTo(ノット, 端の値[0]) >= 次数 && GeometryExtensions3.CountValuesEqualTo(ノット, 端の値[1]) >= 次数)
                return new PairHolder<List<double[]>, List<double>> { First = 制御点, Second = ノット };

            int 始端側の位置 = 次数 - 1;
            // The first call splits at the knot at position degree−1, and the second splits the
            // result at the knot that follows the end-side position.
            var 始端側の分割 = ResampleCore(次数, ノット, 制御点, ノット[始端側の位置], 次数, 始端側の位置, 0);
            int 終端側の位置 = 始端側の分割.First.Count - 次数 - 1;
            var 終端側の分割 = ResampleCore(次数, 始端側の分割.First, 始端側の分割.Second, 始端側の分割.First[終端側の位置 + 1], 次数, 終端側の位置, 0);
            var 新しい制御点 = new List<double[]>();
            var 新しいノット = new List<double>();

            // Degree-many knots and control points are dropped from each end of the twice-split
            // lists.
            for (int i = 次数; i < 終端側の分割.First.Count - 次数; i++)
            {
                新しいノット.Add(終端側の分割.First[i]);
            }
            for (int i = 次数; i < 終端側の分割.Second.Count - 次数; i++)
            {
                新しい制御点.Add(終端側の分割.Second[i]);
            }

            return new PairHolder<List<double[]>, List<double>> { First = 新しい制御点, Second = 新しいノット };
        }
        #endregion

        #region 限定延長
        public static LineSegment Extend(this LineSegment 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // A negative extension trims. If the total length left would fall below the threshold,
            // an error is logged and null is returned.
            if (始端側の延長 + 終端側の延長 + GeometryExtensions3.SegmentLength(線形状) < 微小距離の閾値)
            {
                Logger.Error(StringTable.GetCachedText807());
                return null;
            }

            // The start moves back along the unit direction and the end moves forward; the offset
            // flag has no effect here.
            Vector3 方向 = GeometryExtensions3.UnitEdgeVector(線形状, 微小距離の閾値);
            return new LineSegment { First = 線形状.First - 方向 * 始端側の延長, Second = 線形状.Second + 方向 * 終端側の延長 };
        }

        /// <summary>
        /// With the offset flag set, the work goes to Offset. Otherwise lengths become angles by
        /// dividing by the radius. For radius 2, an EndAngle of π/2 and 1 added at each end, 0.5
        /// rad is added per side, the new EndAngle is about 2.571, and the frame turns by −0.5.
        /// </summary>
        public static Curve2 Extend(this CircularArc 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            if (オフセットで延長)
                return Offset(線形状, 始端側の延長, 終端側の延長, 微小距離の閾値);

            // The passed-in arc itself is rewritten here: its frame is turned by StartAngle and
            // the angles are shifted, so that StartAngle becomes 0 while the shape stays the same.
            if (線形状.StartAngle != 0d)
            {
                線形状.Frame = RotateAroundAxis(線形状.Frame, 線形状.Frame.Rotation, 線形状.Frame.AxisZ, 線形状.StartAngle);
                線形状.EndAngle -= 線形状.StartAngle;
                線形状.StartAngle = 0d;
            }

            double 始端側の角度 = 始端側の延長 / 線形状.Radius;
            double 終端側の角度 = 終端側の延長 / 線形状.Radius;
            if (始端側の角度 + 終端側の角度 + 線形状.EndAngle < 微小距離の閾値)
            {
                Logger.Error(StringTable.GetCachedText808());
                return null;
            }
            // A sweep beyond a full turn by more than the threshold is refused. The threshold is
            // compared in radians here.
            if (始端側の角度 + 終端側の角度 + 線形状.EndAngle - Math.PI * 2 > 微小距離の閾値)
            {
                Logger.Error(StringTable.GetCachedText809());
                return null;
            }

            Frame2 座標系 = 線形状.Frame;
            Frame2 新しい座標系 = RotateAroundAxis(座標系, 座標系.Rotation, 座標系.AxisZ, -始端側の角度);
            return new CircularArc { Frame = 新しい座標系, Radius = 線形状.Radius, StartAngle = 0d, EndAngle = 線形状.EndAngle + 始端側の角度 + 終端側の角度 };
        }

        public static Circle Extend(this Circle 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // Full circles have no ends, so they are returned unchanged with a warning; the
            // ellipse overload below does the same.
            Logger.Warning(StringTable.GetCachedText810());
            return 線形状;
        }

        public static Ellipse2 Extend(this Ellipse2 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            Logger.Warning(StringTable.GetCachedText810());
            return 線形状;
        }

        public static Polyline Extend(this Polyline 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // Closed polylines have no ends and are returned unchanged.
            if (GeometryExtensions3.IsClosed2(線形状, 微小距離の閾値))
            {
                Logger.Warning(StringTable.GetCachedText810());
                return 線形状;
            }
            if (始端側の延長 + 終端側の延長 + GeometryExtensions3.PathLength(線形状) < 微小距離の閾値)
            {
                Logger.Error(StringTable.GetCachedText808());
                return null;
            }

            List<LineSegment> 線分群 = GeometryExtensions3.ToPeriods(線形状);
            // When the trim is longer than the first segment, whole segments are dropped first.
            // With lengths 3, 4 and 5 and a start value of −5, the first segment is dropped, the
            // removed length is −3, and the new first segment is trimmed by −2.
            if (始端側の延長 < 0d && -始端側の延長 > GeometryExtensions3.LengthDynamic(線分群[0]))
            {
                double 削った長さ = -GeometryExtensions3.LengthDynamic(線分群[0]);
                while (削った長さ > 始端側の延長 && 線分群.Count > 1)
                {
                    線分群.RemoveAt(0);
                    削った長さ -= GeometryExtensions3.LengthDynamic(線分群[0]);
                }
                削った長さ += GeometryExtensions3.LengthDynamic(線分群[0]);
                // If only one segment is left, both ends are applied to it at once and the result
                // is returned, because the end-side step would act on that same segment.
                if (線分群.Count > 1)
                    線分群[0] = Extend(線分群[0], 始端側の延長 - 削った長さ, 0d, false, 微小距離の閾値);
                else
                {
                    線分群[0] = Extend(線分群[0], 始端側の延長 - 削った長さ, 終端側の延長, オフセットで延長, 微小距離の閾値);
                    return GeometryFactory.CreatePointChainFromSegments(線分群);
                }
            }
            else
                線分群[0] = Extend(線分群[0], 始端側の延長, 0d, オフセットで延長, 微小距離の閾値);

            // The end side mirrors the start side, dropping segments from the back.
            if (終端側の延長 < 0d && -終端側の延長 > GeometryExtensions3.LengthDynamic(線分群[線分群.Count - 1]))
            {
                double 削った長さ = -GeometryExtensions3.LengthDynamic(線分群[線分群.Count - 1]);
                while (削った長さ > 終端側の延長)
                {
                    線分群.RemoveAt(線分群.Count - 1);
                    削った長さ -= GeometryExtensions3.LengthDynamic(線分群[線分群.Count - 1]);
                }
                削った長さ += GeometryExtensions3.LengthDynamic(線分群[線分群.Count - 1]);
                線分群[線分群.Count - 1] = Extend(線分群[線分群.Count - 1], 0d, 終端側の延長 - 削った長さ, オフセットで延長, 微小距離の閾値);
            }
            else
                線分群[線分群.Count - 1] = Extend(線分群[線分群.Count - 1], 0d, 終端側の延長, オフセットで延長, 微小距離の閾値);

            return GeometryFactory.CreatePointChainFromSegments(線分群);
        }

        public static CompositeCurve Extend(this CompositeCurve 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // The offset flag hands the whole composite to Offset before the closed and length
            // checks run.
            if (オフセットで延長)
                return Offset(線形状, 始端側の延長, 終端側の延長, 微小距離の閾値);
            if (GeometryExtensions3.IsClosed2(線形状, 微小距離の閾値))
            {
                Logger.Warning(StringTable.GetCachedText810());
                return 線形状;
            }
            if (始端側の延長 + 終端側の延長 + GeometryExtensions3.TotalLength(線形状) < 微小距離の閾値)
            {
                Logger.Error(StringTable.GetCachedText808());
                return null;
            }

            // The pieces are trimmed or extended with the same scheme as for polylines, and each
            // piece is extended through ExtendCurve for its own type.
            List<Curve2> 曲線群 = GeometryExtensions3.FlattenInstruments(線形状);
            if (始端側の延長 < 0d && -始端側の延長 > GeometryExtensions3.LengthDynamic(曲線群[0]))
            {
                double 削った長さ = -GeometryExtensions3.LengthDynamic(曲線群[0]);
                while (削った長さ > 始端側の延長 && 曲線群.Count > 1)
                {
                    曲線群.RemoveAt(0);
                    削った長さ -= GeometryExtensions3.LengthDynamic(曲線群[0]);
                }
                削った長さ += GeometryExtensions3.LengthDynamic(曲線群[0]);
                if (曲線群.Count > 1)
                    曲線群[0] = ExtendCurve(曲線群[0], 始端側の延長 - 削った長さ, 0d, オフセットで延長, 微小距離の閾値);
                else
                {
                    曲線群[0] = ExtendCurve(曲線群[0], 始端側の延長 - 削った長さ, 終端側の延長, オフセットで延長, 微小距離の閾値);
                    return new CompositeCurve { Curves = 曲線群 };
                }
            }
            else
                曲線群[0] = ExtendCurve(曲線群[0], 始端側の延長, 0d, オフセットで延長, 微小距離の閾値);

            if (終端側の延長 < 0d && -終端側の延長 > GeometryExtensions3.LengthDynamic(曲線群[曲線群.Count - 1]))
            {
                double 削った長さ = -GeometryExtensions3.LengthDynamic(曲線群[曲線群.Count - 1]);
                while (削った長さ > 終端側の延長)
                {
                    曲線群.RemoveAt(曲線群.Count - 1);
                    削った長さ -= GeometryExtensions3.LengthDynamic(曲線群[曲線群.Count - 1]);
                }
                削った長さ += GeometryExtensions3.LengthDynamic(曲線群[曲線群.Count - 1]);
                曲線群[曲線群.Count - 1] = ExtendCurve(曲線群[曲線群.Count - 1], 0d, 終端側の延長 - 削った長さ, オフセットで延長, 微小距離の閾値);
            }
            else
                曲線群[曲線群.Count - 1] = ExtendCurve(曲線群[曲線群.Count - 1], 0d, 終端側の延長, オフセットで延長, 微小距離の閾値);

            return new CompositeCurve { Curves = 曲線群 };
        }

        public static Curve2 ExtendCurve(this Curve2 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // Runtime dispatch sends each curve to its own Extend overload; types without one
            // reach the private fallback.
            return Extend((dynamic)線形状, 始端側の延長, 終端側の延長, オフセットで延長, 微小距離の閾値);
        }

        private static Curve2 Extend(this Curve2 線形状, double 始端側の延長 = 0d, double 終端側の延長 = 0d, bool オフセットで延長 = false, double 微小距離の閾値 = 1e-06)
        {
            // Logs the unsupported type name and returns null, which leaves a null entry when this
            // is called from the composite overload.
            Logger.Error(StringTable.GetCachedText811() + 線形状.GetType().Name + StringTable.Text166());
            return null;
        }
        #endregion
    }
}
