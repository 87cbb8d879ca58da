// Used by part 007's family loader (compiled in 001).
using System.Linq;
using Geometry;
using Measurement;
using ModelBases;
using xa8e7d3177ba649f6;

namespace Layout
{
    /// <summary>Where a family's origin sits in its outline: the outline's lowest corner (Offset) and highest corner (EndOffset).</summary>
    public class FamilyAnchor
    {
        public virtual Vector3D Offset { get; set; } = new Vector3D();

        public virtual Vector3D EndOffset { get; set; } = new Vector3D();
    }

    public static class LayoutHelper
    {
        /// <summary>The position of a bound record: a measurement's frame origin; null for records without a position.</summary>
        public static Vector3D GetCaption(IBindable item) => (item as MeasurementRecord)?.Details?.Rotation;

        public static double GetLength(Curve2 segment) => App.Geometry.GeometryExtensions3.LengthDynamic(segment);

        /// <summary>The corners of the box around the end points of the outline's pieces.</summary>
        public static FamilyAnchor GetAnchor(FamilyData data)
        {
            var points = data.Outline.SelectMany(App.Geometry.GeometryExtensions3.ExpandInstrument)
                .SelectMany(piece => new[] { App.Geometry.GeometryExtensions3.GetValue(piece), App.Geometry.GeometryExtensions3.EndPoint(piece) })
                .Where(point => point != null).ToList();
            if (points.Count == 0) return new FamilyAnchor();
            return new FamilyAnchor
            {
                Offset = new Vector3D { X = points.Min(p => p.X), Y = points.Min(p => p.Y), Z = points.Min(p => p.Z) },
                EndOffset = new Vector3D { X = points.Max(p => p.X), Y = points.Max(p => p.Y), Z = points.Max(p => p.Z) },
            };
        }
    }
}
