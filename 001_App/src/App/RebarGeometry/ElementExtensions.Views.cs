// Members the tag placement and view export files (ElementExtensions .10-.17, Extensions.Elements,
// ViewTagExtensions) call and no file holds, written from their callers (README, Part 001, issue 4).
using System;
using Geometry;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// A solid left out of an instance's body (guess): a solid drawn in a dashed style, the
        /// IsDashed of ElementQueries .3 under the name the centroid step calls it by.
        /// </summary>
        /// <summary>
        /// The faces BuildTagGroups tags a host by: GetBottomFaces (ElementQueries .3, which has no
        /// other caller) under that name (guess).
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.Face> GetTaggableFaces(this Autodesk.Revit.DB.Element element, ElementTagExport.IExportSettings settings) => GetBottomFaces(element, settings);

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

        public static bool IsExcludedSolid(this Autodesk.Revit.DB.Solid solid, Autodesk.Revit.DB.Document document) => IsDashed(solid, document);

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

namespace Configuration2
{
    public partial class RenderOptions
    {
        // The readings of the options (Segments) under the name the spec test reads them by.
        public virtual System.Collections.Generic.List<Diagram.Model.Reading> Entries { get => Segments; set => Segments = value; }
    }
}

namespace Diagram.Model
{
    public partial class RangeSettings
    {
        // The larger of the two bounds, as the selector GetMaxDimension (ElementExtensions.17) reads it.
        public virtual double MaxDimension => System.Math.Max(MinValue, MaxValue);
    }
}

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// The range of a block for a reading kind, or null: the first-commit FindByKind
        /// (GeometryExtensions.14) under the name the label test calls it by.
        /// </summary>
        public static Diagram.Model.RangeSettings FindRange(this Diagram.Model.Block2 block, Diagram.Model.SharedKindP kind) => block.FindByKind(kind);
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

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>ToBoundingBox is ToBoundsData under the name the centroid step calls it by.</summary>
        public static BoundingBox ToBoundingBox(this Autodesk.Revit.DB.BoundingBoxXYZ box) => ToBoundsData(box);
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
            target.Collection.x451c1b64ecd96eff(new ElementTagExport.ElementHandle { ElementIdValue = key.ElementIdValue, LinkId = key.LinkId });

        public static void AssignElementKey(this Diagram.Model.Element2 target, ElementTagExport.ElementKey2 key) => AssignKey(target, key);
    }
}

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>ApplyTransform of a path is TransformBy under the name the curve record step calls it by.</summary>
        public static Polyline ApplyTransform(this Polyline polyline, Matrix4x4 transform) => polyline.TransformBy(transform);
    }
}

namespace ElementTagExport
{
    public partial class CachedDimensions
    {
        // A curve record's two section sizes (FillElementRecord), in the order written: width, height (guess).
        public double Start { get => Width; set => Width = value; }
        public double End { get => Height; set => Height = value; }
    }
}
