/*
 * Splits a document's geometry into records. Segments collected from the metadata are expanded and
 * appended to the caller's list. The metadata's elements are tessellated and merged, and the first
 * merged outline is clipped by every segment, each clipped shape becoming one Record.
 */
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using Entities;
using Geometry;
using Geometry.Model;

namespace Extensions
{
    /// <summary>
    /// 提供 <see cref="Document2" /> 的相关扩充. <br />
    /// </summary>
    public static class CurveFitter
    {

        /// <summary>
        /// 将给出的 <paramref name="document" /> 的几何信息合并, 并以线段裁切.  <br />
        /// </summary>
        /// <param name="document">提供几何信息的文档</param>
        /// <param name="segments">
        /// 拆分出的线段目录
        /// </param>
        /// <param name="tolerance">
        /// 点距离误差
        /// </param>
        /// <param name="clipTolerance">
        /// 裁切误差
        /// </param>
        public static List<Record> FitCurve(Document2 document, List<Segment> segments, double tolerance = 1e-6, double clipTolerance = 1e-6)
        {
            if (document == null)
            {
                Logger.LogError(StringTable.DocumentMissing());
                // A null document gives an empty list, not null.
                return new List<Record>();
            }

            var expanded = ((IEnumerable<Curve3>)GeometryExtensions3.CollectSegmentsDynamic(document.Metadata))
                .SelectMany<Curve3, Curve3>(curve => GeometryExtensions3.ExpandSegments(curve)).Cast<Segment>().ToList();
            // The caller's list is changed here: the expanded segments are appended to it, so
            // supplied and derived edges both clip the outline. The segments list must not be
            // null.
            segments.AddRange(expanded);
            var outlines = ((IEnumerable<Curve3>)GeometryExtensions3.ResolveElements(document.Metadata))
                .Select<Curve3, Polyline>(curve => CurveExtensions2.TessellateDynamic(curve, tolerance, 100)).ToList();
            var clipped = GeometryExtensions2.ClipShapeByEdges(GeometryExtensions2.MergeOverlaps(outlines, 1e-6)[0], segments, clipTolerance);
            var records = new List<Record>();
            foreach (var shape in clipped) records.Add(new Record() { Shape2 = shape });
            return records;
        }
    }
}
