/*
 * Turns geometry objects into flat arrays of doubles. Each Trace method adds its own fixed offset
 * and then calls the trace methods of its parts, ending at vectors whose three coordinates become
 * three numbers. Any type listed in config.EntityTypes returns null instead of values, and callers
 * replace that null with an empty array. The path string grows by one part per level and lets
 * ApplyElementMath zero a value or pass it to Cloner.Evaluate. A few bounding-box measures and a
 * numeric integration over a curve follow.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Geometry;
using Mechanics;
using Records4;
using Resources;
using App.Contracts3;
using Diagnostics;

namespace App.Geometry {
    public static partial class GeometryExtensions3 {
        /// <summary>
        /// Walks a RowCells[0] by RowCells[1] grid of points stored row by row, so index = i *
        /// RowCells[1] + j. For example, with RowCells [2,3], i=1 and j=2 give index 5. Ys must
        /// hold at least RowCells[0]-1+Width values and Zs at least RowCells[1]-1+Height values, or
        /// GetRange throws.
        /// </summary>
        private static double[] TraceGroup(this SampleSet group, double offset, QueryConfig config, string path = null) {
            // If the config lists this type, the whole group yields null, not an empty array; the
            // caller decides how to treat that.
            if(config?.EntityTypes?.Any(ati => ati == typeof(SampleSet)) == true) { return null; }
            offset += 11000;
            List<int> RowCells = GetGridCounts(group);
            List<double> ColumnSizes = group.Ys.ToList();
            List<double> RowSizes = group.Zs.ToList();
            List<double> res = new List<double>();
            for (int i = 0; i < RowCells[0]; i++) {
                double v = ColumnSizes.GetRange(i, group.Width).Sum();
                for (int j = 0; j < RowCells[1]; j++) {
                    int index = i * RowCells[1] + j;
                    double h = RowSizes.GetRange(j, group.Height).Sum();
                    // Each point's offset is the window sums v and h, plus its own Xs entry, plus
                    // the group offset. With v=2, h=3, Xs[index]=0.5 and the incoming offset
                    // raised to 11000, the point is traced at 11005.5.
                    double[] t = group.Points[index].TracePointElement(v + h + group.Xs[index] + offset, config, path.JoinPath(string.Format(StringTable.CachedString914(), StringTable.CachedString913(), index)));
                    res.AddRange(t ?? new double[0]);
                }
            }
            // A null returned by TracePrismAssembly for an excluded CurvePair is treated as an
            // empty sequence here.
            return res.Concat(group.Segments.SelectMany((x, i) => x.TracePrismAssembly(offset, config, path.JoinPath($"{StringTable.CachedString935()}{i}")) ?? new double[0]))
                .Concat(group.Edges.SelectMany((x, i) => x.TracePrismAssembly(offset, config, path.JoinPath($"{StringTable.CachedString884()}{i}")) ?? new double[0])).ToArray();
        }
        /// <summary>
        /// The series is always traced at offset+8000+Priority. When Active is set, the point from
        /// GetValue(Target) is appended at the same offset.
        /// </summary>
        private static double[] TraceLensGroup(this ToggleSample sample, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(ToggleSample)) == true) { return null; }
            offset += 8000;
            double[] ci_1 = FlattenSeries(sample.Target, (offset + sample.Priority), config, path.JoinPath(StringTable.CachedString917())) ?? new double[0];
            if(sample.Active)
                ci_1 = ci_1.Concat(TracePointElement(GetValue(sample.Target), (offset + sample.Priority), config, path.JoinPath(StringTable.CachedString918())) ?? new double[0]).ToArray();
            return ci_1;
        }
        /// <summary>
        /// Adds no offset of its own and hands each node with an index-suffixed path to
        /// FlattenConverted.
        /// </summary>
        private static double[] TraceApertureGroup(this NodeList nodes, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(NodeList)) == true) { return null; }
            return nodes.Nodes.SelectMany((x, i) => FlattenConverted(x, offset, config, path.JoinPath($"{StringTable.CachedString933()}{i}"))).ToArray();
        }
        /// <summary>
        /// Only First goes into the result, traced at offset+12000.
        /// </summary>
        private static double[] TracePrismAssembly(this CurvePair pair, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(CurvePair)) == true) { return null; }
            offset += 12000;
            return (FlattenSeries(pair.First, offset, config, path.JoinPath(StringTable.CachedString919())) ?? new double[0]).ToArray();
        }
        /// <summary>
        /// Builds a map from node index to the sum of the indices of every range that contains it.
        /// A node found in ranges 1 and 3 gets row 4. Each position i is then traced at row+13000.
        /// </summary>
        private static double[] TraceSplitter(this PointIndexSet set, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(PointIndexSet)) == true) { return null; }
            offset += 13000;
            var rows = new Dictionary<int, int>();
            var resVal = new List<double>();
            // When IndexRange is excluded, the map stays empty and every position gets row 0.
            if(config?.EntityTypes?.Any(ati => ati == typeof(IndexRange)) != true) {
                for (int i = 0; i < set.Ranges.Count; i++) {
                    // With Vector3D excluded, the raw node indices are added as doubles. The
                    // position traces below then return null, so the result holds only those
                    // indices.
                    if(config?.EntityTypes?.Any(ati => ati == typeof(Vector3D)) == true) { resVal.AddRange(GetNodeIndices(set.Ranges[i]).Select(s => (double)s)); }
                    foreach (int c in GetNodeIndices(set.Ranges[i])) {
                        if(rows.ContainsKey(c))
                            rows[c] += i;
                        else
                            rows[c] = i;
                    }
                }
            }
            for (int i = 0; i < set.Positions.Count; i++) {
                // A position that no range mentions gets row 0, so it is traced at the base
                // offset.
                if(!rows.TryGetValue(i, out int row)) row = 0;
                resVal.AddRange((set.Positions[i].TracePointElement(row + offset, config, path.JoinPath(string.Format(StringTable.CachedString914(), StringTable.CachedString920(), i))) ?? new double[0]));
            }
            return resVal.ToArray();
        }
        /// <summary>
        /// Does the same thing as TraceSplitter, using Segments for the ranges and Vertices for the
        /// positions, with a base offset of 14000.
        /// </summary>
        private static double[] TraceMeshData(this MeshData mesh, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(MeshData)) == true) { return null; }
            offset += 14000;
            var rows = new Dictionary<int, int>();
            var resVal = new List<double>();
            if(config?.EntityTypes?.Any(ati => ati == typeof(IndexRange)) != true) {
                for (int i = 0; i < mesh.Segments.Count; i++) {
                    if(config?.EntityTypes?.Any(ati => ati == typeof(Vector3D)) == true) { resVal.AddRange(GetNodeIndices(mesh.Segments[i]).Select(s => (double)s)); }
                    foreach (int c in GetNodeIndices(mesh.Segments[i])) {
                        if(rows.ContainsKey(c))
                            rows[c] += i;
                        else
                            rows[c] = i;
                    }
                }
            }
            for (int i = 0; i < mesh.Vertices.Count; i++) {
                if(!rows.TryGetValue(i, out int row)) row = 0;
                resVal.AddRange((mesh.Vertices[i].TracePointElement(row + offset, config, path.JoinPath(string.Format(StringTable.CachedString914(), StringTable.CachedString920(), i))) ?? new double[0]));
            }
            return resVal.ToArray();
        }
        /// <summary>
        /// Passes the offset through unchanged and gives each vector an index-suffixed path.
        /// </summary>
        private static double[] TracePointElements(this IEnumerable<Vector3D> points, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(IEnumerable<Vector3D>)) == true) { return null; }
            return points.SelectMany((v, i) => v.TracePointElement(offset, config, path.JoinPath($"{StringTable.CachedString933()}{i}")) ?? new double[0]).ToArray();
        }
        /// <summary>
        /// The offset is not passed on: TraceComponent receives only the config and the path of
        /// each member.
        /// </summary>
        private static double[] TracePairAssembly(this ShapeGroup shapes, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(ShapeGroup)) == true) { return null; }
            return shapes.Members.SelectMany((v, i) => TraceComponent(v, config, path.JoinPath($"{StringTable.CachedString896()}{i}"))).ToArray();
        }
        /// <summary>
        /// The coordinates are in X, Y, Z order. Without a config, the offset is simply added to
        /// each one. With a config, each coordinate gets its own path part before ApplyElementMath.
        /// </summary>
        private static double[] TracePointElement(this Vector3D point, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(Vector3D)) == true) { return null; }
            if(config == null) return new double[] { point.X + offset, point.Y + offset, point.Z + offset };
            return new double[] { (point.X + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString921()), config),
(point.Y + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString922()), config),
(point.Z + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString923()), config)};
        }
        /// <summary>
        /// Always throws and names the runtime type of the item in the message.
        /// </summary>
        private static double[] TraceUnsupported(this object item, double offset, QueryConfig config, string path = null) {
            throw new NotImplementedException($"{StringTable.CachedString924()}{item.GetType().FullName}{StringTable.Text166()}");
        }
        /// <summary>
        /// Returns six values: Min and then Max, both traced at offset+15000.
        /// </summary>
        private static double[] TraceImagingSystem(this BoundingBox box, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(BoundingBox)) == true) { return null; }
            offset += 15000;
            double[] start = box.Min.TracePointElement(offset, config, path.JoinPath(StringTable.CachedString925()));
            double[] end = box.Max.TracePointElement(offset, config, path.JoinPath(StringTable.CachedString926()));
            return (start ?? new double[0]).Concat(end ?? new double[0]).ToArray();
        }
        /// <summary>
        /// Location goes through the point tracer and Direction through the vector tracer, both at
        /// offset+1000. If the caller passes -1000, the sum is 0, and TraceSourceElement then swaps
        /// that 0 for -1000.
        /// </summary>
        private static double[] TracePointPairSet(this Pose pose, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(Pose)) == true) { return null; }
            offset += 1000;
            double[] start = pose.Location.TracePointElement(offset, config, path.JoinPath(StringTable.CachedString927()));
            double[] end = pose.Direction.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString928()));
            return (start ?? new double[0]).Concat(end ?? new double[0]).ToArray();
        }
        private static double[] TraceSourceElement(this Vector3 vector, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(Vector3)) == true) { return null; }
            // A zero offset is replaced by -1000, so a vector never comes out with its raw
            // coordinates. Any nonzero offset is kept as it is.
            if(offset == 0) offset = -1000;
            if(config == null) return new double[] { vector.X + offset, vector.Y + offset, vector.Z + offset };
            return new double[] { (vector.X + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString921()), config),
(vector.Y + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString922()), config),
(vector.Z + offset).ApplyElementMath(path.JoinPath(StringTable.CachedString923()), config)};
        }
        private static double[] TraceThreeBranch(this AxisSet axes, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(AxisSet)) == true) { return null; }
            // The incoming offset is overwritten, not added to, so every axis is traced at -2000
            // whatever the caller passed. The result has nine values.
            offset = -2000;
            double[] start = axes.AxisX.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString921()));
            double[] end = axes.AxisY.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString922()));
            double[] point = axes.AxisZ.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString923()));
            return (start ?? new double[0]).Concat(end ?? new double[0]).Concat(point ?? new double[0]).ToArray();
        }
        private static double[] TraceFourBranch(this Frame2 frame, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(Frame2)) == true) { return null; }
            // Also overwrites the offset, with -3000. The three axes come first, then Rotation
            // through the point tracer, for twelve values in all.
            offset = -3000;
            double[] start = frame.AxisX.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString921()));
            double[] end = frame.AxisY.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString922()));
            double[] point = frame.AxisZ.TraceSourceElement(offset, config, path.JoinPath(StringTable.CachedString923()));
            double[] size = frame.Rotation.TracePointElement(offset, config, path.JoinPath(StringTable.CachedString927()));
            return (start ?? new double[0]).Concat(end ?? new double[0]).Concat(point ?? new double[0]).Concat(size ?? new double[0]).ToArray();
        }
        private static double[] TraceDetector(this Matrix4x4 matrix, double offset, QueryConfig config, string path = null) {
            if(config?.EntityTypes?.Any(ati => ati == typeof(Matrix4x4)) == true) { return null; }
            // No offset is applied here. With a config, every element uses the same unsuffixed
            // path, so they are all allowed or zeroed together.
            if(config == null) return matrix.Elements.Cast<double>().ToArray();
            return matrix.Elements.Cast<double>().Select(v => v.ApplyElementMath(path, config)).ToArray();
        }
        /// <summary>
        /// A null path stays null at every level. That means tracing that starts without a path
        /// never builds one, and ApplyElementMath then leaves the values unchanged.
        /// </summary>
        private static string JoinPath(this string path, string part) {
            if(path == null) return path;
            return path + StringTable.Text166() + part;
        }
        /// <summary>
        /// A path found in IncludedTags is rejected. When ExcludedTags is non-empty, a path absent
        /// from it is rejected. Every other path is allowed, and so are a null config and a blank
        /// path.
        /// </summary>
        private static bool IsElementAllowed(string path, QueryConfig config) {
            if(config == null || string.IsNullOrWhiteSpace(path)) return true;
            if(config.IncludedTags?.Any(x => x == path) == true) return false;
            if(config.ExcludedTags?.Any() == true && config.ExcludedTags.Any(x => x == path) == false) return false;
            return true;
        }
        /// <summary>
        /// A null config or a blank path returns the value unchanged. A path that IsElementAllowed
        /// rejects returns 0. Anything else is handed to Cloner.Evaluate with the value, path and
        /// config.
        /// </summary>
        private static double ApplyElementMath(this double value, string path, QueryConfig config) {
            if(config == null || string.IsNullOrWhiteSpace(path)) return value;
            if(!IsElementAllowed(path, config)) return 0;
            return Cloner.Evaluate(value, path, config);
        }
        /// <summary>
        /// Returns the Z extent as Max.Z minus Min.Z, with no absolute value, so it is negative if
        /// Max lies below Min. A null box is logged and gives 0.
        /// </summary>
        public static double GetLengthDifference(this BoundingBox box) {
            if(box == null) {
                Logger.Log(StringTable.CachedString929());
                return 0;
            }
            return box.Max.Z - box.Min.Z;
        }
        /// <summary>
        /// Returns the diagonal of the box in the XY plane and ignores Z. For example, dx 3 and dy
        /// 4 give 5. A null box is logged and gives 0.
        /// </summary>
        public static double GetDistance(this BoundingBox box) {
            if(box == null) {
                Logger.Log(StringTable.CachedString930());
                return 0;
            }
            double dx = Math.Abs(box.Max.X - box.Min.X);
            double dy = Math.Abs(box.Max.Y - box.Min.Y);
            return Math.Sqrt(dx * dx + dy * dy);
        }
        /// <summary>
        /// Ignores the receiver and returns a new group built from null and an empty curve list.
        /// </summary>
        public static IPersistable CreateEmptyResult(this ConstraintGroup group) {
            return new ConstraintGroup(null, new List<Curve2>());
        }
        /// <summary>
        /// Uses the midpoint rule along zdir to get the area between the curve's intersections, and
        /// writes the centroid coordinate along the direction to zc_w1. The step is shrunk so that
        /// n+1 strips fit the range. For example, range 0..1 with ds .3 gives n=3 and ds 0.25, with
        /// midpoints 0.125 to 0.875. When xmin equals xmax, the loop never runs, so the area is 0
        /// and zc_w1 is 0.
        /// </summary>
        public static double IntegrateRayWeight(this Curve2 curve, Vector3 zdir, double xmin, double xmax, ref double zc_w1, double ds=.001){
            double av_area = 0;
            double x_max = Math.Max(xmin, xmax);
            double x_min = Math.Min(xmin, xmax);
            double xz1 = 0;
            int n = (int)((x_max - x_min)/ds);
            ds = (x_max - x_min)/(n + 1);
            Vector3D ne_o = Vector3D.Zero;
            Pose utari = new Pose{Location = ne_o, Direction = zdir};
            for(double x = x_min ; x < x_max ; x += ds){
                double xprim = x + ds / 2;
                double v = ds;
                // The slicing plane sits at xprim times Direction from the origin, so a zdir that
                // is not unit length scales where the plane lands.
                utari.Location = ne_o + utari.Direction * xprim;
                List<Vector3D> ip = SliceWithPlane(curve, utari, .001);
                double y_h = 0;
                // Two intersections give the height as the gap between their Y values. A single
                // intersection uses its Y, measured from zero. Any other count adds nothing for
                // that strip.
                if(ip.Count == 2) y_h = Math.Abs(ip[0].Y - ip[1].Y);
                else if(ip.Count == 1) y_h = ip[0].Y;
                av_area += y_h * v;
                xz1 += y_h * v * xprim;
            }
            // Dividing the first moment by the area gives the centroid position, and a zero area
            // gives 0 rather than a division by zero.
            zc_w1 = av_area != 0 ? xz1/av_area : 0;
            return av_area;
        }
    }
}
