/*
 * Extension methods that round, transform or translate geometry items (shapes, their coordinate
 * terms and curves), plus a key normalization for market snapshots. Each operation reads an item's
 * parts through NodeAccess and computes new geometry. It then passes that geometry to WithTerms,
 * RebuildChildren, Rebuild or WithFactors, which call a named method on the item through
 * Diagnostics2.Logger.InvokeMethod. For shapes, the shape's own terms are rebuilt first, and the
 * children are then read from that rebuilt shape. In TraceDynamic and Evaluate, dynamic casts pick
 * the overload for the runtime type, with a fallback for types that have none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using KellermanSoftware.CompareNetObjects;

namespace Chains
{
    public static class PolynomialExtensions
    {
        /// <summary>
        /// If the quote keys hold neither 0 nor 1, a new snapshot is built from
        /// ChainClustering.NormalizeToRange (given the key list twice), the quote values copied in
        /// their enumeration order, and the original Levels. If either 0 or 1 is a key, the same
        /// snapshot instance is returned.
        /// </summary>
        public static App.Contracts.MarketSnapshot Normalize(this App.Contracts.MarketSnapshot c) {
            App.Contracts.MarketSnapshot result = null;
            var keys = new System.Collections.Generic.List<double>(c.Quotes.Keys);
            if (!keys.Contains(0) && !keys.Contains(1))
                result = SectionFactory.Create(ChainClustering.NormalizeToRange(keys, keys), new System.Collections.Generic.List<App.Contracts.Config2>(c.Quotes.Values), c.Levels);
            else
                result = c;
            return result;
        }

        /// <summary>Converts to points in which directions match to specified axes.</summary>
        public static Shapes.IGeometryItem SolveBetween(this Shapes.IGeometryItem c, Defaults.Frame source, Defaults.Frame target) {
            // Each null argument logs its own error and returns null instead of throwing, so
            // callers must check the result.
            if (c == null) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullItemMessage()); return null; }
            if (source == null) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullSourceFrameMessage()); return null; }
            if (target == null) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullTargetFrameMessage()); return null; }
            // The source-to-target transform goes to Evaluate, which dispatches on the item's
            // runtime type with a fixed tolerance of 0.000001.
            Geometry.Model.Transform2 transform = Geometry.CurveFactory.CreateTransform(source, target);
            return c.Evaluate(transform, 0.000001);
        }

        /// <summary>
        /// The Curve2 and Coordinate versions round the item's geometry to the given number of
        /// digits (default 6) and rebuild the item from it.
        /// </summary>
        public static Shapes.Curve2 Differentiate(this Shapes.Curve2 c, int digits = 6) => c.Rebuild(Geometry.CurveExtensions2.RoundTo(NodeAccess.GetGeometry(c), digits));
        public static Shapes.Coordinate Differentiate(this Shapes.Coordinate c, int digits = 6) => c.Rebuild(Geometry.CurveExtensions2.RoundedCopy(NodeAccess.GetGeometry(c), digits));
        /// <summary>
        /// For a shape, only the terms of the shape itself and of its direct children are rounded
        /// here, unlike TransformCore and ApplyTransform, which recurse through every level.
        /// </summary>
        public static Shapes.Shape Differentiate(this Shapes.Shape c, int digits = 6) {
            // Planarity is tested once on the input with tolerance 0.000001. The same flag chooses
            // the axis path and decides whether the rounded result must still be planar.
            bool isPlanar = NodeAccess.IsPlanar(c, false, 0.000001);
            if (isPlanar) {
                Geometry.Model.Vector normal = Geometry.CurveExtensions2.Unitize(ChainClustering.GetPlane(c, false, 0.000001).Direction);
                // The axis path applies only when some component of the unit normal is within
                // 0.000001 of ±1. For example, (0, 0, -1) gives ||-1| - 1| = 0 and qualifies,
                // while (0.6, 0, 0.8) gives 0.4, 1 and 0.2 and fails all three tests.
                if (Math.Abs(Math.Abs(normal.X) - 1) < 0.000001 || Math.Abs(Math.Abs(normal.Y) - 1) < 0.000001 || Math.Abs(Math.Abs(normal.Z) - 1) < 0.000001) {
                    // The axis line starts at the shape's start point rounded to the requested
                    // digits, and its direction is the normal rounded to 0 digits.
                    var axis = new Geometry.Model.Line2 { Origin = Geometry.CurveExtensions2.RoundTo(Geometry.GeometryExtensions3.ToPoint(NodeAccess.GetStart(c)), digits), Direction = Geometry.CurveExtensions2.RoundTo(normal, 0) };
                    // Each term's geometry goes through DynamicApplyContext with the axis before
                    // rounding. c is reassigned here, so the children below are read from the
                    // rebuilt shape.
                    c = c.WithTerms(NodeAccess.GetCoordinates(c).Select(term => term.Rebuild(Geometry.CurveExtensions2.RoundedCopy(Geometry.CurveExtensions2.DynamicApplyContext(NodeAccess.GetGeometry(term), axis), digits))).ToList());
                    // This path returns directly and skips the planarity check at the end of the
                    // method.
                    return c.RebuildChildren(NodeAccess.GetChildren(c).Select(child => child.WithTerms(NodeAccess.GetCoordinates(child).Select(term => term.Rebuild(Geometry.CurveExtensions2.RoundedCopy(Geometry.CurveExtensions2.DynamicApplyContext(NodeAccess.GetGeometry(term), axis), digits))).ToList()))
                    .ToList());
                }
            }
            // General path: every term and every direct child's terms are rounded, without the
            // axis step.
            var result = c.WithTerms(NodeAccess.GetCoordinates(c).Select(term => term.Rebuild(Geometry.CurveExtensions2.RoundedCopy(NodeAccess.GetGeometry(term), digits))).ToList());
            result = result.RebuildChildren(NodeAccess.GetChildren(result).Select(child => child.WithTerms(NodeAccess.GetCoordinates(child).Select(term => term.Rebuild(Geometry.CurveExtensions2.RoundedCopy(NodeAccess.GetGeometry(term), digits))).ToList()))
                    .ToList());
            // If the input was planar but rounding broke planarity, a warning is logged and the
            // unrounded input is returned, since c is not reassigned on this path. Non-planar
            // inputs are not checked.
            if (isPlanar && !NodeAccess.CheckPlanar(result, false, 0.000001)) {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.RoundingCheckFailedMessage());
                return c;
            }
            return result;
        }

        /// <summary>
        /// The dynamic cast picks the Curve2, Coordinate or Shape overload of Differentiate at run
        /// time; any other item type reaches the private overload below.
        /// </summary>
        public static Shapes.IGeometryItem TraceDynamic(this Shapes.IGeometryItem c, int digits = 6) {
            return Differentiate((dynamic)c, digits);
        }
        /// <summary>
        /// For unsupported types, an error is logged and the item comes back unchanged, so callers
        /// get neither rounding nor an exception.
        /// </summary>
        private static Shapes.IGeometryItem Differentiate(this Shapes.IGeometryItem c, int digits = 6) {
            // Prohibited because of the class difference
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.UnsupportedTypePrefix() + c.GetType().Name + Contouring.Text.StringTable.UnsupportedTypeSuffix());
            return c;
        }


        /// <summary>
        /// The named method is invoked on the item with the list as its only argument. The as cast
        /// yields null if the call returns anything other than a Coordinate, and Rebuild and
        /// WithTerms follow the same pattern.
        /// </summary>
        public static Shapes.Coordinate WithFactors(this Shapes.Coordinate c, System.Collections.Generic.List<Shapes.Curve2> factors) => Diagnostics2.Logger.InvokeMethod(c, Contouring.Text.StringTable.WithFactorsMethodName(), new object[] { factors }) as Shapes.Coordinate;

        public static Shapes.Curve2 Rebuild(this Shapes.Curve2 c, Geometry.Model.Point2 point) => Diagnostics2.Logger.InvokeMethod(c, Contouring.Text.StringTable.RebuildMethodName(), new object[] { point }) as Shapes.Curve2;
        public static Shapes.Coordinate Rebuild(this Shapes.Coordinate c, Geometry.Model.Curve3 curve) => Diagnostics2.Logger.InvokeMethod(c, Contouring.Text.StringTable.RebuildMethodName(), new object[] { curve }) as Shapes.Coordinate;

        /// <summary>
        /// The clone's Leg is set to a copy made by Diagnostics2.Cloner.Copy, not to the passed
        /// curve itself.
        /// </summary>
        public static App.Instruments.NamedInstrument CloneWith(this App.Instruments.NamedInstrument c, Geometry.Model.Curve3 leg)
        {
            var clone = Diagnostics2.Cloner.DeepClone<App.Instruments.NamedInstrument>(c);
            clone.Leg = Diagnostics2.Cloner.Copy<Geometry.Model.Curve3>(leg); return clone;
        }

        /// <summary>
        /// If the named call yields null, an error is logged only when the children list is
        /// non-empty. In both cases a deep clone of the input shape is returned in place of null.
        /// </summary>
        public static Shapes.Shape RebuildChildren(this Shapes.Shape c, System.Collections.Generic.List<Shapes.Shape> children) { 
            var result = Diagnostics2.Logger.InvokeMethod(c, Contouring.Text.StringTable.RebuildChildrenMethodName(), new object[] { children }) as Shapes.Shape;
            // Check if the result is null and if the original list was non-empty
            if (result == null && children.Count != 0) Diagnostics.Logger.LogError(Contouring.Text.StringTable.NullResultPrefix() + c.GetType()?.ToString() + Contouring.Text.StringTable.GetString96());
            return result ?? Diagnostics2.Cloner.DeepClone<Shapes.Shape>(c);
        }

        public static Shapes.Shape WithTerms(this Shapes.Shape c, System.Collections.Generic.List<Shapes.Coordinate> terms) => Diagnostics2.Logger.InvokeMethod(c, Contouring.Text.StringTable.WithTermsMethodName(), new object[] { terms }) as Shapes.Shape;
        /// <summary>Converts to points in which directions match to specified axes.</summary>
        public static Shapes.IGeometryItem Evaluate(this Shapes.IGeometryItem c, Geometry.Model.Transform2 transform, double tolerance = 0.000001) {
            // The dynamic cast picks the overload for the runtime type: Shape, Coordinate or
            // Curve2. Any other type would pick this overload again, so it fails at run time
            // here with NotSupportedException instead.
            if (!(c is Shapes.Shape) && !(c is Shapes.Coordinate) && !(c is Shapes.Curve2))
                throw new NotSupportedException(Contouring.Text.StringTable.UnsupportedTypePrefix() + c.GetType().Name + Contouring.Text.StringTable.UnsupportedTypeSuffix());
            return Evaluate((dynamic)c, transform, tolerance);
        }
        /// <summary>Converts to points in which directions match to specified axes.</summary>
        public static Shapes.Shape Evaluate(this Shapes.Shape c, Geometry.Model.Transform2 transform, double tolerance = 0.000001) { 
            object result;
            // The item's own named Evaluate method is tried first with the transform and
            // tolerance, and TransformCore runs only if that invocation does not succeed. The as
            // cast turns a result of the wrong type into null.
            if (!Diagnostics2.Logger.TryInvokeMethod(c, Contouring.Text.StringTable.EvaluateMethodName(), new object[] { transform, tolerance }, out result))
                result = c.TransformCore(transform, tolerance);
            return result as Shapes.Shape;
        }
        /// <summary>Converts to points in which directions match to specified axes.</summary>
        public static Shapes.Coordinate Evaluate(this Shapes.Coordinate c, Geometry.Model.Transform2 transform, double tolerance = 0.000001) {
            // Same try-then-fallback as the Shape overload, here producing a Coordinate.
            object result;
            if (!Diagnostics2.Logger.TryInvokeMethod(c, Contouring.Text.StringTable.EvaluateMethodName(), new object[] { transform, tolerance }, out result)) result = c.TransformCore(transform, tolerance);
            return result as Shapes.Coordinate;
        }
        /// <summary>Converts to points in which directions match to specified axes.</summary>
        public static Shapes.Curve2 Evaluate(this Shapes.Curve2 c, Geometry.Model.Transform2 transform, double tolerance = 0.000001) {
            // Same try-then-fallback as the Shape overload, here producing a Curve2.
            object result;
            if (!Diagnostics2.Logger.TryInvokeMethod(c, Contouring.Text.StringTable.EvaluateMethodName(), new object[] { transform, tolerance }, out result)) result = c.TransformCore(transform, tolerance);
            return result as Shapes.Curve2;
        }

        /// <summary>
        /// An invalid transform logs an error and returns null before anything is rebuilt.
        /// Otherwise the terms are transformed first, then each child of the rebuilt shape is
        /// passed back through this method, so the whole tree is transformed and every level checks
        /// the transform again.
        /// </summary>
        private static Shapes.Shape TransformCore(this Shapes.Shape c, Geometry.Model.Transform2 transform, double tolerance) {
            if (!Geometry.GeometryExtensions3.IsValid(transform, tolerance)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformMessage()); return null; }
            System.Collections.Generic.List<Shapes.Coordinate> terms = new System.Collections.Generic.List<Shapes.Coordinate>();
            foreach (var term in NodeAccess.GetCoordinates(c)) terms.Add(term.TransformCore(transform, tolerance));
            var result = c.WithTerms(terms);
            var children = new System.Collections.Generic.List<Shapes.Shape>();
            foreach (var child in NodeAccess.GetChildren(result)) children.Add(child.TransformCore(transform, tolerance));
            result = result.RebuildChildren(children);
            return result;
        }

        /// <summary>
        /// Coordinates run their geometry through ApplyTransform, and curves run theirs through
        /// TransformPoint below, each after the same validity check.
        /// </summary>
        private static Shapes.Coordinate TransformCore(this Shapes.Coordinate c, Geometry.Model.Transform2 transform, double tolerance) {
            if (!Geometry.GeometryExtensions3.IsValid(transform, tolerance)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformMessage()); return null; }
            return c.Rebuild(Geometry.CurveExtensions2.ApplyTransform(NodeAccess.GetGeometry(c), transform));
        }
        private static Shapes.Curve2 TransformCore(this Shapes.Curve2 c, Geometry.Model.Transform2 transform, double tolerance) {
            if (!Geometry.GeometryExtensions3.IsValid(transform, tolerance)) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.InvalidTransformMessage()); return null; }
            return c.Rebuild(Geometry.CurveExtensions2.TransformPoint(NodeAccess.GetGeometry(c), transform));
        }

        /// <summary>
        /// Translation by an offset, with no transform validity check. Each child goes back through
        /// this same overload, so every descendant shape is translated.
        /// </summary>
        public static Shapes.Shape ApplyTransform(this Shapes.Shape c, Geometry.Model.Vector offset) {
            System.Collections.Generic.List<Shapes.Coordinate> terms = new System.Collections.Generic.List<Shapes.Coordinate>();
            foreach (var term in NodeAccess.GetCoordinates(c)) terms.Add(ApplyTransform(term, offset));
            var result = c.WithTerms(terms);
            var children = new System.Collections.Generic.List<Shapes.Shape>();
            foreach (var child in NodeAccess.GetChildren(result)) children.Add(ApplyTransform(child, offset));
            result = result.RebuildChildren(children);
            return result;
        }
        /// <summary>
        /// Coordinate geometry is moved through TranslateDynamic, and curve geometry through
        /// Translate.
        /// </summary>
        public static Shapes.Coordinate ApplyTransform(this Shapes.Coordinate c, Geometry.Model.Vector offset) => c.Rebuild(Geometry.CurveExtensions2.TranslateDynamic(NodeAccess.GetGeometry(c), offset));
        public static Shapes.Curve2 ApplyTransform(this Shapes.Curve2 c, Geometry.Model.Vector offset) => c.Rebuild(Geometry.CurveExtensions2.Translate(NodeAccess.GetGeometry(c), offset));
    }
}
