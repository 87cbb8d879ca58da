/*
 * Extension methods that return rebuilt copies of geometric items: point components (IComponent),
 * segment contacts (Contact) and regions (IPersistable) made of leaf contacts and nested
 * sub-regions. Region operations work bottom-up: they map each leaf contact, reassemble with
 * WithLeafNodes, then map each sub-region of that result and reassemble with WithSubRegions. Those
 * With* helpers call a method by name on the item through Logger.InvokeMethod. Entry points typed
 * as IDescribable use a dynamic call to reach the overload for the runtime type. Transforms first
 * try a named method on the item and otherwise fall back to ApplyTransform, which demands a
 * rotation matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Records4;
using Mechanics;
using Geometry;
using App.Configuration;

using Diagnostics;
using App.Curves;

using App.Geometry;

namespace Geometry.Sections {
    public static partial class SeriesExtensions {
        /// <summary>
        /// Returns a section whose keys include 0 and 1. For keys {2, 4, 6} the keys go to
        /// NormalizeAll and a new interpolated section is built from the result, the original
        /// values and Indices. For keys {0, 0.5, 1} nothing changes.
        /// </summary>
        public static IndexedLookupSet Normalize(
            this IndexedLookupSet c
        ) {
            IndexedLookupSet q = null;
            List<double> roots = new List<double>(c.Lookup.Keys);
            
            // A new section is built unless both 0 and 1 are already keys.
            if (!roots.Contains(0) || !roots.Contains(1)) {
                List<double> poles = ProfileExtensions.NormalizeAll(roots, roots);
                q = SectionFactory.CreateInterpolatedSection(poles, new List<INodeInfo>(c.Lookup.Values), c.Indices);
            } else {
                // The same instance is returned, not a copy, so callers that mutate the result
                // also mutate c.
                q = c;
            }

            return q;
        }
        
        // Move an item from frame d into frame e
        public static IDescribable ChangeFrame(
            this IDescribable c,
            Frame2 d,
            Frame2 e
        ) {
            // Each null argument is logged and yields null rather than throwing, so callers must
            // check the result.
            if (c == null) {
                Logger.LogError(Resources.StringTable.NullItemMessage());
                return null;
            }

            if (d == null) {
                Logger.LogError(Resources.StringTable.NullSourceFrameMessage());
                return null;
            }

            if (e == null) {
                Logger.LogError(Resources.StringTable.NullTargetFrameMessage());
                return null;
            }

            // The result goes through the dynamic Transform, so an unsupported item type also
            // comes back as null.
            Matrix4x4 r = GeometryFactory.ChangeFrameMatrix(d, e);

            return c.Transform(r);
        }
        
        public static IComponent Round(
            this IComponent c,
            int d = 6           // accuracy
        ) {
            // The point is rounded with accuracy d and written back through the reflective
            // WithGeometry.
            return c.WithGeometry(GeometryExtensions2.Round(c.AsPoint(), d));
        }
        
        public static Contact Round(
            this Contact c,
            int d = 6           // accuracy
        ) {
            return c.WithGeometry(GeometryExtensions2.RoundPoint(c.AsSegment(), d));
        }
        
        public static IPersistable Round(
            this IPersistable c,
            int d = 6           // accuracy
        ) {
            // Only items that form a closed loop within 1E-06 get the axis-aligned treatment
            // below, and only they are checked after rounding.
            bool shouldNormalize = c.IsClosedLoopDynamic(false, 1E-06);
            
            if (shouldNormalize) {
                
                Vector3 a = GeometryExtensions2.Normalize(c.Summarize(false, 1E-06).Direction);

                // This tests whether the loop direction lies on a coordinate axis. For direction
                // (0, 0, 0.9999995), |0.9999995| - 1 is -5E-07, which is under 1E-06 in magnitude,
                // so the Z test passes.
                if (Math.Abs(Math.Abs(a.X) - 1) < 1E-06 || 
                    Math.Abs(Math.Abs(a.Y) - 1) < 1E-06 || 
                    Math.Abs(Math.Abs(a.Z) - 1) < 1E-06) {

                    // The pose sits at the rounded centroid of the region contour. Rounding the
                    // direction to 0 digits snaps the example above to (0, 0, 1).
                    Pose pose = new Pose { Location = GeometryExtensions2.Round(GeometryExtensions3.CentroidDynamic(c.ToContourOfRegion()), d), Direction = GeometryExtensions2.Round(a, 0) };

                    // c is reassigned, so the sub-regions on the next line are read from the
                    // region that already has rebased leaves.
                    c = c.WithLeafNodes(c.GetLeafNodes().Select(b => b.WithGeometry(GeometryExtensions2.RoundPoint(GeometryExtensions2.RebaseLoop(b.AsSegment(), pose), d))).ToList());

                    // Only leaves of direct sub-regions are rebased; deeper sub-regions are left
                    // as they are. This branch returns without the loop check below.
                    return c.WithSubRegions(c.GetSubRegions().Select(b => b.WithLeafNodes(b.GetLeafNodes().Select(leaf => leaf.WithGeometry(GeometryExtensions2.RoundPoint(GeometryExtensions2.RebaseLoop(leaf.AsSegment(), pose), d))).ToList())).ToList());
                
                }
            
            }

            // The ordinary path rounds each leaf segment in place, without rebasing.
            IPersistable rounded = c.WithLeafNodes(c.GetLeafNodes().Select(b => b.WithGeometry(GeometryExtensions2.RoundPoint(b.AsSegment(), d))).ToList());
            
            rounded = rounded.WithSubRegions(rounded.GetSubRegions().Select(b => b.WithLeafNodes(b.GetLeafNodes().Select(leaf => leaf.WithGeometry(GeometryExtensions2.RoundPoint(leaf.AsSegment(), d))).ToList())).ToList());
            
            // If rounding opened a loop that was closed, the warning is logged and the unrounded
            // input c is returned. c is still the original argument here, because only the axis
            // branch reassigns it and that branch has already returned.
            if (shouldNormalize && !rounded.IsClosedLoopOfRegion(false, 1E-06)) {
                Logger.LogWarning(Resources.StringTable.RoundingBrokeLoopMessage());
                return c;
            }
            
            return rounded;
        }

        // Rounds by the runtime type of the item
        public static IDescribable RoundDynamic(
            this IDescribable c,
            int d = 6           // accuracy
        ) {
            // At runtime the dynamic call selects the IComponent, Contact or IPersistable
            // overload. Any other type reaches the private fallback, which logs and returns the
            // item unchanged.
            return Round((dynamic)c, d);
        }

        private static IDescribable Round(
            this IDescribable c,
            int d = 6           // accuracy
        ) {
            Logger.LogError(Resources.StringTable.UnsupportedTypePrefix() + c.GetType().Name + Resources.StringTable.UnsupportedTypeSuffix());
            return c;
        }
        
        /// <summary>
        /// The method named by the string table is called on c. Because of the `as` cast, a result
        /// of another type comes back as null.
        /// </summary>
        public static Contact WithPoints(
            this Contact c,
            List<IComponent> d
        ) {
            return Logger.InvokeMethod(c, Resources.StringTable.WithPointsMethodName(), new object[] { d }) as Contact;
        }
        
        public static IComponent WithGeometry(
            this IComponent c,
            Vector3D d
        ) {
            return Logger.InvokeMethod(c, Resources.StringTable.WithGeometryMethodName(), new object[] { d }) as IComponent;
        }
        
        public static Contact WithGeometry(
            this Contact c,
            Curve2 d
        ) {
            return Logger.InvokeMethod(c, Resources.StringTable.WithGeometryMethodName(), new object[] { d }) as Contact;
        }
        
        public static SettingEntry WithTarget(
            this SettingEntry c,
            Curve2 d
        ) {
            // Both objects are deep-cloned, so the returned entry shares no references with c or
            // d.
            SettingEntry e = Cloner.DeepClone(c);
            e.Target = Cloner.DeepClone(d);
            return e;
        }
        
        public static IPersistable WithSubRegions(
            this IPersistable c,
            List<IPersistable> d
        ) {
            IPersistable isMatrix = Logger.InvokeMethod(c, Resources.StringTable.WithSubRegionsMethodName(), new object[] { d }) as IPersistable;
            
            // The error is logged only when the call gave null and d was not empty. A null result
            // with an empty d passes silently.
            if (isMatrix == null && d.Count > 0) {
                Logger.LogError(Resources.StringTable.SubRegionsFailedPrefix() + c.GetType()?.ToString() + Resources.StringTable.Text166());
            }
            
            // On failure a deep clone of c is returned, which keeps c's old sub-regions rather
            // than d.
            return isMatrix ?? Cloner.DeepClone(c);
        }

        public static IPersistable WithLeafNodes(
            this IPersistable c,
            List<Contact> d
        ) {
            // Unlike WithSubRegions, a null result is passed straight back to the caller with no
            // fallback.
            return Logger.InvokeMethod(c, Resources.StringTable.WithLeafNodesMethodName(), new object[] { d }) as IPersistable;
        }

        // Transforms by the runtime type of the item
        public static IDescribable Transform(
            this IDescribable c,
            Matrix4x4 d,
            double e = 1E-06    // rotation margin of error
        ) {
            // Dispatch is by runtime type; a type without an overload is logged and gives null.
            if (!(c is IPersistable || c is Contact || c is IComponent)) {
                // A null c also lands here, because `is` tests are false for null; the `?.` keeps
                // the log message from throwing.
                Logger.LogError(Resources.StringTable.UnsupportedTypePrefix() + c?.GetType().Name + Resources.StringTable.UnsupportedTypeSuffix());
                return null;
            }
            return Transform((dynamic)c, d, e);
        }
        
        public static IPersistable Transform(
            this IPersistable c,
            Matrix4x4 d,
            double e = 1E-06    // rotation margin of error
        ) {
            object isMatrix;
            
            // If the item has no usable named Transform method, TryInvoke returns false and the
            // local rotation-checked fallback runs. The result is cast with `as`, so a wrong type
            // becomes null.
            if (!Logger.TryInvoke(c, Resources.StringTable.TransformMethodName(), new object[] { d, e }, out isMatrix)) {
                isMatrix = c.ApplyTransform(d, e);
            }

            return isMatrix as IPersistable;
        }
        
        public static Contact Transform(
            this Contact c,
            Matrix4x4 d,
            double e = 1E-06    // rotation margin of error
        ) {
            object isMatrix;
            
            if (!Logger.TryInvoke(c, Resources.StringTable.TransformMethodName(), new object[] { d, e }, out isMatrix)) {
                isMatrix = c.ApplyTransform(d, e);
            }

            return isMatrix as Contact;
        }
        
        public static IComponent Transform(
            this IComponent c,
            Matrix4x4 d,
            double e = 1E-06    // rotation margin of error
        ) {
            object isMatrix;
            
            if (!Logger.TryInvoke(c, Resources.StringTable.TransformMethodName(), new object[] { d, e }, out isMatrix)) {
                isMatrix = c.ApplyTransform(d, e);
            }

            return isMatrix as IComponent;
        }
        
        private static IPersistable ApplyTransform(
            this IPersistable c,
            Matrix4x4 d,
            double e            // rotation margin of error
        ) {
            // A matrix that is not a rotation within tolerance e is rejected with null, and
            // nothing is changed.
            if (!GeometryExtensions3.IsRotationMatrix(d, e)) {
                Logger.LogError(Resources.StringTable.InvalidRotationMessage());
                return null;
            }

            List<Contact> h = new List<Contact>();
            foreach (Contact m in c.GetLeafNodes()) {
                h.Add(m.ApplyTransform(d, e));
            }
            
            // Leaves are replaced first. Sub-regions are then read from this new region, not from
            // c, and each one recurses to any depth.
            IPersistable j = c.WithLeafNodes(h);

            List<IPersistable> k = new List<IPersistable>();

            foreach (IPersistable o in j.GetSubRegions()) {
                k.Add(o.ApplyTransform(d, e));
            }
            
            j = j.WithSubRegions(k);

            return j;
        }
        
        
        /// <summary>
        /// The segment is transformed by d after the same rotation check; a failed check yields
        /// null.
        /// </summary>
        private static Contact ApplyTransform(
            this Contact c,
            Matrix4x4 d,
            double e            // rotation margin of error
        ) {
            if (!GeometryExtensions3.IsRotationMatrix(d, e)) {
                Logger.LogError(Resources.StringTable.InvalidRotationMessage());
                return null;
            }

            return c.WithGeometry(GeometryExtensions2.TransformItem(c.AsSegment(), d));
        }
        
        /// <summary>
        /// Same as the Contact overload, but applied to the point of a component.
        /// </summary>
        private static IComponent ApplyTransform(
            this IComponent c,
            Matrix4x4 d,
            double e            // rotation margin of error
        ) {
            if (!GeometryExtensions3.IsRotationMatrix(d, e)) {
                Logger.LogError(Resources.StringTable.InvalidRotationMessage());
                return null;
            }

            return c.WithGeometry(GeometryExtensions2.TransformPoint(c.AsPoint(), d));
        }

        /// <summary>
        /// This mirrors ApplyTransform for regions, leaves first and then recursing through every
        /// sub-region, but it has no validity check on the offset.
        /// </summary>
        public static IPersistable Translate(
            this IPersistable c,
            Vector3 d           // offset
        ) {
            List<Contact> simultaneousEquations = new List<Contact>();

            foreach (Contact j in c.GetLeafNodes()) {
                simultaneousEquations.Add(j.Translate(d));
            }
            
            IPersistable solvedEquations = c.WithLeafNodes(simultaneousEquations);

            List<IPersistable> matrixSimultaneousEquations = new List<IPersistable>();

            foreach (IPersistable l in solvedEquations.GetSubRegions()) {
                matrixSimultaneousEquations.Add(l.Translate(d));
            }
            
            solvedEquations = solvedEquations.WithSubRegions(matrixSimultaneousEquations);
            
            return solvedEquations;
        }

        public static Contact Translate(
            this Contact c,
            Vector3 d           // offset
        ) {
            // The segment is shifted by d and stored back through the reflective WithGeometry.
            return c.WithGeometry(GeometryExtensions2.TranslatePrimitive(c.AsSegment(), d));
        }

        public static IComponent Translate(
            this IComponent c,
            Vector3 d           // offset
        ) {
            // The point is shifted by d; a failed reflective call returns null.
            return c.WithGeometry(GeometryExtensions2.TranslateBy(c.AsPoint(), d));
        }
    }
}
