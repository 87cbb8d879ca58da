/*
 * Extension helpers for layered routing geometry: they read an integer index off elements through
 * late-bound member access, derive clearances and offsets from a block's range settings, and
 * filter cell and path groups. GetCandidateOffsets picks the first range setting found in a fixed
 * kind order and turns its bounds into four offsets; BuildLayerGrid repeats those offsets,
 * widened, once per configured layer. Several methods read the global SharedState root table or
 * config, so that state must be set up before they are called. The Lookup overloads map each
 * caller's kind enum onto a SharedKindP and return the first matching range setting, or null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Microsoft.CSharp.RuntimeBinder;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using Element2 = Diagram.Model.Element2;

namespace Routing
{
    public static partial class GeometryExtensions
    {



        private static ConcurrentDictionary<Network2, BagContainer> segmentCache = new ConcurrentDictionary<Network2, BagContainer>();

        /// <summary>
        /// Call sites are built on first use by ReadIndexedValue and then kept in these static
        /// fields for every later read.
        /// </summary>
        private static CallSite<Func<CallSite, object, object>> indexedListSite;
        private static CallSite<Func<CallSite, object, int, object>> indexSite;
        private static CallSite<Func<CallSite, object, object>> valueSite;
        private static CallSite<Func<CallSite, object, int>> convertSite;

        public static int GetIndex(this ISharedSettings Option)
        {
            // The `as` cast passes null when the option is not an Element2, so the read fails
            // inside the try below and the result is -1.
            return (Option as Element2).GetIndex();
        }

        public static int GetIndex(this Element2 OptionP)
        {
            // Any exception while reading, such as a missing member, an empty list or a value that
            // does not convert to int, is turned into -1, so callers must treat -1 as "no index".
            try
            {
                return ReadIndexedValue(OptionP);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public static int GetIndex(this Network2 Options)
        {
            try
            {
                return ReadIndexedValue(Options);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads source.&lt;member&gt;[0].&lt;value&gt; through the C# runtime binder and converts
        /// the result to int. The member names come from StringTable, and no compile-time type is
        /// needed.
        /// </summary>
        private static int ReadIndexedValue(object source)
        {
            if (convertSite == null)
                convertSite = CallSite<Func<CallSite, object, int>>.Create(
                    Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(GeometryExtensions)));
            if (valueSite == null)
                valueSite = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, StringTable.IndexedValueName(), typeof(GeometryExtensions),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            if (indexSite == null)
                indexSite = CallSite<Func<CallSite, object, int, object>>.Create(
                    Binder.GetIndex(CSharpBinderFlags.None, typeof(GeometryExtensions),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
                        }));
            if (indexedListSite == null)
                indexedListSite = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringTable.Text258(), typeof(GeometryExtensions),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));

            // The order is fixed: the indexed member, then element 0, then the value member, then
            // the int conversion. Each step fails by throwing, not by returning a default.
            var list = indexedListSite.Target(indexedListSite, source);
            var item = indexSite.Target(indexSite, list, 0);
            var value = valueSite.Target(valueSite, item);
            return convertSite.Target(convertSite, value);
        }

        public static double GetMinimumClearance(this Curve2 ColumnDetail,
               LineOptions ArchColumn,
               RangeSettings Column_Stair_Aperture_Detail)
        {
            Table table = SharedState.Instance.Root.Root;
            // The base is 60% of End when the root table is visible, else of Start. For example,
            // with Start 1, End 2 and visible, val is 1.2.
            double val = (table.IsVisible ? ColumnDetail.End : ColumnDetail.Start) * 0.6;
            double AccColAngle = ArchColumn.Render.Width;
            // This takes the Context value of the block's first item, so an empty Items sequence
            // throws here.
            double num = ColumnDetail.Block.Items.First().Context.Value;
            // Only widths of exactly 0 or 90 raise val. It goes up to num when num is a positive
            // number, otherwise to Start. With Start 1 the 1.2 above stays 1.2.
            if (AccColAngle == 0.0 || AccColAngle == 90.0)
            {
                if (!double.IsNaN(num) && num > 0.0)
                {
                    val = Math.Max(val, num);
                }
                else
                {
                    val = Math.Max(val, ColumnDetail.Start);
                }
            }

            // The clearance is num plus the adjusted base, but never less than the resolved
            // spacing. With num 0.3 and spacing 1.0, 0.3 + 1.2 = 1.5 wins.
            var result1 = num + val;
            var result2 = ResolveSpacing(ArchColumn.Render, Column_Stair_Aperture_Detail);
            return Math.Max(result1, result2);
        }

        public static PairHolder<double, double> OrderSideBounds(this RangeSettings bounds,
               Vector3 Direction)
        {
            var door_L_width = bounds.MinValue;
            var door_Y_width = bounds.MaxValue;

            var GML_Envelope = SharedState.Instance.Root.Root;
            var X_Length = door_L_width;
            var Y_Length = door_Y_width;
            var YXVector = GML_Envelope.Header;
            // When Direction makes more than a right angle with the root table's Header vector,
            // Min and Max swap. Bounds 2 and 4 then come back as First 4, Second 2.
            var Angle = GeometryExtensions3.AcuteVectorAngle(Direction, YXVector);
            if (Angle > Math.PI / 2)
            {
                X_Length = door_Y_width;
                Y_Length = door_L_width;
            }
            return new PairHolder<double, double>()
            {
                First = X_Length,
                Second = Y_Length
            };
        }

        public static List<List<double>> BuildLayerGrid(this
               Cell ra,
               OptionsBase ax,
               SharedKindP doorDirection)
        {
            var renderOptions = ax.Render;
            var aperture_Details = ra.GetCandidateOffsets(renderOptions);
            if (aperture_Details == null) return null;

            // A width of 0 scales every candidate offset by 1.5, any other width leaves it as is.
            var infact_Envelope = renderOptions.Width == 0 ? 1.5 : 1.0;
            var Global_MFD = SharedState.Instance.Config;

            var doorDetail = ra.Block.FindByKind(doorDirection);
            // The floor for every grid value is the spacing for the door-direction setting, raised
            // to twice that setting's Context value when the setting exists.
            var prioritySideEnvelope = renderOptions.ResolveSpacing(doorDetail);
            if (doorDetail != null)
            {
                var topRetainWallDepth = doorDetail.Context.Value;
                prioritySideEnvelope = Math.Max(prioritySideEnvelope, 2 * topRetainWallDepth);
            }
            var prioritySideDetail = new List<List<double>>();
            // Each layer gets its own new list with the same values. With offsets [0.5, 2, 0.5,
            // 2], width 0 and a floor of 1, each row is [1, 3, 1, 3]. A layer count of 0 gives an
            // empty grid.
            for (int i = 0; i < Global_MFD.Source.Layout.LayerCount; i++)
            {
                var details = aperture_Details.Select(j => Math.Max(prioritySideEnvelope, j * infact_Envelope))
                                              .ToList();
                prioritySideDetail.Add(details);
            }
            return prioritySideDetail;
        }

        /// <summary>
        /// Drops cells whose brush matches SF_Dict and then rows left empty. A group whose rows all
        /// empty out is still returned, with no rows, and its Target is copied.
        /// </summary>
        public static List<CellGrid> FilterEmptyGroups(this List<CellGrid> ls,
                                                          Dictionary<Network2, BagContainer> SF_Dict = null)
        {
            var re_ls = new List<CellGrid>();
            foreach (var l in ls)
            {
                var nl = new List<List<Cell>>();
                foreach (var o in l.Rows)
                {
                    var o2 = o.Where(j => !j.Brush.Matches(SF_Dict)).ToList();
                    if (o2.Any())
                        nl.Add(o2);
                }
                re_ls.Add(new CellGrid { Rows = nl, Target = l.Target });
            }
            return re_ls;
        }

        /// <summary>
        /// Same filtering as the CellGrid overload, applied to curves in each path list.
        /// </summary>
        public static List<PathGroup> FilterEmptyGroups(this List<PathGroup> ls,
                                                          Dictionary<Network2, BagContainer> SF_Dict = null)
        {
            var re_ls = new List<PathGroup>();
            foreach (var l in ls)
            {
                var nl = new List<List<Curve2>>();
                foreach (var o in l.Paths)
                {
                    var o2 = o.Where(j => !j.Brush.Matches(SF_Dict)).ToList();
                    if (o2.Any())
                        nl.Add(o2);
                }
                re_ls.Add(new PathGroup { Paths = nl, Target = l.Target });
            }
            return re_ls;
        }

        /// <summary>
        /// Removes linked cells but keeps every CellList, even one left with no cells.
        /// </summary>
        public static List<CellList> RemoveEmptyRoutes(this List<CellList> ls)
        {
            var re_ls = new List<CellList>();
            foreach (var l in ls)
            {
                var r = l.Cells.Where(j => !j.Brush.IsLinked).ToList();
                re_ls.Add(new CellList { Cells = r, Target = l.Target });
            }
            return re_ls;
        }

        /// <summary>
        /// Unlike the CellList overload, a PathSet whose curves are all linked is dropped entirely.
        /// </summary>
        public static List<PathSet> RemoveEmptyRoutes(this List<PathSet> ls)
        {
            var re_ls = new List<PathSet>();
            foreach (var l in ls)
            {
                var r = l.Curves.Where(j => !j.Brush.IsLinked).ToList();
                if (!r.Any()) continue;
                re_ls.Add(new PathSet { Curves = r, Target = l.Target });
            }
            return re_ls;
        }

        /// <summary>
        /// Returns the first item with exactly this direction, or null if none has it.
        /// </summary>
        public static RangeSettings FindByKind(this Block2 block,
               SharedKindP Direction)
            => block.Items.FirstOrDefault((RangeSettings x) => x.Direction == Direction);

        /// <summary>
        /// Matching follows the order of the block's items, not the order of the given directions.
        /// </summary>
        public static RangeSettings FindByKind(this Block2 block,
               IEnumerable<SharedKindP> Direction)
            => block.Items.FirstOrDefault((RangeSettings x) => Direction.Contains(x.Direction));

    
        public static List<double> GetCandidateOffsets(this Cell ra,
               RenderOptions MembershipArchZYinfo)
        {
            var block = ra.Block;
            RangeSettings Column_Stair_Aperture_Detail = null;
            // Kinds are tried in this priority order and the first setting found wins. If none
            // exists the method returns null, and BuildLayerGrid then returns null too.
            var priorityDoorDirection = new SharedKindP[] { SharedKindP.Kind0, SharedKindP.Kind2, SharedKindP.Kind3, SharedKindP.Kind7 };
            foreach (var doorDirection in priorityDoorDirection)
            {
                Column_Stair_Aperture_Detail = block.FindByKind(doorDirection);
                if (Column_Stair_Aperture_Detail != null) break;
            }
            if (Column_Stair_Aperture_Detail == null) return null;

            var Lratio = 0.25;
            var Yratio = 0.5;
            // When MinValue exceeds MaxValue the ratios swap, so the larger bound always gets 0.5
            // and the smaller 0.25.
            if (Column_Stair_Aperture_Detail.MinValue > Column_Stair_Aperture_Detail.MaxValue)
            {
                Yratio = 0.25;
                Lratio = 0.5;
            }
            var spacing = MembershipArchZYinfo.ResolveSpacing(Column_Stair_Aperture_Detail);
            var ResistorDepth = Column_Stair_Aperture_Detail.Context.Value;
            // Each offset is the largest of the scaled bound, the Context depth and the spacing.
            // Min 2, Max 4, depth 0.3 and spacing 0.5 give [0.5, 2].
            var aperture_Details = new List<double>()
                  {
                     new List<double>(){ Column_Stair_Aperture_Detail.MinValue * Lratio, ResistorDepth, spacing}.Max(),
                     new List<double>(){ Column_Stair_Aperture_Detail.MaxValue * Yratio, ResistorDepth, spacing}.Max()
                  };
            // Appending the list to itself doubles it into four values, for example [0.5, 2, 0.5,
            // 2].
            aperture_Details.AddRange(aperture_Details);
            return aperture_Details;
        }

        public static RangeSettings Lookup(this Cell item,
               SharedKindO kind)
        {
            var block = item.Block;
            // Kinds not listed below, including Kind0, fall back to SharedKindP.Kind0.
            if (kind == SharedKindO.Kind1) return block.FindByKind(SharedKindP.Kind1);
            else if (kind == SharedKindO.Kind2 || kind == SharedKindO.Kind4) return block.FindByKind(SharedKindP.Kind3);
            else if (kind == SharedKindO.Kind3 || kind == SharedKindO.Kind5) return block.FindByKind(SharedKindP.Kind2);
            else if (kind == SharedKindO.Kind6) return block.FindByKind(SharedKindP.Kind4);
            else if (kind == SharedKindO.Kind7) return block.FindByKind(SharedKindP.Kind5);
            else if (kind == SharedKindO.Kind8) return block.FindByKind(SharedKindP.Kind6);
            else if (kind == SharedKindO.Kind9) return block.FindByKind(SharedKindP.Kind7);
            else return block.FindByKind(SharedKindP.Kind0);
        }

        public static RangeSettings Lookup(this Curve2 item,
               SharedKindL kind)
        {
            var block = item.Block;
            // Kind3 and every unlisted kind both resolve to SharedKindP.Kind0.
            if (kind == SharedKindL.Kind1) return block.FindByKind(SharedKindP.Kind1);
            else if (kind == SharedKindL.Kind3) return block.FindByKind(SharedKindP.Kind0);
            else if (kind == SharedKindL.Kind4) return block.FindByKind(SharedKindP.Kind2);
            else if (kind == SharedKindL.Kind2) return block.FindByKind(SharedKindP.Kind8);
            else return block.FindByKind(SharedKindP.Kind0);
        }

        public static RangeSettings Lookup(this PathSegment item,
               SharedKindK kind)
        {
            var block = item.Block;
            // Only Kind0 has a mapping. Every other kind returns null without searching the block.
            if (kind == SharedKindK.Kind0) return block.FindByKind(SharedKindP.Kind1);
            else return null;
        }

        /// <summary>
        /// Returns the first segment whose kind matches, or null when none does.
        /// </summary>
        public static Reading Lookup(this IMeasurable measurable,
               SharedKindP kind)
            => measurable.Segments.FirstOrDefault(j => j.Kind.Matches(kind));

        public static Vector3D SelectClosestCandidate(this ElementNode node,
               Vector3D target)
        {
            // A null target, or a node with no links, yields null.
            if (target == null) return null;
            var array = node.Style.Links.Select((LineSegment segment) => segment.Midpoint).ToList();
            // Link midpoints are ranked by their angle to the target, and the smallest wins.
            // OrderBy is stable, so ties keep link order.
            var result = array.OrderBy((Vector3D q) => GeometryExtensions3.AcuteVectorAngle(q, target)).FirstOrDefault();
            return result;
        }
    }
}
