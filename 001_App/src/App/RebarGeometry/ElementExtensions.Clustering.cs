/*
 * Groups Revit elements and MEP curves into the bundles used for tagging and export. Curve runs
 * are split into chunks by cumulative length, running both forward and backward, and the split
 * whose chunk lengths vary least is kept. Elements are clustered by their projected position on
 * the work plane, and elements with two-corner curves are grouped recursively into subsets whose
 * projections overlap enough. Type and category grouping feeds these steps. GroupElementsInPanels
 * clears and fills the shared elementInfoCache before IsWithinDistanceOnPlane reads it, so that
 * method only works on elements cached by the current panel pass.
 */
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





        /// <summary>
        /// Divides by Count, not Count - 1, so this is the population variance. For [2, 4] the mean
        /// is 3, the squared deviations sum to 2, and the result is 1. A null or empty list yields
        /// 0, so an empty split compares as perfectly even.
        /// </summary>
        public static double PopulationVariance(this List<double> values)
        {
            if (values == null || values.Count == 0)
                return 0;

            // 計算平均值
            var mean = values.Average();
            // 計算方差（個體偏離平均的距離平方的平均值）
            var sumOfSquares = values.Sum(x => Math.Pow(x - mean, 2));
            var variance = sumOfSquares / values.Count;

            return variance;
        }



        /// <summary>
        /// Returns every subset whose size runs from n up to the full count, not just those of size
        /// n. For 3 segments and n = 2 it returns the three pairs and then the single triple.
        /// Smaller sizes come first, which FindBestPointPairSubset relies on. When n equals the
        /// count, the input list itself is the only entry, and it is not copied.
        /// </summary>
        public static List<List<LineSegment>> GetCombinationsUpTo(this List<LineSegment> segments, int n)
        {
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

        /// <summary>
        /// The result holds C(count, n) lists, so cost grows combinatorially with the number of
        /// segments.
        /// </summary>
        public static List<List<LineSegment>> GetCombinationsOfSize(this List<LineSegment> segments, int n)
        {
            List<List<LineSegment>> result = new List<List<LineSegment>>();
            BuildCombinations(segments, n, 0, new List<LineSegment>(), result);
            return result;
        }

        /// <summary>
        /// Backtracking builds subsets in increasing index order. Each index is chosen only after
        /// the ones before it, so no subset is produced twice.
        /// </summary>
        public static void BuildCombinations(List<LineSegment> segments, int n, int start, List<LineSegment> current, List<List<LineSegment>> result)
        {
            if (current.Count == n)
            {
                // The shared current list keeps changing as the search goes on, so a snapshot is
                // stored at this point.
                result.Add(new List<LineSegment>(current));
                return;
            }

            for (int i = start; i < segments.Count; i++)
            {
                current.Add(segments[i]);
                BuildCombinations(segments, n, i + 1, current, result);
                // Undoes the Add above, so the next loop iteration starts from the same prefix.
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
            // A single segment has no overlap to measure, so fewer than two segments is never a
            // valid group.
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

            // These chunks come from the reversed sequence. Each chunk is still sorted by length
            // inside ChunkBySum, so only where the chunk boundaries fall differs from the forward
            // run.
            var backward = ChunkBySum(reversedCurves, maxLength, settings);

            // 計算每個分段方案的各段延伸長度
            var forwardLengths = forward.Select(x => x.Sum(c => GetElementLength(c, settings, true))).ToList();
            // Both variances use the same extended-length measure that ChunkBySum used to place
            // the boundaries.
            var backwardLengths = backward.Select(x => x.Sum(c => GetElementLength(c, settings, true))).ToList();

            var forwardVariance = forwardLengths.PopulationVariance();
            var backwardVariance = backwardLengths.PopulationVariance();

            // 選擇分段長度方差較小的方案，如果相等則選擇正序
            return (forwardVariance <= backwardVariance) ? forward : backward;
        }
        /// <summary>
        /// Greedy split: a curve is added first, and then the running total is checked. The curve
        /// that pushes the total past maxLength therefore stays in the chunk it closes, so every
        /// chunk except the last exceeds maxLength. With lengths 3, 4, 5 and maxLength 6, the
        /// chunks are [3, 4] (total 7) and [5]. A single curve longer than maxLength closes a chunk
        /// on its own.
        /// </summary>
        public static List<List<MEPCurve>> ChunkBySum(
        this List<MEPCurve> curves,
        double maxLength,
        IExportSettings settings
        )
        {
            var current = new List<MEPCurve>();
            var chunks = new List<List<MEPCurve>>();
            foreach (var curve in curves)
            {
                current.Add(curve);
                var length = GetElementLength(curve, settings, true);
                var total = current.Sum(c => GetElementLength(c, settings, true));
                if (total > maxLength)
                {
                    chunks.Add(current);
                    current = new List<MEPCurve>();
                }
            }
            // The trailing chunk that never reached maxLength is kept rather than dropped.
            if (current.Count > 0)
                chunks.Add(current);
            // 返回分段後的結果，每個子列表代表一段
            return chunks.Select(x => x.OrderByDescending(c => GetElementLength(c, settings, true)).ToList()).ToList();
        }

        /// <summary>
        /// 將元素列表依照座標位置分群
        /// 以元素在打標平面上的投影點進行分群，同一位置的元素會被分在同一群
        /// 沒有位置資訊的元素各自成為一群
        /// </summary>
        /// <param name="elements">要分群的元素列表</param>
        /// <param name="settings">打標系統設定（用於取得打標平面）</param>
        /// <param name="options">打標類型設定</param>
        /// <param name="maxDistance">最大分群距離</param>
        /// <param name="limitByBoundingBox">是否依元素外框尺寸限制分群距離</param>
        /// <returns>分群後的元素列表</returns>
        public static List<List<Element>> ClusterByPosition(
            this List<Element> elements,
            IExportSettings settings,
            ExportOptions options,
            double maxDistance,
            bool limitByBoundingBox = true
        )
        {
            // With null settings or no plane, nothing can be projected. Each element is then
            // returned as its own group after a warning.
            Plane 平面 = settings != null ? ElementConverters.ToPlane(settings.Profile.WorkPlane) : null;
            if (平面 == null)
            {
                Logger.Warn(StringTable.ElementNotOnDrawingPlane());
                return elements.Select(x => new List<Element> { x }).ToList();
            }

            var boundingBoxes = new List<BoundingBoxXYZ>();
            // Seeding with 0 keeps sizes.Max() valid when no element has a bounding box. The size
            // limit then becomes 0.
            var sizes = new List<double> { 0 };
            var projectedPoints = new Dictionary<ElementId, Vector3D>();

            var result = new List<List<Element>>();

            // --- 1. 預先計算所有元素在工作平面上的投影座標 ---
            foreach (var element in elements)
            {
                XYZ point = null;

                var location = element.Location;
                // Elements without a location, or whose location is neither a point nor a curve,
                // go straight into the result as single-element groups. They take no part in
                // clustering.
                if (location == null)
                {
                    result.Add(new List<Element>() { element });
                    continue;
                }

                switch (location)
                {
                    case LocationPoint lp:
                        point = lp.Point;
                        break;
                    case LocationCurve lc:
                        // Normalized parameter 0.5 takes the curve's midpoint as its position.
                        point = lc.Curve.Evaluate(0.5, true);
                        break;
                }

                var projected = point != null ? ElementConverters.XyzToPointData(PointTransforms.ProjectOntoPlane(point, 平面)) : null;

                if (projected == null)
                {
                    result.Add(new List<Element>() { element });
                    continue;
                }

                projectedPoints[element.Id] = projected;

                // The projected diagonal of the bounding box measures the element's footprint on
                // the plane. The largest footprint caps the clustering distance.
                var box = element.get_BoundingBox(null);
                if (box is not null)
                    sizes.Add(
                            PointTransforms.ProjectOntoPlane(box.Min, 平面)
                            .DistanceTo(PointTransforms.ProjectOntoPlane(box.Max, 平面))
                    );
            }

            // --- 2. 分群邏輯 ---
            var distance = maxDistance;

            if (limitByBoundingBox == true)
            {
                // The cap is three times the largest footprint after ConvertToInternal. For
                // example, a footprint of 2 gives a cap of 6, so a maxDistance of 10 becomes 6. If
                // no boxes exist, the distance becomes 0.
                var sizeLimit = 3 * ElementConverters.ConvertToInternal(sizes.Max(), SpecTypeId.Length);
                distance = Math.Min(sizeLimit, maxDistance);
            }

            var points = projectedPoints.Values.ToList();
            var clusters = GeometryExtensions.ClusterPoints(points, distance, 1);

            // Compared with all elements, including those already placed as singles. If every
            // element ended up alone, the distance is widened to three times the closest pair's
            // spacing, still capped by maxDistance. Points 1 apart with a distance of 0 are
            // retried at 3.
            if (clusters.Count == elements.Count)
            {
                var widenedDistance = Math.Min(maxDistance, RoutingGeometry.MinPairwiseDistance(points) * 3.0);
                if (widenedDistance > distance)
                {
                    clusters = GeometryExtensions.ClusterPoints(points, widenedDistance, 1);
                }
            }

            foreach (var cluster in clusters)
            {
                var members = new List<Element>();
                // Cluster points are mapped back to elements by near-exact coordinate match.
                // Elements that share one projected point all join the cluster. The Contains check
                // keeps an element from being added twice when several cluster points match it.
                foreach (var clusterPoint in cluster)
                {
                    foreach (var candidate in elements)
                    {
                        if (members.Contains(candidate))
                            continue;

                        if (projectedPoints.TryGetValue(candidate.Id, out var candidatePoint))
                        {
                            if (GeometryExtensions3.Distance(candidatePoint, clusterPoint) <= 0.000001)
                                members.Add(candidate);
                        }
                    }
                }

                result.Add(members);
            }

            return result;
        }
        /// <summary>
        /// Both elements must already be in elementInfoCache, which holds positions already
        /// projected onto Profile.Left. The points are then projected onto the work plane and
        /// compared within tolerance.
        /// </summary>
        public static bool IsWithinDistanceOnPlane(Element first, Element second, IExportSettings settings, double tolerance = 0.000001)
        {
            var firstPoint = elementInfoCache[first];
            var secondPoint = elementInfoCache[second];
            var pose = settings.Profile.WorkPlane;
            var firstProjected = GeometryExtensions2.ProjectPointOntoPlane(firstPoint, pose);
            var secondProjected = GeometryExtensions2.ProjectPointOntoPlane(secondPoint, pose);
            return GeometryExtensions3.Distance(firstProjected, secondProjected) <= tolerance;
        }
        /// <summary>
        /// 對元素列表精確分群為兩部分
        /// 輸出兩個陣列，分別代表"成功分群"和"無法分群"的元素陣列
        /// "精確分群"不允許有一個元素同時屬於兩個分群
        /// </summary>
        public static PairHolder<List<List<Element>>, List<Element>> FindBestPointPairSubset(
            this List<Element> elements,
            IExportSettings settings,
            double ratio = 0.5,
            double side = 0.000001,
            double tolerance = 0.000001
        )
        {
            // With fewer than two elements no pair can form, so everything is returned as
            // ungrouped.
            if (elements == null || elements.Count < 2)
                return new PairHolder<List<List<Element>>, List<Element>>() { First = new List<List<Element>>(), Second = elements ?? new List<Element>() };

            var pairs = new List<ValueTuple<Element, LineSegment>>();
            foreach (var element in elements)
            {
                try
                {
                    var curve = GetElementCurves(element, settings);
                    // Only elements whose curve has exactly two corners become segments. Elements
                    // that throw while their curve is read are skipped silently, and they end up
                    // in the ungrouped output.
                    if (curve == null || curve.Corners.Count != 2)
                        continue;

                    var segment = new LineSegment()
                    {
                        First = curve.Corners[0],
                        Second = curve.Corners[1],
                    };

                    pairs.Add((element, segment));
                }
                catch { }
            }

            if (pairs.Count < 2)
                return new PairHolder<List<List<Element>>, List<Element>>() { First = new List<List<Element>>(), Second = elements };

            var segments = pairs.Select(x => x.Item2).ToList();

            var best = new List<LineSegment>();
            int bestCount = 0;

            // Candidates arrive in ascending size, and sizes not larger than the current best are
            // skipped. The result is therefore the first qualifying subset of the largest
            // qualifying size. Subset counts double with each element, so large inputs are costly.
            foreach (var candidate in segments.GetCombinationsUpTo(2))
            {
                if (candidate.Count <= bestCount)
                    continue;

                if (candidate.HasSufficientSpread(ratio, tolerance))
                {
                    best = candidate;
                    bestCount = candidate.Count;
                }
            }

            // 如果沒有找到可分群的元素，返回原始列表
            if (best.Count == 0)
                return new PairHolder<List<List<Element>>, List<Element>>() { First = new List<List<Element>>(), Second = elements };

            // 找出已分群的元素
            var grouped = best.Select(s => pairs.First(p => p.Item2 == s).Item1).ToList();

            // 從原始列表中找出剩餘的未分群元素
            var remaining = elements.Where(x => !grouped.Contains(x)).ToList();

            // 繼續嘗試分群剩餘元素
            var next = remaining.FindBestPointPairSubset(settings, ratio, side, tolerance);

            // 結果：當前分群 + 後續遞歸的分群
            var groupedResult = new List<List<Element>>() { grouped };
            // Groups found earlier come first, so the largest overlapping subset leads the list.
            groupedResult.AddRange(next.First);

            return new PairHolder<List<List<Element>>, List<Element>>() { First = groupedResult, Second = next.Second };
        }
        /// <summary>
        /// 將元素列表依照類型分群後交給鋼筋組分群處理
        /// 只有單一元素的類型群組會直接列為未分群元素
        /// </summary>
        public static PairHolder<List<List<Element>>, List<Element>> GroupElementsForBundling(
            this List<Element> elements,
            BundleContext context,
            ExportOptions options,
            Dictionary<Element, SettingsBase> elementSettings
        )
        {
            var singles = new List<Element>();
            var groups = new List<List<Element>>() { elements };

            // Only the 埋入 and Kind1 layouts are partitioned first. The elements set aside by that
            // partition start the singles list.
            if ((options.Layout == SharedKindD.埋入) || (options.Layout == SharedKindD.Kind1))
            {
                var partition = PartitionElements(elements, context, options);
                groups = partition.First;
                singles = partition.Second;
            }

            var typeGroups = new List<List<Element>>();
            foreach (var group in groups)
            {
                foreach (var typeGroup in group.GroupBy(x => x.GetTypeId()))
                {
                    var members = typeGroup.ToList();
                    // A type with only one member cannot form a bundle, so that element is treated
                    // as single.
                    if (members.Count == 1)
                        singles.Add(members[0]);
                    else
                        typeGroups.Add(members);
                }
            }

            var rebarSets = GroupRebarSets(typeGroups, context, options, elementSettings);
            var grouped = rebarSets.First;
            // Elements that GroupRebarSets could not bundle are added after the singles collected
            // above.
            singles.AddRange(rebarSets.Second);

            return new PairHolder<List<List<Element>>, List<Element>>() { First = grouped, Second = singles };
        }
        /// <summary>
        /// 將元素陣列依照分群條件分群
        /// 
        /// 分群流程：
        /// 1. 依打標類型先將元素分割為可分群及排除的元素
        /// 2. 可分群的元素依元素類型及位置分群
        /// 3. 排除的元素依類別及位置分群
        /// </summary>
        /// <param name="elements">要分群的元素列表</param>
        /// <param name="settings">打標系統設定（用於取得打標平面）</param>
        /// <param name="options">打標類型設定</param>
        /// <param name="elementSettings">元素對應的設定</param>
        /// <param name="limitByBoundingBox">是否依元素外框尺寸限制分群距離</param>
        /// <returns>分群後的元素列表</returns>
        public static List<List<Element>> ClusterElementsByGroup(
            this List<Element> elements,
            IExportSettings settings,
            ExportOptions options,
            Dictionary<Element, SettingsBase> elementSettings,
            bool limitByBoundingBox
        )
        {
            // Returns early so that group.First() below never runs on an empty group.
            if (!elements.Any())
                return new List<List<Element>>();

            var excluded = new List<Element>();
            var groups = new List<List<Element>>() { elements };

            // 1. 依打標類型先進行分割
            if ((options.Layout == SharedKindD.埋入) || (options.Layout == SharedKindD.Kind1))
            {
                var partition = PartitionElements(elements, settings, options);
                groups = partition.First;
                excluded = partition.Second;
            }

            // 2. 依元素類型及位置分群
            var result = new List<List<Element>>();

            foreach (var group in groups)
            {
                // If the group's first element has no settings, the whole group is skipped. None
                // of its elements appear in the result.
                if (!elementSettings.TryGetValue(group.First(), out var groupSettings))
                    continue;

                // The clustering tolerance from the first element's settings applies to every type
                // subgroup in this group.
                var maxDistance = GetSourceKey(groupSettings).Clustering.Tolerance;
                foreach (var typeGroup in group.GroupBy(x => x.GetTypeId()))
                {
                    result.AddRange(
                        typeGroup.ToList().ClusterByPosition(settings, options, maxDistance, limitByBoundingBox)
                    );
                }
            }

            // 3. 排除的元素依類別及位置分群
            foreach (var categoryGroup in excluded.GroupBy(x => x.Category.Id))
            {
                if (!elementSettings.TryGetValue(categoryGroup.First(), out var groupSettings))
                    continue;

                var maxDistance = GetSourceKey(groupSettings).Clustering.Tolerance;
                result.AddRange(
                    categoryGroup.ToList().ClusterByPosition(settings, options, maxDistance, limitByBoundingBox)
                );
            }

            return result;
        }
        public static List<ElementGroup> GroupElementsInPanels(
            this List<ElementGroup> groups,
            IExportSettings settings
        )
        {
            // Clears positions left over from earlier calls, so IsWithinDistanceOnPlane sees only
            // elements from this pass.
            elementInfoCache.Clear();

            // 2. 執行分群
            var result = new List<ElementGroup>();
            foreach (var group in groups)
            {
                var positionGroups = new List<List<Element>>();

                // Caches each element's position projected onto Profile.Left.
                // IsWithinDistanceOnPlane later reads these values.
                group.Elements.ForEach(
                    e => elementInfoCache[e] = e.Location.ToPositionPoint().ProjectPointOntoPlane(settings.Profile.Left)
                );

                // --- 3. 初始分組（平面投影位置相同者同群） ---
                foreach (var element in group.Elements)
                {
                    bool found = false;
                    foreach (var positionGroup in positionGroups)
                    {
                        // Greedy grouping: an element joins the first group containing any member
                        // at the same projected position. Otherwise it starts a new group, so
                        // group order follows element order.
                        if (positionGroup.Any(x => IsWithinDistanceOnPlane(element, x, settings)))
                        {
                            found = true;
                            positionGroup.Add(element);
                            break;
                        }
                    }

                    if (!found)
                        positionGroups.Add(new List<Element>() { element });
                }

                var offset = settings.Profile.Left;
                var location = settings.Profile.WorkPlane.Location;

                // Every position group is sorted along the tag direction of the group's first
                // element, so the order inside each group is the same.
                var sortedGroups = positionGroups.Select(x =>
                    x.SortAlong(
                        group.Elements[0].GetTagPlacement(settings, location, offset, true).Direction
                    )
                ).ToList();

                foreach (var sortedGroup in sortedGroups)
                {
                    // Only the first element after sorting is emitted, each in its own
                    // ElementGroup. Three elements at two distinct positions therefore produce two
                    // groups of one element each.
                    result.Add(new ElementGroup()
                    {
                        Elements = new List<Element>() { sortedGroup[0] },
                        Settings = group.Settings,
                    });
                }
            }
            return result;
        }
    }
}
