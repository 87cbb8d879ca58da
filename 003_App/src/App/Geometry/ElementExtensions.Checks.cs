/*
 * Classifies Revit elements and groups them for later processing. The visibility, tag, region, MEP
 * and family checks each look at one element and its type or view. Connectivity results are cached
 * per element key in the caching context. The grouping methods can first partition elements by
 * topology when the document context mode is Auto or Topological, then split them by level and by
 * a height threshold taken from each group's key. Chain extraction turns elements into two-point
 * centerline segments, searches the segments sorted by length for the largest acceptable subset by
 * backtracking, and repeats on the elements left over.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using System;
using System.Windows.Documents;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;
using System.Windows.Media;
using App.Core;
using Geometry.Model;
using Model;
using PathPlanning;
using RevitHelpers;

// ReSharper disable once RedundantUsingDirective
// ReSharper disable RedundantUsingDirective

namespace App.Geometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Read from a wall in the structural branch of IsVisibleInDiscipline, where an integer
        /// value of 1 makes the wall count as visible.
        /// </summary>
        private const BuiltInParameter StructuralWallParameter = (BuiltInParameter)(-1001596);
        /// <summary>
        /// Read from the view in the MEP branch of IsVisibleInDiscipline, where a missing parameter
        /// counts as visible and otherwise only the value 1 does.
        /// </summary>
        private const BuiltInParameter DisciplineDisplayParameter = (BuiltInParameter)(-1154613);

        #region [M] Discipline visibility: IsVisibleInDiscipline, BuildCategoryList · 2
        /// <summary>
        /// The result depends on the view's discipline. Structural views accept structural
        /// categories and walls whose structural parameter is 1. Mechanical, Electrical and
        /// Plumbing views accept categories in CategoryList, subject to the view's display
        /// parameter. Every other discipline returns false, and so does any element without a model
        /// category.
        /// </summary>
        public static bool IsVisibleInDiscipline(this Element element, x4e905feb18d0542b.ExportElementRef reference)
        {
            // The null category check comes first so that the later Category reads cannot
            // dereference null.
            if (element.Category == null || reference.View.Discipline == ViewDiscipline.Architectural)
                return false;
            
            if (!(element.Category.CategoryType == CategoryType.Model))
                return false;

            var discipline = reference.View.Discipline;
            // Casting the id value lets the category be compared against the BuiltInCategory lists
            // used in both branches.
            var category = (BuiltInCategory)RevitExtensions.GetIdValue(element.Category.Id);

            if (discipline != ViewDiscipline.Structural)
            {
                var mepDisciplines = new[]
                {
                    ViewDiscipline.Mechanical,
                    ViewDiscipline.Electrical,
                    ViewDiscipline.Plumbing
                };
                if (mepDisciplines.Contains(discipline))
                {
                    // CategoryList is built by the first MEP query and reused by every later call.
                    if (CategoryList == null)
                        CategoryList = BuildCategoryList();
                    if (CategoryList.Contains(category))
                    {
                        var displayParameter = reference.View.get_Parameter(DisciplineDisplayParameter);
                        if (displayParameter == null)
                            return true;
                        return displayParameter.AsInteger() == 1;
                    }
                }

                // Reached for disciplines that are neither structural nor MEP, and for MEP views
                // whose category is not in CategoryList.
                return false;
            }

            if (x4e905feb18d0542b.CategoryLists.StructuralCategories.Contains(category))
                return true;

            // Outside the structural category list, only a wall can still qualify, through its own
            // parameter.
            if (!(element is Wall wall)) return false;
            
            var structuralParameter = wall.get_Parameter(StructuralWallParameter);
            return structuralParameter != null && structuralParameter.AsInteger() == 1;
        }
        
        /// <summary>
        /// Gathers the structural, electrical and plumbing categories, removes any category found
        /// in all three of the mechanical, architectural and generic groups, and drops duplicates.
        /// For example, an electrical category that also belongs to mechanical, architectural and
        /// generic is removed, while one shared only by mechanical and architectural stays.
        /// </summary>
        public static List<BuiltInCategory> BuildCategoryList()
        {
            var categories = x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.StructuralGroup).ToList();
            categories.AddRange(x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.ElectricalGroup));
            categories.AddRange(x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.PlumbingGroup));
            var architectural = x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.ArchitecturalGroup);
            var mechanical = x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.MechanicalGroup);
            var generic = x7f540cbd77322238.CategoryCollections.GetCategories(x9195353df3a9f211.CategoryGroups.GenericGroup);
            // Intersecting the three groups keeps only the categories common to all of them; the
            // mechanical group itself is never added to the list.
            var shared = mechanical.Intersect(architectural).Intersect(generic).ToHashSet();
            categories = categories.Except(shared).ToList();
            // Distinct is needed because a category can appear in more than one of the three added
            // groups.
            return categories.Distinct().ToList();
        }
        #endregion

        #region [M] 孤立标记
        /// <summary>
        /// 判断标记元素是否已孤立
        /// </summary>
        public static bool IsOrphanedTag(this Element element)
        {
            // Only these two tag types are checked for IsOrphaned; any other element returns
            // false.
            switch (element)
            {
                case SpatialElementTag spatialTag:
                    return spatialTag.IsOrphaned;
                case IndependentTag independentTag:
                    return independentTag.IsOrphaned;
                default:
                    return false;
            }
        }
        #endregion

        #region [M] 填充区域
        /// <summary>
        /// 判断元素是否为非遮罩的填充区域
        /// </summary>
        public static bool IsNonMaskingRegion(this Element element)
        {
            // All conditions must hold: the element is a FilledRegion, its type resolves to a
            // FilledRegionType, and that type has IsMasking false. An unresolved type gives false.
            return element is FilledRegion && element.Document.GetElement(element.GetTypeId()) is FilledRegionType regionType && !regionType.IsMasking;
        }

        /// <summary>
        /// 判断元素是否为遮罩区域
        /// </summary>
        public static bool IsMaskingRegion(this Element element)
        {
            // An element without a category maps to InvalidElementId, whose value is then tested
            // against RegionCategories like any other.
            var category = (BuiltInCategory)RevitExtensions.GetIdValue(element.Category?.Id ?? ElementId.InvalidElementId);
            if (!x4e905feb18d0542b.CategoryLists.RegionCategories.Contains(category))
                return false;

            // An element in a region category that is not a FilledRegion is treated as masking
            // without further checks.
            if (!(element is FilledRegion filledRegion))
                return true;

            var isMasking = filledRegion.IsMasking;
            // The type's flag is read only when the instance reports non-masking, so the result is
            // true if either flag is true.
            if (!isMasking)
            {
                if (element.Document.GetElement(element.GetTypeId()) is FilledRegionType regionType)
                    isMasking = regionType.IsMasking;
            }
            return isMasking;
        }
        #endregion

        #region [M] 方差
        /// <summary>
        /// 总体方差计算
        /// </summary>
        public static double PopulationVariance(this List<double> values)
        {
            // Null or empty input returns 0 instead of letting Average throw on an empty sequence.
            if (values == null || values.Count == 0)
                return 0;
                
            var mean = values.Average();
            var sumOfSquares = values.Sum(value => Math.Pow(value - mean, 2));
            // Divides by the count, not by the count minus one. Example: for 1, 2, 3 the mean is
            // 2, the squared deviations are 1, 0 and 1, their sum is 2, and the variance is 2 / 3
            // ≈ 0.667.
            return sumOfSquares / values.Count;
        }
        #endregion

        #region [M] 拓扑组集合
        /// <summary>
        /// 按拓扑组和标高对元素分组
        /// </summary>
        public static List<List<Element>> GroupElementsIntoSets(this List<Element> elements, x4e905feb18d0542b.ExtractionContext context, x49477a8d420d3da1.DocumentContext documentContext, Dictionary<Element, x49477a8d420d3da1.DocumentKey> keys, bool flag)
        {
            // Empty input must return early, because group.First() below would throw on an empty
            // group.
            if (!elements.Any()) return new List<List<Element>>();

            var ungrouped = new List<Element>();
            // Without topological partitioning, the whole input is one group and nothing is left
            // ungrouped.
            var groups = new List<List<Element>> { elements };

            var mode = documentContext.Mode;
            
            if (mode == GroupingMode.Auto || mode == GroupingMode.Topological)
            {
                // PartitionElements returns the topological groups as First and the elements it
                // left out as Second; both are split below.
                var partition = PartitionElements(elements, context, documentContext);
                groups = partition.First;
                ungrouped = partition.Second;
            }

            var result = new List<List<Element>>();

            foreach (var group in groups)
            {
                // The group's first element chooses the key, and so the height threshold, for the
                // whole group. A group whose first element has no key is skipped entirely.
                if (!keys.TryGetValue(group.First(), out var key)) continue;

                var height = ResolveKeyContext(key).Settings.HeightThreshold;
                // Each group is split again by level, and each level subset goes to SplitGroups
                // with the same threshold and flag.
                var levelGroups = group.GroupBy(e => e.LevelId);

                foreach (var levelGroup in levelGroups)
                {
                    result.AddRange(SplitGroups(levelGroup.ToList(), context, documentContext, height, flag));
                }
            }

            // Ungrouped elements are grouped only by level, and each level set takes its threshold
            // from its own first element's key.
            foreach (var levelGroup in ungrouped.GroupBy(e => e.LevelId))
            {
                if (!keys.TryGetValue(levelGroup.First(), out var key)) continue;

                var height = ResolveKeyContext(key).Settings.HeightThreshold;
                result.AddRange(SplitGroups(levelGroup.ToList(), context, documentContext, height, flag));
            }

            return result;
        }

        /// <summary>
        /// 按拓扑组和标高分组，单元素组归入剩余元素
        /// </summary>
        public static Pair<List<List<Element>>, List<Element>> GroupAndSplitElements(this List<Element> elements, x4e905feb18d0542b.CachingContext context, x49477a8d420d3da1.DocumentContext documentContext, Dictionary<Element, x49477a8d420d3da1.DocumentKey> keys)
        {
            // Unlike GroupElementsIntoSets, this method returns the leftover elements instead of
            // dropping them. Second collects the partition leftovers, level groups of one element,
            // and whatever the key-based SplitGroups overload returns as leftover.
            var remaining = new List<Element>();
            var groups = new List<List<Element>> { elements };
            var mode = documentContext.Mode;

            if (mode == GroupingMode.Auto || mode == GroupingMode.Topological)
            {
                var partition = PartitionElements(elements, context, documentContext);
                groups = partition.First;
                remaining = partition.Second;
            }

            var levelGroups = new List<List<Element>>();
            foreach (var group in groups)
            {
                foreach (var levelGroup in group.GroupBy(e => e.LevelId))
                {
                    var members = levelGroup.ToList();
                    // A single element on a level cannot form a group, so it joins the remaining
                    // list. Example: a group with two elements on one level and one on another
                    // gives one level group of two and one remaining element.
                    if (members.Count == 1) remaining.Add(members[0]); else levelGroups.Add(members);
                }
            }

            // This SplitGroups overload takes the keys itself and returns both groups and its own
            // leftovers.
            var split = SplitGroups(levelGroups, context, documentContext, keys);
            var resultGroups = split.First;
            remaining.AddRange(split.Second);
            return new Pair<List<List<Element>>, List<Element>>
            {
                First = resultGroups,
                Second = remaining
            };
        }
        #endregion

        #region [M] 共线组提取
        /// <summary>
        /// 按中心线长度从大到小提取满足条件的共线组，其余元素递归处理
        /// </summary>
        public static Pair<List<List<Element>>, List<Element>> ExtractOrderedChains(this List<Element> elements, x4e905feb18d0542b.ExtractionContext context, 
            int maxGroupSize = 5, double ratio = 0.5, double unusedTolerance = 1e-6, double tolerance = 1e-6)
        {
            // Fewer than two elements cannot form a chain, and a null list comes back as an empty
            // remaining list.
            if (elements == null || elements.Count < 2)
                return new Pair<List<List<Element>>, List<Element>>
                {
                    First = new List<List<Element>>(),
                    Second = elements ?? new List<Element>()
                };

            var segments = new List<ValueTuple<Element, Segment>>(); // 元素和对应的线段
            foreach (var element in elements)
            {
                // Only elements whose centerline has exactly two points become segments. Any
                // element whose centerline lookup throws is skipped.
                try
                {
                    var centerline = GetCenterline(element, context);
                    if (centerline != null && centerline.Points.Count == 2)
                    {
                        var segment = new Segment
                        {
                            Start = centerline.Points[0],
                            End = centerline.Points[1]
                        };
                        segments.Add((element, segment));
                    }
                }
                catch
                {
                    // 跳过有问题的元素
                    continue;
                }
            }

            // With fewer than two usable segments, every input element is returned as remaining,
            // including those that have no segment.
            if (segments.Count < 2)
            {
                return new Pair<List<List<Element>>, List<Element>>
                {
                    First = new List<List<Element>>(),
                    Second = elements
                };
            }

            // 按长度降序排序
            var ordered = segments.Select(pair => pair.Item2)
                      .OrderByDescending(segment => segment.GetLength())
                      .ToList();

            // Segments are sorted longest first and the search tries combinations in index order.
            // So the first acceptable subset of the largest possible size favours the longest
            // segments.
            var chain = FindLargestValidSubset(ordered, maxGroupSize, ratio, tolerance);
            
            if (chain.Count == 0)
            {
                return new Pair<List<List<Element>>, List<Element>>
                {
                    First = new List<List<Element>>(),
                    Second = elements
                };
            }

            // 根据线段找到对应的元素
            var chainElements = chain.Select(segment => segments.First(t => ReferenceEquals(t.Item2, segment)).Item1).ToList();
            
            // 剩余元素
            var rest = elements.Where(e => !chainElements.Contains(e)).ToList();
            
            // 递归处理剩余元素
            var restResult = ExtractOrderedChains(rest, context, maxGroupSize, ratio, unusedTolerance, tolerance);
            
            // The chain found in this call comes first, followed by the chains from the recursive
            // call on the rest. Each call removes at least two elements, so the recursion ends.
            var chains = new List<List<Element>> { chainElements };
            chains.AddRange(restResult.First);

            // Only the deepest call's remaining list is returned, so the elements that had no
            // segment end up there.
            return new Pair<List<List<Element>>, List<Element>>
            {
                First = chains,
                Second = restResult.Second
            };
        }

        /// <summary>
        /// 从最大组大小开始向下寻找满足条件的组
        /// </summary>
        public static List<Segment> FindLargestValidSubset(List<Segment> segments, int maxSize, double ratio, double tolerance)
        {
            // Sizes are tried from min(count, maxSize) down to 2, and the first size that works is
            // returned. Example: 7 segments with maxSize 5 try size 5 (21 combinations), then 4, 3
            // and 2. An empty list means that not even a pair qualified.
            var start = Math.Min(segments.Count, maxSize);
            
            for (var size = start; size >= 2; size--)
            {
                var subset = FindSubsetOfSize(segments, size, ratio, tolerance);
                if (subset != null)
                {
                    return subset;
                }
            }
            
            return new List<Segment>(); // 没有找到任何匹配组
        }

        /// <summary>
        /// 寻找指定大小且满足条件的组合
        /// </summary>
        public static List<Segment> FindSubsetOfSize(List<Segment> segments, int size, double ratio, double tolerance)
        {
            var current = new List<Segment>(size);
            return SearchCombination(segments, size, 0, current, ratio, tolerance);
        }

        /// <summary>
        /// 回溯寻找满足条件的组合
        /// </summary>
        public static List<Segment> SearchCombination(List<Segment> segments, int size, int startIndex, 
            List<Segment> current, double ratio, double tolerance)
        {
            // A full combination is accepted or rejected as a whole. A copy is returned because
            // current keeps changing as the search backtracks.
            if (current.Count == size)
            {
                if (IsChainAcceptable(current, ratio, tolerance))
                    return new List<Segment>(current);
                return null;
            }

            // 剩余可选择的数量
            var available = segments.Count - startIndex;
            var needed = size - current.Count;
            
            // Stops when too few segments remain to fill the combination. Example: with 6
            // segments, startIndex 4 and two segments already chosen for size 5, 2 are available
            // but 3 are needed.
            if (available < needed) return null;

            for (var index = startIndex; index < segments.Count; index++)
            {
                current.Add(segments[index]);
                var found = SearchCombination(segments, size, index + 1, current, ratio, tolerance);
                // Removing the last segment restores current before the next index is tried.
                current.RemoveAt(current.Count - 1);
                
                if (found != null) return found;
            }

            return null;
        }

        /// <summary>
        /// 判断一组线段是否满足合并条件
        /// </summary>
        public static bool IsChainAcceptable(this List<Segment> segments, double ratio = 0.5, double tolerance = 1e-6)
        {
            // Fewer than two segments never form an acceptable chain.
            if (segments == null || segments.Count < 2) return false;

            var shortest = segments.Min(segment => segment.GetLength());
            // The threshold scales with the shortest segment. Example: lengths 10, 6 and 4 with
            // ratio 0.5 give a threshold of 2, so ComputeAlignment must return at least 2.
            var threshold = shortest * ratio;

            var alignment = PlanningExtensions.ComputeAlignment(segments, tolerance);
            
            return alignment >= threshold;
        }
        #endregion

        #region [M] 机电元素
        /// <summary>
        /// Each connector's assigned flow is converted from internal units to the air flow unit,
        /// multiplied by 1000 and rounded to an int by Convert.ToInt32 before it is added, with
        /// halves rounding to even. Returns -1 when the element is not a FamilyInstance with a
        /// connector set, and 0 when that set has no connectors.
        /// </summary>
        public static int GetTotalAirFlow(this Element element)
        {
            var connectors = (element as FamilyInstance)?.MEPModel?.ConnectorManager?.Connectors;
            if (connectors == null) return -1;

            var total = 0;
            foreach (Connector connector in connectors)
            {
                var flow = GeometryConverter.FromInternalUnits(connector.AssignedFlow, SpecTypeId.AirFlow) * 1000d;
                var flowValue = Convert.ToInt32(flow);
                total += flowValue;
            }
            return total;
        }

        public static ConnectivityState GetConnectivityState(this Element element, x4e905feb18d0542b.CachingContext context)
        {
            // Results are cached under GetElementKey, so the first computed state is returned by
            // later calls with the same key.
            if (context.ConnectivityCache.TryGetValue(GetElementKey(element, context), out var state))
                return state;

            state = ConnectivityState.Unconnected;
            // The state becomes Connected if any reference of any connector is owned by an
            // MEPCurve. The break leaves only the inner loop, but the state never goes back.
            // Elements that are not a FamilyInstance, and those without connectors, stay
            // Unconnected.
            if (element is FamilyInstance familyInstance)
            {
                var connectors = familyInstance.MEPModel?.ConnectorManager?.Connectors;
                if (connectors != null)
                {
                    foreach (Connector connector in connectors)
                    {
                        foreach (Connector reference in connector.AllRefs)
                        {
                            if (reference.Owner is MEPCurve)
                            {
                                state = ConnectivityState.Connected;
                                break;
                            }
                        }
                    }
                }
            }
            context.ConnectivityCache[GetElementKey(element, context)] = state;
            return state;
        }

        /// <summary>
        /// Every pipe counts whatever its shape. A duct counts only when its type's shape is Round,
        /// and all other elements return false.
        /// </summary>
        public static bool IsRoundOrPipe(this Element element)
        {
            if (element is Pipe)
                return true;

            if (element is Duct duct)
                return duct.DuctType.Shape == ConnectorProfileType.Round;

            return false;
        }
        #endregion

        #region [M] 空间与族
        /// <summary>
        /// Checked in the order Room, Space, Area; any other element maps to None.
        /// </summary>
        public static SpatialKind GetSpatialKind(this Element element)
        {
            if (element is Room)
                return SpatialKind.Room;
            if (element is Space)
                return SpatialKind.Space;
            if (element is Area)
                return SpatialKind.Area;
            return SpatialKind.None;
        }

        public static List<ElementId> GetLeafComponentIds(this FamilyInstance familyInstance)
        {
            // The list starts with the instance's own id, and each recursive call adds its nested
            // instance's own id as well, so intermediate levels appear next to the leaves.
            // Example: A holding B, which holds C, gives A, B, C. Sub-components that are not a
            // FamilyInstance are skipped.
            var ids = new List<ElementId> { familyInstance.Id };
            foreach (var subComponentId in familyInstance.GetSubComponentIds())
            {
                if (!(familyInstance.Document.GetElement(subComponentId) is FamilyInstance subComponent))
                    continue;

                if (subComponent.GetSubComponentIds().Count != 0)
                    ids.AddRange(GetLeafComponentIds(subComponent));
                else
                    ids.Add(subComponentId);
            }
            return ids;
        }

        public static long GetLinkedInstanceId(this Document document, x4e905feb18d0542b.ExtractionContext context)
        {
            // Returns -1 for a document that is not linked, for a path missing from the context's
            // link map, and for a null or invalid link instance. Otherwise it returns the link
            // instance's id value.
            if (!document.IsLinked) return -1L;

            if (!context.LinkInstancesByPath.TryGetValue(document.PathName, out var linkInstance)) return -1L;
            if (linkInstance == null || !linkInstance.IsValidObject) return -1L;
            return RevitExtensions.GetIdValue(linkInstance.Id);
        }

        public static bool HasExcessiveGeometry(this Element element, GraphNode node)
        {
            // Floors are judged only by their sketch: a floor without one returns true, whatever
            // the node's counts.
            if (element is Floor floor)
                return floor.SketchId == ElementId.InvalidElementId;

            var limit = 500;
            // One of the node's four collections exceeding 500 is enough; a count of exactly 500
            // does not qualify.
            var counts = new double[] { node.Components2.Count, node.Edges.Count, node.OutputEdges.Count, node.InputEdges.Count };
            return counts.Max() > limit;
        }

        public static bool IsInPlaceFamily(this Element element)
        {
            if (!(element is FamilyInstance familyInstance))
                return false;

            // The symbol is looked up from the instance's type id so that its family's in-place
            // flag can be read.
            var symbol = element.Document.GetElement(familyInstance.GetTypeId()) as FamilySymbol;
            return symbol.Family.IsInPlace;
        }

        public static bool IsSubComponent(this Element element)
        {
            // Only a FamilyInstance can qualify, and only when it has a SuperComponent.
            return element is FamilyInstance familyInstance && familyInstance.SuperComponent != null;
        }

        public static bool IsOnViewLevel(this Element element, View view)
        {
            var viewLevelId = view.GenLevel?.Id;
            // A view without a level accepts every element, and so does any element whose level
            // cannot be found. Otherwise the two level ids must match.
            if (viewLevelId == null || viewLevelId == ElementId.InvalidElementId) return true;

            var elementLevelId = GetElementLevelId(element);
            if (elementLevelId == null) return true;
            return elementLevelId == viewLevelId;
        }
        #endregion
    }
}
