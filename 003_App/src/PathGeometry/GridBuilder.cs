/*
 * Builds two families of evenly spaced, named axis lines from a four-sided planar outline whose
 * sides form two pairs of parallel segments. The item overload collects curves from a geometry
 * item, picks one and hands it to the curve overload. That overload checks the outline, flattens
 * it to XY, groups the sides by direction and picks as host the group closer to the X axis. It
 * then calls BuildLines once per group, so host lines get letter names and the other family gets
 * numbers. Each failed check logs an error and returns a new empty list, never null.
 */
using Contouring.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using App.Instruments;
using Chains;
using RecordContracts;

namespace PathGeometry
{
    public static class GridBuilder
    {
        /// <summary>
        /// 由 4 条线段生成两组等距轴线
        /// 限制条件：
        /// 输入曲线必须由 4 条线段组成
        /// 线段必须位于 Z = 0 平面
        /// 线段按方向必须分成 2 组平行线
        /// 结果：
        /// 一组轴线按字母编号，另一组按数字编号
        /// </summary>
        public static List<NamedInstrument> BuildGrid
        (
            Curve3 curve,
            double hostSpacing,
            double subSpacing,
            bool centered = true,
            double eps_len = 1e-6,
            double eps_dir = 1e-6
        )
        {
            if (curve == null)
            {
                Logger.LogError(StringTable.StringAt963());
                return new List<NamedInstrument>();
            }

            // The outline must explode into exactly four pieces, and each piece must be a Segment.
            // A closed polyline with five vertices, or any arc piece, stops the build here.
            List<Curve3> segs = GeometryExtensions3.Explode(curve).ToList();
            if (segs.Count != 4)
            {
                Logger.LogError(string.Format(StringTable.StringAt964(), segs.Count));
                return new List<NamedInstrument>();
            }

            List<Segment> lines = new List<Segment>();
            foreach (Curve3 x in segs)
            {
                if (!(x is Segment line))
                {
                    Logger.LogError(StringTable.StringAt965());
                    return new List<NamedInstrument>();
                }
                lines.Add(line);
            }

            // The Z check runs before projection, so an outline that is tilted or lifted beyond
            // the tolerance is rejected rather than silently flattened.
            if (!IsFlat(lines, eps_dir))
            {
                Logger.LogError(StringTable.StringAt966());
                return new List<NamedInstrument>();
            }

            // Projecting onto Line2.XY removes any small Z residue that passed the flatness check,
            // so direction grouping and the dot products below work in the plane.
            lines = lines.Select(line => CurveExtensions2.ProjectLineOntoLine(line, Line2.XY)).ToList();
            // Exactly two direction groups are required. A shape with three distinct side
            // directions, such as a trapezoid, yields three groups and is rejected.
            List<List<Segment>> groups = GroupByDirection(lines, eps_len);
            if (groups.Count != 2)
            {
                Logger.LogError(string.Format(StringTable.StringAt967(), groups.Count));
                return new List<NamedInstrument>();
            }

            SplitGroups(
                groups,
                out List<Segment> xHostLines,
                out List<Segment> xWspLines,
                eps_len);

            BoundingBox xfFrame = GeometryExtensions3.BoundingBox(lines.SelectMany(line => new[] { line.Start, line.End }).ToList());

            // The host family is built first and added to the result first, so letter-named lines
            // always come before number-named ones in the returned list.
            List<NamedInstrument> xvGpMainHostDoorList = BuildLines(
                xHostLines,
                hostSpacing,
                xfFrame,
                true,
                centered,
                eps_dir);

            List<NamedInstrument> xtGpSubWspDoorList = BuildLines(
                xWspLines,
                subSpacing,
                xfFrame,
                false,
                centered,
                eps_dir);

            List<NamedInstrument> xrGpAllDoorList = new List<NamedInstrument>();
            xrGpAllDoorList.AddRange(xvGpMainHostDoorList);
            xrGpAllDoorList.AddRange(xtGpSubWspDoorList);

            return xrGpAllDoorList;
        }

        /// <summary>
        /// 从几何项中取出曲线并生成两组等距轴线
        /// 说明：
        /// 只有一条曲线时直接使用该曲线
        /// 有多条曲线时使用最长的一条
        /// </summary>
        public static List<NamedInstrument> BuildGrid
        (
            IGeometryItem item,
            double hostSpacing,
            double subSpacing,
            bool centered = true,
            double eps_len = 1e-6,
            double eps_dir = 1e-6
        )
        {
            if (item == null)
            {
                Logger.LogError(StringTable.StringAt968());
                return new List<NamedInstrument>();
            }

            // A non-empty list is required. The single-curve and multi-curve cases both end in the
            // curve overload, which does all the geometric checks.
            List<Curve3> xwGpUnqLdSegDataList = NodeAccess.CollectCurves(item, true).ToList();

            if (xwGpUnqLdSegDataList.Count == 0)
            {
                Logger.LogError(StringTable.StringAt969());
                return new List<NamedInstrument>();
            }

            if (xwGpUnqLdSegDataList.Count == 1)
                return BuildGrid(
                    xwGpUnqLdSegDataList[0],
                    hostSpacing,
                    subSpacing,
                    centered,
                    eps_len,
                    eps_dir);

            // With several curves only the longest is used, and the rest are ignored without any
            // message.
            Curve3 xvLdSegDataOfLongestLine = CurveFactory.Longest(xwGpUnqLdSegDataList);

            return BuildGrid(
                xvLdSegDataOfLongestLine,
                hostSpacing,
                subSpacing,
                centered,
                eps_len,
                eps_dir);
        }

        /// <summary>
        /// Builds groups greedily in input order, comparing each segment only with the first member
        /// of each existing group. A segment matching no group starts a new one, so the result has
        /// one group per distinct direction found.
        /// </summary>
        private static List<List<Segment>> GroupByDirection
        (
            List<Segment> xsGpLineList,
            double eps_dir
        )
        {
            List<List<Segment>> xrGpGroupedLineList = new List<List<Segment>>();

            foreach (Segment curLine in xsGpLineList)
            {
                Vector xCurDir = GeometryExtensions3.SegmentDirection(curLine, 1e-6);
                bool yIsAssigned = false;

                foreach (List<Segment> group in xrGpGroupedLineList)
                {
                    Vector aGroupDir = GeometryExtensions3.SegmentDirection(group[0], 1e-6);

                    // Only zero versus nonzero matters here. The sign itself is discarded, so a
                    // group can hold segments pointing in either direction along its line, such as
                    // the opposite sides of the outline.
                    if (GeometryExtensions3.ParallelSign(xCurDir, aGroupDir, eps_dir) != 0)
                    {
                        group.Add(curLine);
                        yIsAssigned = true;
                        break;
                    }
                }

                if (!yIsAssigned)
                    xrGpGroupedLineList.Add(new List<Segment> { curLine });
            }

            return xrGpGroupedLineList;
        }

        /// <summary>
        /// Takes the first segment of group 0 and compares the absolute dot products of its unit
        /// direction with X and with Y. Example: direction (0.6, 0.8) gives 0.6 against 0.8, so
        /// group 1 becomes host.
        /// </summary>
        private static void SplitGroups
        (
            List<List<Segment>> xtListGpLineGroup,
            out List<Segment> hostLines,
            out List<Segment> subLines,
            double eps_dir
        )
        {
            Vector xuGroup0Dir = CurveExtensions2.Normalize(
                GeometryExtensions3.SegmentDirection(
                    xtListGpLineGroup[0][0],
                    1e-6));

            Vector yRefDir = Vector.UnitX;
            Vector yOrtDir = Vector.UnitY;

            double xGroup0RefParallelAbsU = Math.Abs(GeometryExtensions3.Dot(xuGroup0Dir, yRefDir));
            double xGroup0OrtParallelAbsU = Math.Abs(GeometryExtensions3.Dot(xuGroup0Dir, yOrtDir));

            // The comparison is strict, so a group at exactly 45 degrees falls to the else branch
            // and group 1 becomes host.
            if (xGroup0RefParallelAbsU > xGroup0OrtParallelAbsU)
            {
                hostLines = xtListGpLineGroup[0];
                subLines = xtListGpLineGroup[1];
            }
            else
            {
                hostLines = xtListGpLineGroup[1];
                subLines = xtListGpLineGroup[0];
            }
        }

        /// <summary>
        /// Places evenly spaced lines parallel to the group's direction, stepping across the strip
        /// between its two segments. Each new line is stretched to cover the full along-direction
        /// span of both segments.
        /// </summary>
        private static List<NamedInstrument> BuildLines
        (
            List<Segment> xsGpHostLineList,
            double spacing,
            BoundingBox xfFrame,
            bool useLetters,
            bool centered,
            double eps_dir = 1e-6
        )
        {
            List<NamedInstrument> xuGpHostDoorList = new List<NamedInstrument>();

            // A group that does not hold exactly two segments produces no lines for that family
            // and logs only a warning, while the other family is still built.
            if (xsGpHostLineList.Count != 2)
            {
                Logger.LogWarning(string.Format(StringTable.StringAt970(), xsGpHostLineList.Count));
                return xuGpHostDoorList;
            }

            Segment yAnyHostLine = xsGpHostLineList[0];

            Vector xvHostDir = CurveExtensions2.Normalize(GeometryExtensions3.SegmentDirection(yAnyHostLine, 1e-6));
            // Rotating the unit direction 90 degrees counter-clockwise gives the in-plane normal
            // along which lines are stepped apart.
            Vector uxCountForDir = new Vector
            {
                X = -xvHostDir.Y,
                Y = xvHostDir.X,
                Z = 0
            };

            // All offsets below are measured from this start point, so the first segment always
            // projects to 0 along the normal.
            Point2 xaaHost0PCT = yAnyHostLine.Start;

            List<double> xbLnGpLineProjectList = new List<double>();

            foreach (Segment curHostLine in xsGpHostLineList)
            {
                xbLnGpLineProjectList.Add(GeometryExtensions3.Dot(
                    curHostLine.Start - xaaHost0PCT,
                    uxCountForDir));

                xbLnGpLineProjectList.Add(GeometryExtensions3.Dot(
                    curHostLine.End - xaaHost0PCT,
                    uxCountForDir));
            }

            double xcGroupMinHostDirU = xbLnGpLineProjectList.Min();
            double xdGroupMaxHostDirU = xbLnGpLineProjectList.Max();
            // The span across the strip is the distance between the two parallel segments along
            // the normal.
            double xeMaxDirU = Math.Abs(xdGroupMaxHostDirU - xcGroupMinHostDirU);

            double xfHost0MinU;
            int xgDoorCount;

            // Example with span 10 and spacing 3. Centered: floor(10/2/3) = 1, which gives 3 lines
            // at center-3, center and center+3. Not centered: floor(10/3)+1 = 4 lines at min,
            // min+3, min+6 and min+9. A centered count is always odd, so one line falls on the
            // midline.
            if (centered)
            {
                double xhCenterU = (xcGroupMinHostDirU + xdGroupMaxHostDirU) / 2.0;

                int xiHalfExtCount = (int)Math.Floor(xeMaxDirU / 2.0 / spacing);
                xgDoorCount = 2 * xiHalfExtCount + 1;
                xfHost0MinU = xhCenterU - xiHalfExtCount * spacing;
            }
            else
            {
                xgDoorCount = (int)Math.Floor(xeMaxDirU / spacing) + 1;
                xfHost0MinU = xcGroupMinHostDirU;
            }

            List<double> xjGpOrthProjectList = new List<double>();

            foreach (Segment curHostLine in xsGpHostLineList)
            {
                xjGpOrthProjectList.Add(GeometryExtensions3.Dot(
                    curHostLine.Start - xaaHost0PCT,
                    xvHostDir));

                xjGpOrthProjectList.Add(GeometryExtensions3.Dot(
                    curHostLine.End - xaaHost0PCT,
                    xvHostDir));
            }

            // These are the extremes along the direction over all four endpoints, so every
            // generated line is as long as the union of both segments' extents.
            double xkGroupMinOrthU = xjGpOrthProjectList.Min();
            double xlGroupMaxOrthU = xjGpOrthProjectList.Max();

            for (int i = 0; i < xgDoorCount; i++)
            {
                double xmHostDoorU = xfHost0MinU + i * spacing;
                // Each endpoint is the origin, plus the line's offset along the normal, plus the
                // along-direction extreme. Both endpoints share the same offset, so the new line
                // is parallel to the group.
                Point2 nyHostDoorC0pc = xaaHost0PCT + uxCountForDir * xmHostDoorU + xvHostDir * xkGroupMinOrthU;
                Point2 xoHostDoorC1pc = xaaHost0PCT + uxCountForDir * xmHostDoorU + xvHostDir * xlGroupMaxOrthU;

                Segment yGpNewIuLine = new Segment
                {
                    Start = nyHostDoorC0pc,
                    End = xoHostDoorC1pc
                };

                NamedInstrument axNewHostDoor = new NamedInstrument
                {
                    Leg = yGpNewIuLine,
                    Name = useLetters ? ToColumnName(i) : (i + 1).ToString()
                };

                xuGpHostDoorList.Add(axNewHostDoor);
            }

            return xuGpHostDoorList;
        }

        /// <summary>
        /// 轴线字母编号：
        /// 说明：
        /// 把 index 转换成 A ~ Z 开头的编号（excel 列名样式）
        /// 示例：
        /// 0 -> A
        /// 25 -> Z
        /// 26 -> AA
        /// 27 -> AB
        /// 28 -> AC
        /// 51 -> AZ
        /// 52 -> BA
        /// 53 -> BB
        /// 54 -> BC
        /// 701 -> ZZ
        /// 702 -> AAA
        /// 703 -> AAB
        /// 704 -> AAC
        /// 1377 -> AZZ
        /// 1378 -> BAA
        /// </summary>
        private static string ToColumnName
        (
            int xpCountOfPoDoor
        )
        {
            // Works like bijective base-26: each pass takes the last letter from i mod 26, then
            // subtracts 1 after dividing. Trace for 27: 27 mod 26 = 1 gives B, i becomes 0; 0
            // gives A, i becomes -1 and the loop stops, giving AB.
            string xqBt = "";
            int i = xpCountOfPoDoor;

            do
            {
                xqBt = ((char)('A' + i % 26)).ToString() + xqBt;
                i = i / 26 - 1;
            } while (i >= 0);

            return xqBt;
        }

        private static bool IsFlat
        (
            List<Segment> xiGpLine2List,
            double eps_coord
        )
        {
            // Both endpoints of every segment must lie within the tolerance of Z = 0, and the
            // first one outside it ends the check. An empty list passes.
            foreach (Segment curLine in xiGpLine2List)
            {
                if (Math.Abs(curLine.Start.Z) > eps_coord)
                    return false;
                if (Math.Abs(curLine.End.Z) > eps_coord)
                    return false;
            }

            return true;
        }
    }
}
