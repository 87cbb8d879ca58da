using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Records4;
using Resources;
using RangeRecord = Pricing.RangeRecord;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        private static List<Curve2> BuildSymmetricPoints(IEnumerable<Curve2> curves, Vector3 size,
            bool combined, AxisSet axes = null, int steps = 1, bool hexagonal = true)
        {
            // Each curve is divided into 5 points for hexagonal glyphs or 7 for arc glyphs.
            int count = hexagonal ? 5 : 7;
            List<Vector3D> points = new List<Vector3D>();
            List<Curve2> result = new List<Curve2>();
            points = curves.SelectMany(_ => _.DivideIntoPoints(count)).ToList();
            result = CollectPoints(points, size, combined, out var directions, axes, steps, hexagonal);
            // Only hexagonal output also carries the source curves' own elements. Arc output holds
            // just the glyphs.
            if (hexagonal)
                result.AddRange(curves.SelectMany(_ => _));
            return result;
        }

        private static List<Curve2> CollectPoints(IEnumerable<Vector3D> points, Vector3 size, bool combined,
            out Vector3[] directions, AxisSet axes = null, int steps = 1,
            bool hexagonal = true)
        {
            List<Curve2> result = new List<Curve2>();
            List<Curve2> glyph = new List<Curve2>();
            // The glyph is built once at the origin and then translated to each point. Because of
            // this, directions are the tip positions relative to zero.
            glyph = GenerateSamplePoints(Vector3D.Zero, size, hexagonal, combined, out Vector3D[] ends, axes, steps);
            directions = ends.Select(_ => _.ToVector3()).ToArray();
            foreach (var point in points)
            {
                Vector3 offset = point - Vector3D.Zero;
                // An empty points sequence yields an empty result, although the glyph and
                // directions are still computed.
                result.AddRange(glyph.Select(_ => _ + offset));
            }
            return result;
        }

        private static List<Curve2> CollectPoints(IEnumerable<Vector3D> points, Vector3 size, bool combined,
            AxisSet axes = null, int steps = 1, bool hexagonal = true)
        {
            Vector3[] directions;
            return CollectPoints(points, size, combined, out directions, axes, steps, hexagonal);
        }
}
}
