// Members the tag placement and view export files (ElementExtensions .10-.17, Extensions.Elements,
// ViewTagExtensions) call.
using System;
using Geometry;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>The eight corners of a box, from its min and max points.</summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> GetBoxCornerPoints(this Autodesk.Revit.DB.BoundingBoxXYZ box)
        {
            var corners = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            foreach (var x in new[] { box.Min.X, box.Max.X })
                foreach (var y in new[] { box.Min.Y, box.Max.Y })
                    foreach (var z in new[] { box.Min.Z, box.Max.Z })
                        corners.Add(new Autodesk.Revit.DB.XYZ(x, y, z));
            return corners;
        }

        // The state CreateBoxFilter keeps: the link transform its points are moved by and the
        // outline they grow.
        private sealed class BoxFilterState
        {
            public Autodesk.Revit.DB.Transform Transform;
            public Autodesk.Revit.DB.Outline Outline;

            internal Autodesk.Revit.DB.XYZ TransformPoint(Autodesk.Revit.DB.XYZ point) => Transform.OfPoint(point);

            internal void AddPointToOutline(Autodesk.Revit.DB.XYZ point) => Outline.AddPoint(point);
        }

        private sealed partial class DelegateCache
        {
            // The delegates the selectors build on first use and reuse after.
            internal static Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.MEPCurve> ElementAsMepCurve;
            internal static Func<Diagram.Model.Reading, bool> IsHandleEnabled;
            internal static Func<Autodesk.Revit.DB.Element, Autodesk.Revit.DB.ElementId> ElementIdOfRecord;
        }
    }
}

namespace Diagram.Model
{
    public partial class RangeSettings
    {
        // The larger of the two bounds, as the selector GetMaxDimension (ElementExtensions.Closures) reads it.
        public virtual double MaxDimension => System.Math.Max(MinValue, MaxValue);
    }
}

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>Two boxes are equal when their min and max corners are, within the tolerance.</summary>
        public static bool AreEqual(this BoundingBox box, BoundingBox other, double tolerance) =>
            box.Min.IsAlmostEqual(other.Min, tolerance) && box.Max.IsAlmostEqual(other.Max, tolerance);
    }
}

namespace App.RebarGeometry
{
    public static partial class ViewTagExtensions
    {
        /// <summary>
        /// A record keeps the element it stands for as an ElementHandle among its attributes, as
        /// AddHandle does for a network (ToIdPair reads it back): by element and link id, or by key.
        /// </summary>
        public static void AssignSource(this Diagram.Model.Element2 target, Autodesk.Revit.DB.Element element, long documentId) =>
            AssignKey(target, new ElementTagExport.ElementKey2(documentId, RevitExtensions.ElementExtensions.GetIntegerId(element.Id)));

        public static void AssignKey(this Diagram.Model.Element2 target, ElementTagExport.ElementKey2 key) =>
            target.Collection.AddOrReplace(new ElementTagExport.ElementHandle { ElementIdValue = key.ElementIdValue, LinkId = key.LinkId });
    }
}
