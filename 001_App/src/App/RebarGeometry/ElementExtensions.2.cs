using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Resources;
using RevitExtensions;
using RoutingGeometry = Routing.GeometryExtensions;
using ExportOptions = App.Settings.ExportOptions;
using LineSegment = Geometry.LineSegment;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {





        public static double PopulationVariance(this List<double> values)
        {
            // An empty or null list has a variance of 0, which makes it win any comparison against
            // a non-empty split.
            if (values == null || values.Count == 0)
                return 0;

            // 計算平均值
            var mean = values.Average();
            // 計算方差（個體偏離平均的距離平方的平均值）
            var sumOfSquares = values.Sum(x => Math.Pow(x - mean, 2));
            // This divides by the count rather than count - 1, which gives the population
            // variance. For example, 2 and 4 have a mean of 3 and a variance of 1.
            var variance = sumOfSquares / values.Count;

            return variance;
        }



        public static List<List<LineSegment>> GetCombinationsUpTo(this List<LineSegment> segments, int n)
        {
            // When n equals the count, the input list itself is returned as the only combination,
            // not a copy.
            if (n == segments.Count)
                return new List<List<LineSegment>> { segments };

            if (n > segments.Count)
                return new List<List<LineSegment>>();

            var combinations = new List<List<LineSegment>>();
            for (var size = n; size <= segments.Count; size++)
            {
                combinations.AddRange(segments.GetCombinationsOfSize(size));
            }
            return combinations;
        }

        public static List<List<LineSegment>> GetCombinationsOfSize(this List<LineSegment> segments, int n)
        {
            List<List<LineSegment>> result = new List<List<LineSegment>>();
            BuildCombinations(segments, n, 0, new List<LineSegment>(), result);
            return result;
        }

        public static void BuildCombinations(List<LineSegment> segments, int n, int start, List<LineSegment> current, List<List<LineSegment>> result)
        {
            if (current.Count == n)
            {
                // A copy is stored because current keeps changing as the recursion backtracks.
                result.Add(new List<LineSegment>(current));
                return;
            }

            for (int i = start; i < segments.Count; i++)
            {
                current.Add(segments[i]);
                BuildCombinations(segments, n, i + 1, current, result);
                // Removing the last item restores current before the next index is tried.
                current.RemoveAt(current.Count - 1);
            }
        }

        /// <summary>
        /// 判斷線段組合的分佈是否足夠
        /// 
        /// 邏輯：
        /// 1. 找出最短線段長度
        /// 2. 計算比例尺寸 = 最小長度 × ratio
        /// 3. 計算線段組合的投影重疊長度
        /// 4. 判斷投影重疊長度 >= 比例尺寸，成立則為這個分群，否則放棄這個分群。
        /// </summary>
        public static bool HasSufficientSpread(this List<LineSegment> segments, double ratio = 0.5, double tolerance = 0.000001)
        {
            if (segments == null || segments.Count < 2)
                return false;

            // 1. 找出最小長度
            var minLength = segments.Min(pair => GeometryExtensions3.Distance(pair.First, pair.Second));

            // 2. 計算比例尺寸 = 最小長度 × ratio
            var threshold = minLength * ratio;

            // 3. 計算投影重疊長度
            var overlap = RoutingGeometry.ComputeProjectionOverlap(segments, tolerance);

            // 4. 判斷長度是否達到比例尺寸
            return overlap >= threshold;
        }

        /// <summary>
        /// 將 MEP Curve 列表按照容許長度限制進行分段
        /// 會分別從延伸方向順序和反序各嘗試一次分段，選擇分段長度較均勻（方差較小）的方案
        /// </summary>
        /// <param name="curves">要分段的管線或風管列表</param>
        /// <param name="maxLength">容許長度</param>
        /// <param name="settings">打標系統設定</param>
        /// <returns>分段後的管線或風管列表，每個子列表代表一段連續的管線或風管</returns>
        public static List<List<MEPCurve>> SplitCurvesByLength(
            this List<MEPCurve> curves,
            double maxLength,
            IExportSettings settings
        )
        {
            // 嘗試從正序開始分段
            var forward = ChunkBySum(curves, maxLength, settings);

            // 嘗試從反序開始分段
            var reversedCurves = curves.AsEnumerable()
                .Reverse()
                .ToList();

            // The run is split from both ends because greedy chunking leaves its short remainder
            // at the end it finishes on.
            var backward = ChunkBySum(reversedCurves, maxLength, settings);

            // 計算每個分段方案的各段延伸長度
            var forwardLengths = forward.Select(x => x.Sum(c => GetElementLength(c, settings, true))).ToList();
            var backwardLengths = backward.Select(x => x.Sum(c => GetElementLength(c, settings, true))).ToList();

            // Lower variance means more even segment lengths. On a tie the forward split wins.
            var forwardVariance = forwardLengths.PopulationVariance();
            var backwardVariance = backwardLengths.PopulationVariance();

            // 選擇分段長度方差較小的方案，如果相等則選擇正序
            return (forwardVariance <= backwardVariance) ? forward : backward;
        }
        public static List<List<MEPCurve>> ChunkBySum(
        this List<MEPCurve> curves,
        double maxLength,
        IExportSettings settings
        )
        {
            // Both the running list and the total are reset only after a chunk is closed.
            var current = new List<MEPCurve>();
            var chunks = new List<List<MEPCurve>>();
            foreach (var curve in curves)
            {
                current.Add(curve);
                var length = GetElementLength(curve, settings, true);
                // The total is recomputed over the whole chunk on every step, which is quadratic
                // in the chunk size.
                var total = current.Sum(c => GetElementLength(c, settings, true));
                // A chunk closes only after it goes over maxLength, so each closed chunk includes
                // the curve that pushed it past the limit. For example, lengths 4, 4, 4 with a
                // limit of 6 give [4, 4] and [4]. A single curve longer than the limit forms a
                // chunk of its own.
                if (total > maxLength)
                {
                    chunks.Add(current);
                    current = new List<MEPCurve>();
                }
            }
            // The leftover tail can be shorter than the limit.
            if (current.Count > 0)
                chunks.Add(current);
            // 返回分段後的結果，每個子列表代表一段
            return chunks.Select(x => x.OrderByDescending(c => GetElementLength(c, settings, true)).ToList()).ToList();
        }

    }
}
