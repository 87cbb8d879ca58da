/*
 * Extension methods that move geometry by an offset, plus a few matrix, mesh and curve helpers.
 * Translation works through dynamic dispatch: Translate, TranslatePrimitive and TranslateVertex
 * cast their argument to dynamic, so the TranslateBy overload that matches the runtime type is
 * chosen. Container types such as composite curves, constraint lists, groups and node lists call
 * these dispatchers again for each member. A type with no matching overload falls through to a
 * Component fallback, which logs the type name and returns null. SplitLongEdges turns each quad
 * into two triangles, and TrimCurve cuts a parametric curve down to a sub-range, snapping ends
 * that lie within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry {
    public static partial class GeometryExtensions2 {
        /// <summary>
        /// The cast to dynamic delays overload resolution to run time, so the TransformByType
        /// overload for the element's actual type is used rather than the one for its static type.
        /// </summary>
        public static Element2 ConvertDynamic(this Element2 element, Matrix4x4 transform) {
            return TransformByType((dynamic)element, transform);
        }

        public static Element2 ConvertDynamicElement(this Element3 element, Matrix4x4 transform) {
            return TransformByType((dynamic)element, transform);
        }

        /// <summary>
        /// This is the fallback that dynamic dispatch reaches when no more specific TransformByType
        /// overload fits the runtime type. It logs the type name and returns null, so callers have
        /// to handle a null result.
        /// </summary>
        private static Component TransformByType(this Component component, Matrix4x4 transform) {
            Logger.RecordError(StringTable.CachedString853() + component.GetType().Name);
            return null;
        }

        /// <summary>
        /// Only the first three columns are scanned for off-diagonal values, so a translation in
        /// the last column is allowed. Row 3 is still scanned, so entries [3,0] to [3,2] must be
        /// within 1e-6 of zero. The check then needs equal [0,0], [1,1] and [2,2] and a [3,3] of 1.
        /// </summary>
        private static bool IsUniformScaling(this Matrix4x4 transform) {
            // Find out whether the diagonal elements only contian the s-factor and translations.
            double epi = 1e-6;
            for (int kr = 0; kr < transform.Elements.GetLength(0); kr++) {
                for (int kc = 0; kc < transform.Elements.GetLength(1) - 1; ++kc) {
                    if (kr != kc && System.Math.Abs(transform.Elements[kr, kc]) > epi) {
                        return false;
                    }
                }
            }

            if (System.Math.Abs(transform.Elements[0, 0] - transform.Elements[1, 1]) <= epi &&
                System.Math.Abs(transform.Elements[1, 1] - transform.Elements[2, 2]) <= epi &&
                System.Math.Abs(transform.Elements[3, 3] - 1) <= epi) {
                return true;
            }

            return false;
        }

        public static Vector3D TranslateBy(this Vector3D point, Vector3 offset) => point + offset;

        public static Vector3 TranslateBy(this Vector3 vector, Vector3 offset) {
            return new Vector3() {
                X = vector.X,
                Y = vector.Y,
                Z = vector.Z
            };
        }

        /// <summary>
        /// Only Location moves; Day is copied unchanged.
        /// </summary>
        public static Pose TranslateBy(this Pose pose, Vector3 offset) {
            return new Pose() {
                Location = pose.Location + offset,
                Day = pose.Day
            };
        }

        /// <summary>
        /// Only Rotation gets the offset added; the three axes are passed through unchanged, so the
        /// orientation is kept.
        /// </summary>
        public static Frame2 TranslateBy(this Frame2 frame, Vector3 offset) {
            return new Frame2(frame.Rotation + offset, frame.AxisX, frame.AxisY, frame.AxisZ);
        }

        /// <summary>
        /// Only the frame moves. Radius and both angles are copied because translating an arc does
        /// not change its shape.
        /// </summary>
        public static CircularArc TranslateBy(this CircularArc arc, Vector3 offset) {
            return new CircularArc() {
                Frame = TranslateBy(arc.Frame, offset),
                Radius = arc.Radius,
                StartAngle = arc.StartAngle,
                EndAngle = arc.EndAngle
            };
        }

        public static Circle TranslateBy(this Circle circle, Vector3 offset) {
            return new Circle() {
                Origin = circle.Origin + offset,
                Axis = circle.Axis,
                Angle = circle.Angle
            };
        }

        /// <summary>
        /// Builds a translation matrix and goes through the matrix path, rather than shifting
        /// fields directly as the simpler types do.
        /// </summary>
        public static Curve2 TranslateBy(this Ellipse2 ellipse, Vector3 offset) {
            Matrix4x4 translation = GeometryFactory.TranslationMatrix(offset);
            return TransformByType(ellipse, translation);
        }

        public static LineSegment TranslateBy(this LineSegment segment, Vector3 offset) {
            return new LineSegment() {
                First = segment.First + offset,
                Second = segment.Second + offset
            };
        }

        public static ParametricCurve TranslateBy(this ParametricCurve curve, Vector3 offset) {
            Matrix4x4 translation = GeometryFactory.TranslationMatrix(offset);
            return TransformByType(curve, translation);
        }

        /// <summary>
        /// Each member curve is dispatched on its own runtime type. A member with no overload
        /// becomes a null entry in the new list.
        /// </summary>
        public static CompositeCurve TranslateBy(this CompositeCurve composite, Vector3 offset) {
            return new CompositeCurve() {
                Curves = composite.Curves.Select(_ => TranslatePrimitive(_, offset)).ToList()
            };
        }

        public static Polyline TranslateBy(this Polyline polyline, Vector3 offset) {
            return new Polyline() {
                Corners = polyline.Corners.Select(_ => _ + offset).ToList()
            };
        }

        public static ConstraintSample TranslateBy(this ConstraintSample sample, Vector3 offset) {
            return new ConstraintSample() {
                Constraint = TranslatePrimitive(sample.Constraint, offset),
                Bias = sample.Bias,
                Enabled = sample.Enabled
            };
        }

        public static ConstraintList TranslateBy(this ConstraintList list, Vector3 offset) {
            return new ConstraintList() {
                Constraints = list.Constraints.Select(_ => TranslatePrimitive(_, offset)).ToList()
            };
        }

        public static SampleSet TranslateBy(this SampleSet samples, Vector3 offset) {
            Matrix4x4 translation = GeometryFactory.TranslationMatrix(offset);
            return TransformByType(samples, translation);
        }

        public static ToggleSample TranslateBy(this ToggleSample sample, Vector3 offset) {
            return new ToggleSample() {
                Target = TranslatePrimitive(sample.Target, offset),
                Priority = sample.Priority,
                Active = sample.Active
            };
        }

        /// <summary>
        /// Both the parent and each child go through TranslatePrimitive, so the whole group moves
        /// by the same offset.
        /// </summary>
        public static ConstraintGroup TranslateBy(this ConstraintGroup group, Vector3 offset) {
            return new ConstraintGroup(
                TranslatePrimitive(group.Parent, offset),
                group.Children.Select(_ => TranslatePrimitive(_, offset)).ToList());
        }

        public static NodeList TranslateBy(this NodeList list, Vector3 offset) {
            return new NodeList() {
                Nodes = list.Nodes.Select(_ => TranslateVertex(_, offset)).ToList()
            };
        }

        /// <summary>
        /// Positions keep their order, so the copied ranges still point at the right vertices.
        /// ToList gives the result its own range list instead of sharing the source's.
        /// </summary>
        public static PointIndexSet TranslateBy(this PointIndexSet mesh, Vector3 offset) {
            return new PointIndexSet() {
                Positions = mesh.Positions.Select(_ => _ + offset).ToList(),
                Ranges = mesh.Ranges.ToList()
            };
        }

        public static ShapeGroup TranslateBy(this ShapeGroup group, Vector3 offset) {
            return new ShapeGroup() {
                Members = group.Members.Select(_ => Translate(_, offset)).ToList()
            };
        }

        /// <summary>
        /// Dispatches on the runtime type and returns the overload's result. An unsupported type
        /// yields null through the fallback below.
        /// </summary>
        public static Component Translate(this Component component, Vector3 offset) {
            return TranslateBy((dynamic)component, offset);
        }

        public static Curve2 TranslatePrimitive(this Curve2 curve, Vector3 offset) {
            return TranslateBy((dynamic)curve, offset);
        }

        public static Element2 TranslateVertex(this Element2 element, Vector3 offset) {
            return TranslateBy((dynamic)element, offset);
        }

        /// <summary>
        /// Fallback for dynamic TranslateBy calls. It logs the runtime type name and returns null.
        /// </summary>
        private static Component TranslateBy(this Component component, Vector3 offset) {
            Logger.RecordError(StringTable.CachedString854() + component.GetType().Name);
            return null;
        }

        /// <summary>
        /// Clone of a double[,] copies every element, because doubles are value types, so changing
        /// the copy leaves the source unchanged.
        /// </summary>
        public static Matrix4x4 CopyTransform(this Matrix4x4 transform) {
            return new Matrix4x4() {
                Elements = (double[,])transform.Elements.Clone()
            };
        }

        /// <summary>
        /// Returns a new columns-by-rows array. For example, a 2x3 input gives a 3x2 result in
        /// which result[2,1] equals matrix[1,2].
        /// </summary>
        public static double[,] Transpose(this double[,] matrix) {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var result = new double[columns, rows];
            for (int row = 0; row < rows; row++) {
                for (int column = 0; column < columns; column++) {
                    result[column, row] = matrix[row, column];
                }
            }

            return result;
        }

        /// <summary>
        /// Positions are copied unchanged and non-quad ranges pass through. Each quad is replaced
        /// by two triangles that share the shorter diagonal.
        /// </summary>
        public static PointIndexSet SplitLongEdges(this PointIndexSet mesh) {
            var result = new PointIndexSet();
            List<Vector3D> positions = mesh.Positions;
            List<IndexRange> ranges = mesh.Ranges;
            result.Positions.AddRange(positions);
            foreach (IndexRange range in ranges) {
                if (!GeometryExtensions3.IsQuad(range)) {
                    result.Ranges.Add(range);
                    continue;
                }

                // For a quad, the four index fields are read as corners 0, 1, 2 and 3 in order.
                int first = range.SourceIndex;
                int second = range.TargetIndex;
                int third = range.SourceOffset;
                int fourth = range.TargetOffset;
                double firstDiagonal = GeometryExtensions3.Magnitude(positions[first] - positions[third]);
                double secondDiagonal = GeometryExtensions3.Magnitude(positions[second] - positions[fourth]);
                // The longer 0–2 diagonal means the split runs along 1–3. For example, with
                // |p0−p2| = 5 and |p1−p3| = 3, the triangles are (0,1,3) and (1,2,3). On a tie the
                // else branch splits along 0–2.
                if (firstDiagonal > secondDiagonal) {
                    result.Ranges.Add(new IndexRange() { SourceIndex = first, TargetIndex = second, SourceOffset = fourth });
                    result.Ranges.Add(new IndexRange() { SourceIndex = second, TargetIndex = third, SourceOffset = fourth });
                } else {
                    result.Ranges.Add(new IndexRange() { SourceIndex = first, TargetIndex = second, SourceOffset = third });
                    result.Ranges.Add(new IndexRange() { SourceIndex = first, TargetIndex = third, SourceOffset = fourth });
                }
            }

            return result;
        }

        /// <summary>
        /// With normalized set, start and end are read on [0,1]; otherwise they are read on the
        /// curve's own parameter range from EdgeValues.
        /// </summary>
        public static ParametricCurve TrimCurve(this ParametricCurve curve, double start, double end, bool normalized = true, double tolerance = 1e-06) {
            if (curve == null) {
                Logger.RecordError(StringTable.CachedString855());
                return null;
            }

            double lower = 0d;
            double upper = 1d;
            if (!normalized) {
                double[] ends = GeometryExtensions3.EdgeValues(curve);
                lower = ends[0];
                upper = ends[1];
            }

            // Values outside the range by more than the tolerance are rejected. Values only
            // slightly outside are snapped to the ends on the next lines.
            if (start < lower - tolerance || end > upper + tolerance) {
                Logger.RecordError(StringTable.CachedString856());
                return null;
            }

            if (start - lower <= tolerance) start = lower;
            if (upper - end <= tolerance) end = upper;
            // The trimmed span has to be longer than the tolerance; an empty or reversed span is
            // logged and gives null.
            if (start >= end - tolerance) {
                Logger.RecordError(StringTable.CachedString857());
                return null;
            }

            // Asking for the full range returns the same instance, not a copy.
            if (start == lower && end == upper) return curve;

            // The two cut values lead the code to expect three pieces, with the wanted span in the
            // middle. For example, trimming an open curve to 0.2–0.7 expects [0,0.2], [0.2,0.7]
            // and [0.7,1], and returns index 1.
            List<ParametricCurve> pieces = SplitArc(curve, new List<double>() { start, end }, normalized, tolerance);
            bool closed = GeometryExtensions3.IsClosed(curve, tolerance);
            int expectedCount = 3;
            int pieceIndex = 1;
            // A closed curve, or a cut that starts at the lower end, is expected to give two
            // pieces, and the first piece is taken. When only end equals upper, two pieces are
            // expected and index 1 is kept.
            if (closed || start == lower) {
                expectedCount = 2;
                pieceIndex = 0;
            } else if (end == upper) {
                expectedCount = 2;
            }

            // Any other piece count is treated as a failure, logged, and gives null.
            if (pieces.Count == expectedCount) return pieces[pieceIndex];

            Logger.RecordError(StringTable.CachedString858());
            return null;
        }
    }
}
