// The members of ElementConverters that the start and ElementExtensions.Start.cs call
// (ConvertToInternal, ToElementId, ToSolid).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;
using App.Contracts3;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Categorization;
using Mapping;
using Geometry;
using ConfigRoot = Options.ConfigRoot;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        public static Solid ToSolid(this Element element, ConfigRoot options = null)
        {
            // Only elements in the Generic Model category are handled; a null element or a null
            // category also yields null, so the caller gets null instead of an exception.
            if (element == null || element.Category == null || element.Category.Id.IntegerValue != (int)BuiltInCategory.OST_GenericModel) return null;
            options = ModelExtensions.EnsureRoot(options);

            var geometry = element.get_Geometry(new Autodesk.Revit.DB.Options());
            if (geometry == null) return null;
            Transform rotation = null;

            // Find a linear curve in the geometry
            foreach (GeometryObject geometryObject in geometry)
            {
                // A line counts as horizontal when its direction's Z component, taken by absolute
                // value, is below options.Scale. The first such line in enumeration order sets the
                // rotation, so a different geometry order can give a different box.
                if (geometryObject is Line line && Math.Abs(line.Direction.DotProduct(XYZ.BasisZ)) < options.Scale)
                {
                    // The rotation is about Z by the angle between the X axis and the line.
                    // AngleTo gives an unsigned angle from 0 to pi, so a line heading toward
                    // negative Y gives the same angle as its mirror toward positive Y.
                    rotation = Transform.CreateRotation(XYZ.BasisZ, XYZ.BasisX.AngleTo(line.Direction));
                    break;
                }
            }

            // If no horizontal linear curve found, cannot proceed
            if (rotation == null) return null;

            // Calculate the bounding box for the transformed geometry
            var box = geometry.GetTransformed(rotation).GetBoundingBox();
            // The box is measured in the rotated frame and carries the inverse rotation as its
            // transform. ToSolid applies that transform last, which moves the extruded solid back
            // to model orientation.
            box.Transform = rotation.Inverse;

            return box.ToSolid(options);
        }

        /// <summary>
        /// The base rectangle is built at Min.Z and extruded upward by Max.Z - Min.Z, in the box's
        /// local coordinates, then moved by box.Transform. A box of zero height or zero width gives
        /// a degenerate loop or extrusion, and the geometry calls are left to reject it.
        /// </summary>
        public static Solid ToSolid(this BoundingBoxXYZ box, ConfigRoot options = null)
        {
            // Define the four base vertices of the BoundingBoxXYZ
            var v0 = new XYZ(box.Min.X, box.Min.Y, box.Min.Z);
            var v1 = new XYZ(box.Max.X, box.Min.Y, box.Min.Z);
            var v2 = new XYZ(box.Max.X, box.Max.Y, box.Min.Z);
            var v3 = new XYZ(box.Min.X, box.Max.Y, box.Min.Z);

            // Define lines of the BoundingBoxXYZ with their start and end points
            var l0 = Line.CreateBound(v0, v1); // Bottom front horizontal
            var l1 = Line.CreateBound(v1, v2); // Bottom right
            var l2 = Line.CreateBound(v2, v3); // Bottom back horizontal
            var l3 = Line.CreateBound(v3, v0); // Bottom left

            // Create a curve loop the represent the base of the box
            var list = new List<Curve>();
            list.Add(l0);
            list.Add(l1);
            list.Add(l2);
            list.Add(l3);
            // For example, with Min.Z = 2 and Max.Z = 5 the extrusion height is 3.
            var height = box.Max.Z - box.Min.Z;
            // The loop's edges run v0, v1, v2, v3 in that order, end to end, which
            // CurveLoop.Create needs for a closed, contiguous loop.
            var loop = CurveLoop.Create(list);

            // Extrude the base loop to the height of the box
            var list2 = new List<CurveLoop>();
            list2.Add(loop);
            var solid = GeometryCreationUtilities.CreateExtrusionGeometry(list2, XYZ.BasisZ, height);

            // Apply the transform to the solid
            return SolidUtils.CreateTransformed(solid, box.Transform);
        }

public static Autodesk.Revit.DB.ElementId ToElementId(this int value) {
  return new Autodesk.Revit.DB.ElementId(value);
}

public static Autodesk.Revit.DB.ElementId ToElementId(this long value) {
  // The long is narrowed to int, so values outside the int range wrap around.
  return new Autodesk.Revit.DB.ElementId((int)value);
}

        /// <summary>
        /// Sentinel values pass through unscaled: NaN, infinities and double.MaxValue/MinValue keep
        /// their meaning instead of being multiplied into other numbers or overflowing. Any finite
        /// value is multiplied by the display-unit scale, so 2.5 with a scale of 0.5 gives 1.25.
        /// </summary>
        public static double ConvertToInternal(this double value, ForgeTypeId unit)
            => (double.IsNaN(value) || value == double.MaxValue || value == double.MinValue || double.IsNegativeInfinity(value) || double.IsPositiveInfinity(value))? value : value * ElementExtensions.GetDisplayUnitScale(unit);

        /// <summary>
        /// Scale for one length unit, computed once when the class is initialised. The NaN and
        /// limit checks in ConvertToInternal do not apply to 1.0, so this is always the plain scale
        /// factor.
        /// </summary>
        static double LengthUnitFactor = 1.0.ConvertToInternal(SpecTypeId.Length);
        /// <summary>
        /// Reverse factor for one length unit, computed once; with ConvertFromInternal as the
        /// inverse of ConvertToInternal, the product of this and LengthUnitFactor is 1.
        /// </summary>
        static double cachedScale = ConvertFromInternal(1.0, SpecTypeId.Length);

        /// <summary>The inverse of ConvertToInternal: a value in model units back to the host's internal units.</summary>
        public static double ConvertFromInternal(this double value, ForgeTypeId unit)
            => (double.IsNaN(value) || value == double.MaxValue || value == double.MinValue || double.IsInfinity(value)) ? value : value / ElementExtensions.GetDisplayUnitScale(unit);

        /// <summary>A model point (model units) as a host point (internal units).</summary>
        public static XYZ ToXyz(this Vector3D point) => point == null ? null : new XYZ(point.X * cachedScale, point.Y * cachedScale, point.Z * cachedScale);
        public static XYZ ToXyz(this Vector3 vector) => vector == null ? null : new XYZ(vector.X * cachedScale, vector.Y * cachedScale, vector.Z * cachedScale);
    }
}
